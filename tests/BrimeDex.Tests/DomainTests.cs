using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using BrimeDex;
using NSAllClasses;
using statistic;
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
        public void SensorList_FindsDevicesByHexAndDecimalID_AndAnswersTheCountWhenUnknown()
        {
            var list = new AllClasses.SensorList();
            list.Sensor.Add(NewDevice("01-02-03-04"));
            list.Sensor.Add(NewDevice("0A-0B-0C-0D"));

            Assert.Equal(1, list.GetSensorIndxFromHexID("0A-0B-0C-0D"));
            Assert.Equal(1, list.GetSensorIndxFromDecID(0x0A0B0C0Du));
            Assert.Equal(2, list.GetSensorIndxFromHexID("FF-FF-FF-FF"));
            Assert.Equal(2, list.GetSensorIndxFromDecID(7));
        }

        [Fact]
        public void ModifyStream_AddsTheQuantityOnce_AndTimesFindTheirSampleIndex()
        {
            AllClasses.QuantityBank.Bank = new XmlLoad<AllClasses.QuantityInfo[]>().LoadData("QuantityBank.xml");
            var device = NewDevice("01-02-03-04");
            DateTime t0 = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

            Assert.True(device.ModifyStream(2001, 10, 0, t0, 1, 2, true));
            Assert.False(device.ModifyStream(2001, 20, 500, t0.AddSeconds(10), 2, 2, true));
            device.ModifyStream(2001, 30, 0, t0.AddSeconds(20), 3, 2, true);

            var stream = device.Data.GetStream(2001);
            Assert.Equal(new List<int> { 10, 20, 30 }, stream.Value);
            Assert.Equal(t0.AddSeconds(9.5), stream.Time[1]);
            Assert.True(device.DoesThisQuantityExist(2001));
            Assert.Equal(1, device.Data.GetSampleIndexFromTime(t0.AddSeconds(5), 2001));
            Assert.Equal(3, device.Data.GetSampleIndexFromTime(t0.AddMinutes(1), 2001));
        }

        [Fact]
        public void QuantityBank_NamesAKnownFormat_AndGivesAnUnknownOneNoName()
        {
            AllClasses.QuantityBank.Bank = new XmlLoad<AllClasses.QuantityInfo[]>().LoadData("QuantityBank.xml");

            Assert.Equal("Tilt X", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(2001));
            Assert.Equal(2001u, AllClasses.QuantityBank.GetQuantityDataFormatFromName("Tilt X"));
            Assert.Equal("", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(99999) ?? "");
            Assert.Equal(1.0, AllClasses.QuantityBank.GetQuantityCoefFromDataFormat(2, 99999));
        }

        [Fact]
        public void Statistics_OfASmallSet()
        {
            var y = new statistics(new double[] { 3, 5, 7, 9 });
            var x = new statistics(new double[] { 1, 2, 3, 4 });

            Assert.Equal(6, y.mean(), 10);
            Assert.Equal(6, y.Q2(), 10);
            Assert.Equal(Math.Sqrt(20.0 / 3), y.s(), 10);
            Assert.Equal(6, y.range(), 10);
            Assert.Equal(2, y.a(x), 10);
            Assert.Equal(1, y.b(x), 10);
        }

        [Fact]
        public void StreamSpectrum_PeaksAtTheFrequencyOfASine()
        {
            var stream = new AllClasses.QuantityDataStream();
            DateTime t0 = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            for (int i = 0; i < 256; i++)
            {
                stream.Time.Add(t0.AddMilliseconds(10 * i));
                stream.Value.Add((int)Math.Round(1000 * Math.Sin(2 * Math.PI * 12.5 * i * 0.01)));
            }
            var spectrum = new List<DataPoint>();
            Analysis.ReturnFFTofStream(stream, spectrum);

            Assert.Equal(12.5, Analysis.FindPeaks(spectrum).First().XValue, 1);
        }
    }
}
