/*
 * Checks how a device records samples of one quantity. The quantity bank is loaded from
 * QuantityBank.xml before ModifyStream runs. The first call adds the quantity and later calls
 * append to it, each sample time moved back by its offset in milliseconds. GetSampleIndexFromTime
 * then looks those times up.
 */
using System;
using System.Collections.Generic;
using NSAllClasses;
using Xunit;

namespace BrimeDex.Tests
{
    public class DomainTests
    {
        static AllClasses.DeviceClass NewDevice(string didHex)
        {
            var device = new AllClasses.DeviceClass();
            device.Info.DID_Hex = didHex;
            device.Info.DID = AllClasses.HexID2Dec(didHex);
            return device;
        }

        [Fact]
        public void ModifyStream_AddsTheQuantityOnce_AndTimesFindTheirSampleIndex()
        {
            AllClasses.QuantityBank.Bank = new XmlLoad<AllClasses.QuantityInfo[]>().LoadData("QuantityBank.xml");
            var device = NewDevice("01-02-03-04");
            DateTime t0 = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

            Assert.True(device.ModifyStream(2001, 10, 0, t0, 1, 2, true));
            // The call returns false because 2001 already exists. Its sample is stamped 10 s − 500
            // ms = t0 + 9.5 s, as the check on Time[1] shows.
            Assert.False(device.ModifyStream(2001, 20, 500, t0.AddSeconds(10), 2, 2, true));
            device.ModifyStream(2001, 30, 0, t0.AddSeconds(20), 3, 2, true);

            var stream = device.Data.GetStream(2001);
            Assert.Equal(new List<int> { 10, 20, 30 }, stream.Value);
            Assert.Equal(t0.AddSeconds(9.5), stream.Time[1]);
            Assert.True(device.DoesThisQuantityExist(2001));
            // The samples sit at 0 s, 9.5 s and 20 s. A time of 5 s gives index 1, the sample
            // after it, and a time past the last sample gives 3, the sample count.
            Assert.Equal(1, device.Data.GetSampleIndexFromTime(t0.AddSeconds(5), 2001));
            Assert.Equal(3, device.Data.GetSampleIndexFromTime(t0.AddMinutes(1), 2001));
        }
    }
}
