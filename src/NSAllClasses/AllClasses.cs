using BrimeDex;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using statistic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NSAllClasses
{
    /// <summary>
    /// The data model the whole program shares: the sensors heard or loaded, their streams, the
    /// quantity catalogue and a few helpers on IDs and raw values.
    /// </summary>
    public class AllClasses
    {
        /// <summary>
        /// The sensors heard on the air (Live), read from the local database (Local) or from the
        /// server (Remote).
        /// </summary>
        public static SensorList DemoSensorList = new SensorList();

        public static class Constants
        {
            /// <summary>
            /// Number of points a server query is reduced to in automatic down-sampling: the group
            /// width in seconds is the time range divided by this number.
            /// </summary>
            public static double autoDownSampleCoef = 1000.0;

            public static string STR_DATETIME_FORMAT_LONG = "yyyy-MM-dd HH:mm:ss";
            public static string STR_DATETIME_FORMAT_LONG_MILLISEC = "yyyy-MM-dd HH:mm:ss.fff";
            public static string STR_DATETIME_FORMAT_SHORT_MILLISEC = "HH:mm:ss.fff";

            /// <summary>
            /// Step of the vibration delta samples when the packet's step bits are 0.
            /// </summary>
            public static int Vibration_Quantization_Step = 8;

            /// <summary>
            /// Firmware version used for the catalogue entries that apply to all devices.
            /// </summary>
            public const uint ALL_DEVICES_VERSION = 1;

            /// <summary>
            /// Returned by QuantityBank.GetQuantityDataFormatFromName for a name it does not know.
            /// </summary>
            public const uint UNKNOWN_DATA_FORMAT = 1000000;
        }

        #region Model classes

        /// <summary>
        /// One sensor device: its metadata and its measured streams. Info.Sync_DataFormat[i] is the
        /// data format of Data.Stream[i].
        /// </summary>
        public class DeviceClass
        {
            public InfoClass Info = new InfoClass();
            public DeviceDataClass Data = new DeviceDataClass();

            /// <summary>
            /// Index of the data format in Info.Sync_DataFormat (or, failing that, in Data.Stream);
            /// -1 when the device has no such quantity.
            /// </summary>
            public int GetMeasIndexFromDataFormatNum(uint DataFormat)
            {
                int Indx = Info.Sync_DataFormat.IndexOf(DataFormat);
                if (Indx == -1)
                    Indx = GetStreamIndex(DataFormat);
                return Indx;
            }

            /// <summary>
            /// Index of the stream of a data format in Data.Stream, -1 if there is none.
            /// </summary>
            public int GetStreamIndex(uint DataFormat)
            {
                for (int i = 0; i < Data.Stream.Count; i++)
                {
                    if (Data.Stream[i] != null && Data.Stream[i].DataFormat == DataFormat)
                        return i;
                }
                return -1;
            }

            public bool DoesThisQuantityExist(uint DataFormat)
            {
                return Info.Sync_DataFormat.Contains(DataFormat) || GetStreamIndex(DataFormat) != -1;
            }

            /// <summary>
            /// Puts the stream at a measurement index, replacing the stream held there. Data.Stream
            /// and Info.Sync_DataFormat are extended together when the index is past their end, so
            /// that their indexes stay aligned.
            /// </summary>
            public void AddStream(QuantityDataStream Stream, int MeasIndx)
            {
                if (MeasIndx < 0)
                    MeasIndx = Math.Max(Data.Stream.Count, Info.Sync_DataFormat.Count);

                while (Data.Stream.Count <= MeasIndx)
                {
                    QuantityDataStream Filler = new QuantityDataStream();
                    Filler.DeviceID = Info.DID;
                    if (Data.Stream.Count < Info.Sync_DataFormat.Count)
                        Filler.DataFormat = Info.Sync_DataFormat[Data.Stream.Count];
                    Data.Stream.Add(Filler);
                }
                while (Info.Sync_DataFormat.Count <= MeasIndx)
                {
                    Info.Sync_DataFormat.Add(Data.Stream[Info.Sync_DataFormat.Count].DataFormat);
                }

                Stream.DeviceID = Info.DID;
                Data.Stream[MeasIndx] = Stream;
                if (Stream.DataFormat != 0)
                    Info.Sync_DataFormat[MeasIndx] = Stream.DataFormat;
            }

            /// <summary>
            /// Adds one sample to the stream of a data format, creating the stream (with the
            /// catalogue's calibration and format) when the device does not have it yet. The sample
            /// is stamped TimeOffset milliseconds before ABS_Time. When StoreSampleInMemory is
            /// false (Local mode, where the samples go to the database and are reloaded from it),
            /// only the quantity is registered. Returns true when a new quantity was added.
            /// </summary>
            public bool ModifyStream(uint DataFormat, int Value, uint TimeOffset, DateTime ABS_Time, byte SeqNo, uint FirmwareVersion, bool StoreSampleInMemory)
            {
                bool NewQuantity = false;
                int Indx = GetStreamIndex(DataFormat);
                if (Indx == -1)
                {
                    QuantityInfo QInfo = QuantityBank.FindTheQuantityInfo(FirmwareVersion, DataFormat);
                    QuantityDataStream NewStream = new QuantityDataStream();
                    NewStream.DataFormat = DataFormat;
                    NewStream.Coef = QInfo.CalibCoef;
                    NewStream.Offset = QInfo.CalibOffset;
                    NewStream.DecimalPointNum = QInfo.NumPrecision;
                    NewStream.TimeFormat = QInfo.DateTimeFormat;

                    Indx = Info.Sync_DataFormat.IndexOf(DataFormat);
                    if (Indx == -1 || (Indx < Data.Stream.Count && Data.Stream[Indx].DataFormat != 0 && Data.Stream[Indx].DataFormat != DataFormat))
                        Indx = Math.Max(Data.Stream.Count, Info.Sync_DataFormat.Count);
                    AddStream(NewStream, Indx);
                    NewQuantity = true;
                }

                if (StoreSampleInMemory)
                {
                    QuantityDataStream Stream = Data.Stream[Indx];
                    DateTime SampleTime = ABS_Time.AddMilliseconds(-(double)TimeOffset);
                    Stream.Time.Add(SampleTime);
                    Stream.Value.Add(Value);
                    Stream.SeqNo.Add(SeqNo);

                    // Keeps the stream within the vector length the display allows; the oldest
                    // samples go first.
                    int MaxLength = (int)(QuantityBank.CheckIfDataIsAsync(DataFormat)
                        ? NSDemoDisplay.frmDemoDisplay.Constants.MaxAsyncDataVectorLength
                        : NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncDataVectorLength);
                    if (Stream.Value.Count > MaxLength)
                    {
                        int Excess = Stream.Value.Count - MaxLength;
                        Stream.Time.RemoveRange(0, Excess);
                        Stream.Value.RemoveRange(0, Excess);
                        if (Stream.SeqNo.Count >= Excess)
                            Stream.SeqNo.RemoveRange(0, Excess);
                        Stream.ExportedIndx = Math.Max(0, Stream.ExportedIndx - Excess);
                    }
                }
                return NewQuantity;
            }

            /// <summary>
            /// Sets the calibration of the stream of a data format.
            /// </summary>
            public void UpdateStreamCalib(uint DataFormat, double Coef, double Offset)
            {
                int Indx = GetStreamIndex(DataFormat);
                if (Indx == -1)
                    return;
                Data.Stream[Indx].Coef = Coef;
                Data.Stream[Indx].Offset = Offset;
            }
        }

        /// <summary>
        /// The streams of one device, one per data format.
        /// </summary>
        public class DeviceDataClass
        {
            public List<QuantityDataStream> Stream = new List<QuantityDataStream>();

            /// <summary>
            /// The stream of a data format. A device without that quantity gets a new, detached
            /// stream of that format, so that callers can read an empty stream.
            /// </summary>
            public QuantityDataStream GetStream(uint DataFormat)
            {
                for (int i = 0; i < Stream.Count; i++)
                {
                    if (Stream[i] != null && Stream[i].DataFormat == DataFormat)
                        return Stream[i];
                }
                QuantityDataStream Empty = new QuantityDataStream();
                Empty.DataFormat = DataFormat;
                return Empty;
            }

            /// <summary>
            /// Largest number of samples held by any stream (0 = no data).
            /// </summary>
            public int MaxSampleCount()
            {
                int Max = 0;
                for (int i = 0; i < Stream.Count; i++)
                {
                    if (Stream[i] != null && Stream[i].Value.Count > Max)
                        Max = Stream[i].Value.Count;
                }
                return Max;
            }

            /// <summary>
            /// Index of the first sample at or after the given time in the stream of a data format;
            /// the sample count when every sample is earlier.
            /// </summary>
            public int GetSampleIndexFromTime(DateTime Time, uint DataFormat)
            {
                QuantityDataStream TheStream = GetStream(DataFormat);
                int Lo = 0;
                int Hi = TheStream.Time.Count;
                // Times are appended in arrival order, so a binary search finds the first one.
                while (Lo < Hi)
                {
                    int Mid = Lo + (Hi - Lo) / 2;
                    if (TheStream.Time[Mid] < Time)
                        Lo = Mid + 1;
                    else
                        Hi = Mid;
                }
                return Lo;
            }

            /// <summary>
            /// Last raw value of the stream of a data format (callers apply the calibration); 0 when
            /// the stream holds no sample.
            /// </summary>
            public double GetLastMeas(uint DataFormat)
            {
                QuantityDataStream TheStream = GetStream(DataFormat);
                if (TheStream.Value.Count == 0)
                    return 0;
                return TheStream.Value[TheStream.Value.Count - 1];
            }

            /// <summary>
            /// Time of the last sample of a data format; not valid when there is none.
            /// </summary>
            public ValidatedDateTime GetLastMeasTime(uint DataFormat)
            {
                QuantityDataStream TheStream = GetStream(DataFormat);
                ValidatedDateTime Result = new ValidatedDateTime();
                if (TheStream.Time.Count > 0)
                {
                    Result.Valid = true;
                    Result.value = TheStream.Time[TheStream.Time.Count - 1];
                }
                return Result;
            }
        }

        /// <summary>
        /// The time series of one quantity of one device. Value holds the raw integers, Time their
        /// UTC timestamps and SeqNo the packet sequence numbers.
        /// </summary>
        public class QuantityDataStream
        {
            public uint DataFormat = 0;
            public uint DeviceID = 0;
            public List<DateTime> Time = new List<DateTime>();
            public List<int> Value = new List<int>();
            public List<byte> SeqNo = new List<byte>();

            public double Coef = 1;
            public double Offset = 0;
            public double TempCoef = 0;
            public double TempOff = 0;
            /// <summary>
            /// Data format of the temperature stream the quantity is compensated with: the internal
            /// temperature (3002) unless a TempCalib row names another.
            /// </summary>
            public uint TempCalibDF = 3002;

            public int DecimalPointNum = 0;
            public string TimeFormat = Constants.STR_DATETIME_FORMAT_LONG;

            /// <summary>
            /// Record count of the quantity in the device's log workbook.
            /// </summary>
            public int ExcelIndx = 0;
            /// <summary>
            /// Number of samples of Value already written to the log workbook.
            /// </summary>
            public int ExportedIndx = 0;

            public DateTime LastSampleTime = DateTime.MinValue;
            public bool LastPacketParsed = false;

            public statistics Statistics = new statistics(new double[0]);
        }

        /// <summary>
        /// The metadata of one device.
        /// </summary>
        public class InfoClass
        {
            public uint DID = 0;
            public uint SID = 0;
            public string DID_Hex = "";
            public string SID_Hex = "";

            public string CustomizedDeviceName = "";
            public string CustomizedSiteName = "";
            public string Description = "";
            public string DeviceType = "";
            public uint FirmwareVersion = 0;
            public bool DeviceStatus = false;

            /// <summary>
            /// Alert level shown as the row colour (0, 1, 2).
            /// </summary>
            public uint ColorCode = 0;
            public bool AlertAcked = false;

            /// <summary>
            /// Data formats of the device's quantities; entry i belongs to Data.Stream[i].
            /// </summary>
            public List<uint> Sync_DataFormat = new List<uint>();
            public bool ANewQuantityIsJustAdded = false;

            public string FileName = "";
            public bool FileOpen = false;
            public bool InfoLoaded = false;

            public byte SrcLocalAddr = 0;
            public byte DstLocalAddr = 0;
            public byte NextHopLocalAddr = 0;
            public byte RelayedByLocalAddr = 0;
            public byte OriginalNextHopLocalAddr = 0;

            public byte LastNotifSeqNo = 0;
            public byte LastSyncSeqNo = 0;

            public byte OPTION_BYTE1 = 0;
            public byte OPTION_BYTE2 = 0;
            public byte threshold = 0;
            public byte interval = 0;
            public int TriggerTresholdStep = 0;

            /// <summary>
            /// Index of a data format in Sync_DataFormat, -1 if absent.
            /// </summary>
            public int GetQuantityIndx(uint DataFormat)
            {
                return Sync_DataFormat.IndexOf(DataFormat);
            }
        }

        public class InfoListClass
        {
            public List<InfoClass> Items = new List<InfoClass>();

            public int Count
            {
                get { return Items.Count; }
            }

            public void Add(InfoClass Info)
            {
                Items.Add(Info);
            }
        }

        /// <summary>
        /// The list of known devices.
        /// </summary>
        public class SensorList
        {
            public List<DeviceClass> Sensor = new List<DeviceClass>();

            /// <summary>
            /// Data formats of all the quantities the devices of the list have (filled by
            /// FindAllPossibleQuantitiesExists).
            /// </summary>
            public List<uint> AllQuanitiesDataFormat = new List<uint>();

            /// <summary>
            /// When true, devices heard on the air are added to the list.
            /// </summary>
            public bool AutomaticSensorAddToList = true;

            /// <summary>
            /// Number of distinct devices heard, whether or not they are shown.
            /// </summary>
            public uint NumOfAllSensorsInTheAirNotNecessarilyInTheList = 0;

            public int GetSizeofTheList()
            {
                return Sensor.Count;
            }

            /// <summary>
            /// Index of the device with the decimal ID; Sensor.Count when it is not in the list.
            /// </summary>
            public int GetSensorIndxFromDecID(uint DID)
            {
                for (int i = 0; i < Sensor.Count; i++)
                {
                    if (Sensor[i].Info.DID == DID)
                        return i;
                }
                return Sensor.Count;
            }

            /// <summary>
            /// Index of the device with the hex ID ("AA-BB-CC-DD"); Sensor.Count when it is not in
            /// the list.
            /// </summary>
            public int GetSensorIndxFromHexID(string HexID)
            {
                if (HexID == null)
                    return Sensor.Count;
                for (int i = 0; i < Sensor.Count; i++)
                {
                    if (string.Equals(Sensor[i].Info.DID_Hex, HexID, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
                return Sensor.Count;
            }

            /// <summary>
            /// The device of the list with the hex ID. For an ID not in the list, a new device
            /// carrying that ID is returned (it is not added to the list).
            /// </summary>
            public DeviceClass GetDeviceFromHexID(string HexID)
            {
                int Indx = GetSensorIndxFromHexID(HexID);
                if (Indx < Sensor.Count)
                    return Sensor[Indx];

                DeviceClass Device = new DeviceClass();
                Device.Info.DID_Hex = HexID ?? "";
                if (Device.Info.DID_Hex.Replace("-", "").Length > 0)
                    Device.Info.DID = HexID2Dec(Device.Info.DID_Hex);
                return Device;
            }

            /// <summary>
            /// Clears the samples of every stream of the device at the index; the device, its
            /// quantities and their calibration stay. An index outside the list does nothing.
            /// </summary>
            public void ResetAllDataOfOneSensor(int Indx)
            {
                if (Indx < 0 || Indx >= Sensor.Count)
                    return;
                foreach (QuantityDataStream Stream in Sensor[Indx].Data.Stream)
                {
                    if (Stream == null)
                        continue;
                    Stream.Time = new List<DateTime>();
                    Stream.Value = new List<int>();
                    Stream.SeqNo = new List<byte>();
                    Stream.ExportedIndx = 0;
                    Stream.LastPacketParsed = false;
                    Stream.Statistics = new statistics(new double[0]);
                }
            }

            /// <summary>
            /// Fills AllQuanitiesDataFormat with the data formats of all devices, in first-seen
            /// order and without repeats.
            /// </summary>
            public void FindAllPossibleQuantitiesExists()
            {
                AllQuanitiesDataFormat = new List<uint>();
                foreach (DeviceClass Device in Sensor)
                {
                    foreach (uint DataFormat in Device.Info.Sync_DataFormat)
                    {
                        if (DataFormat != 0 && !AllQuanitiesDataFormat.Contains(DataFormat))
                            AllQuanitiesDataFormat.Add(DataFormat);
                    }
                    foreach (QuantityDataStream Stream in Device.Data.Stream)
                    {
                        if (Stream != null && Stream.DataFormat != 0 && !AllQuanitiesDataFormat.Contains(Stream.DataFormat))
                            AllQuanitiesDataFormat.Add(Stream.DataFormat);
                    }
                }
            }
        }

        /// <summary>
        /// One entry of the quantity catalogue (QuantityBank.xml). Version is the firmware version
        /// the entry applies to (1 = all devices); above 127 the device sends uncalibrated data.
        /// </summary>
        public class QuantityInfo
        {
            public uint DataFormat;
            public uint Version;
            public string Name;
            public string Unit;
            public double CalibCoef;
            public double CalibOffset;
            public double DefaultMin;
            public double DefaultMax;
            public int NumPrecision;
            public string DateTimeFormat;
            public bool Showable;

            public QuantityInfo()
            {
                Name = "";
                Unit = "";
                CalibCoef = 1;
                CalibOffset = 0;
                DateTimeFormat = Constants.STR_DATETIME_FORMAT_LONG;
            }
        }

        /// <summary>
        /// The quantity catalogue, loaded from QuantityBank.xml at start-up.
        /// </summary>
        public static class QuantityBank
        {
            public static QuantityInfo[] Bank = new QuantityInfo[0];

            /// <summary>
            /// Data formats produced only by events (motion, actuation, vibration bursts and
            /// events, encapsulated notifications) rather than at the sensor's regular interval.
            /// </summary>
            private static bool IsAsyncDataFormat(uint DataFormat)
            {
                return DataFormat == 11 || DataFormat == 12 || DataFormat == 121 || DataFormat == 122
                    || DataFormat == 15
                    || (DataFormat >= 15000 && DataFormat < 16000)
                    || (DataFormat >= 17001 && DataFormat <= 17003);
            }

            public static bool CheckIfDataIsAsync(uint DataFormat)
            {
                return IsAsyncDataFormat(DataFormat);
            }

            /// <summary>
            /// The catalogue entry of a data format for a firmware version; the entry for any
            /// version when there is none for that one. A format the catalogue does not know gets
            /// an entry with no name, unit calibration and the widest range.
            /// </summary>
            public static QuantityInfo FindTheQuantityInfo(uint FirmwareVersion, uint DataFormat)
            {
                QuantityInfo AnyVersion = null;
                if (Bank != null)
                {
                    foreach (QuantityInfo Entry in Bank)
                    {
                        if (Entry == null || Entry.DataFormat != DataFormat)
                            continue;
                        if (Entry.Version == FirmwareVersion)
                            return Entry;
                        if (AnyVersion == null)
                            AnyVersion = Entry;
                    }
                }
                if (AnyVersion != null)
                    return AnyVersion;

                QuantityInfo Unknown = new QuantityInfo();
                Unknown.DataFormat = DataFormat;
                Unknown.Version = FirmwareVersion;
                Unknown.DefaultMin = double.MinValue;
                Unknown.DefaultMax = double.MaxValue;
                Unknown.Showable = false;
                return Unknown;
            }

            /// <summary>
            /// The entry used for plotting; source is the firmware version of the entry wanted
            /// (1 = all devices).
            /// </summary>
            public static QuantityInfo GetQuantityPlottingInfo(uint DataFormat, int source = 1)
            {
                return FindTheQuantityInfo((uint)source, DataFormat);
            }

            public static bool Showable(uint DataFormat)
            {
                return FindTheQuantityInfo(Constants.ALL_DEVICES_VERSION, DataFormat).Showable;
            }

            public static string GetQuantityNameFromDataFormat(uint DataFormat)
            {
                return FindTheQuantityInfo(Constants.ALL_DEVICES_VERSION, DataFormat).Name ?? "";
            }

            /// <summary>
            /// Data format of a quantity name; Constants.UNKNOWN_DATA_FORMAT (1000000) for a name
            /// the catalogue does not know.
            /// </summary>
            public static uint GetQuantityDataFormatFromName(string Name)
            {
                if (Name != null && Bank != null)
                {
                    string Wanted = Name.Trim();
                    foreach (QuantityInfo Entry in Bank)
                    {
                        if (Entry != null && Entry.Name != null && Entry.Name.Length > 0 && Entry.Name.Equals(Wanted, StringComparison.Ordinal))
                            return Entry.DataFormat;
                    }
                }
                return Constants.UNKNOWN_DATA_FORMAT;
            }

            public static string GetQuantityUnitFromDataFormat(uint FirmwareVersion, uint DataFormat)
            {
                return FindTheQuantityInfo(FirmwareVersion, DataFormat).Unit ?? "";
            }

            public static double GetQuantityCoefFromDataFormat(uint FirmwareVersion, uint DataFormat)
            {
                return FindTheQuantityInfo(FirmwareVersion, DataFormat).CalibCoef;
            }

            public static double GetQuantityOffsetFromDataFormat(uint FirmwareVersion, uint DataFormat)
            {
                return FindTheQuantityInfo(FirmwareVersion, DataFormat).CalibOffset;
            }

            public static int GetTheNumberOfDecimalPointFromDataFormat(uint FirmwareVersion, uint DataFormat)
            {
                return FindTheQuantityInfo(FirmwareVersion, DataFormat).NumPrecision;
            }

            public static string GetQuantityDateTimeFormat(uint FirmwareVersion, uint DataFormat)
            {
                string Format = FindTheQuantityInfo(FirmwareVersion, DataFormat).DateTimeFormat;
                return string.IsNullOrEmpty(Format) ? Constants.STR_DATETIME_FORMAT_LONG : Format;
            }
        }

        /// <summary>
        /// A timestamp that may be missing.
        /// </summary>
        public class ValidatedDateTime
        {
            public bool Valid = false;
            public DateTime value = DateTime.MinValue;
        }

        /// <summary>
        /// One row of the server's alert status summary.
        /// </summary>
        public class DeviceStausSummary
        {
            public uint DeviceID;
            public ushort SiteID;
            public ushort Quantity;
            public byte AlertType;
            public byte Status;
            public string Interval = "";
            public uint Offset;
            public decimal Coef;
            public decimal TempOffset;
            public decimal TempCoef;
            public uint DeviceID2;
            public ushort SiteID2;
            public ushort Quantity2;
            public decimal Offset2;
            public decimal Coef2;
            public decimal TempOffset2;
            public decimal TempCoef2;
            public decimal LowLow;
            public decimal Low;
            public decimal High;
            public decimal HighHigh;
            public ushort Count;
            public decimal LLCount;
            public decimal LCount;
            public decimal HCount;
            public decimal HHCount;
            public decimal Max;
            public decimal Min;
            public decimal Average;
            public DateTime LastUpdateDateTime;
        }

        /// <summary>
        /// State of the synchronized Excel export: time window and step, output file, column
        /// titles (the timestamp column's first, then one per series) and the rows gathered so far.
        /// </summary>
        public class SyncDataExportInfo
        {
            public DateTime SYNC_time_start;
            public DateTime SYNC_time_end;
            public TimeSpan SYNC_time_interval;
            public string SYNC_filename = "";
            public List<string> titles = new List<string> { "Time" };
            public LinkedList<List<double>> data_buffer = new LinkedList<List<double>>();

            public void Clear()
            {
                SYNC_time_start = DateTime.MinValue;
                SYNC_time_end = DateTime.MinValue;
                SYNC_time_interval = TimeSpan.Zero;
                SYNC_filename = "";
                titles = new List<string> { "Time" };
                data_buffer = new LinkedList<List<double>>();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Decimal value of a hex ID written with or without dashes ("AA-BB-CC-DD", "AA-BB").
        /// </summary>
        public static uint HexID2Dec(string HexID)
        {
            return Convert.ToUInt32(HexID.Replace("-", "").Replace(" ", ""), 16);
        }

        /// <summary>
        /// Signed value of a byte read as two's complement.
        /// </summary>
        public static int OneByteTwosComp(byte Value)
        {
            return (Value & 0x80) != 0 ? Value - 0x100 : Value;
        }

        /// <summary>
        /// Internal temperature byte of the sensors, which is sent as a two's-complement value.
        /// </summary>
        public static int InternalTempTwosComp(byte Value)
        {
            return OneByteTwosComp(Value);
        }

        /// <summary>
        /// Rate category of a data format: 2 for the high-rate quantities whose samples carry a
        /// millisecond offset within the packet, 1 for the quantities sampled once per packet.
        /// </summary>
        public static int CategorizeDfBasedOnDataRate(uint DataFormat)
        {
            if (DataFormat == 1 || DataFormat == 15
                || (DataFormat >= 16001 && DataFormat <= 16003)
                || (DataFormat >= 17001 && DataFormat <= 17003)
                || DataFormat == 24 || DataFormat == 25 || DataFormat == 26 || DataFormat == 27
                || (DataFormat >= 15000 && DataFormat < 16000)
                || (DataFormat >= 28000 && DataFormat < 29000)
                || (DataFormat >= 60000 && DataFormat < 61000))
            {
                return 2;
            }
            return 1;
        }

        /// <summary>
        /// Type of the device, derived from its quantities: a device already known as a gateway
        /// (from its notifications) or sending the SylaTra status quantities (22xxx) is a gateway,
        /// one known as a repeater or sending the repeater info (14xxx) is a repeater; any other
        /// device is a SenSpot named after its kinds of measurement.
        /// </summary>
        public static string GenerateTheSensorType(InfoClass Info)
        {
            List<uint> Formats = new List<uint>(Info.Sync_DataFormat);
            string KnownType = Info.DeviceType ?? "";
            if (KnownType.Equals("Gateway -- SylaTra", StringComparison.OrdinalIgnoreCase) || Formats.Any(df => df >= 22001 && df <= 22008))
                return "Gateway -- SylaTra";
            if (KnownType.Equals("Repeater", StringComparison.OrdinalIgnoreCase) || Formats.Any(df => df >= 14001 && df <= 14003))
                return "Repeater";

            List<string> Kinds = new List<string>();
            foreach (uint DataFormat in Formats)
            {
                string Kind = SensorKindOfDataFormat(DataFormat);
                if (Kind.Length > 0 && !Kinds.Contains(Kind))
                    Kinds.Add(Kind);
            }
            if (Kinds.Count == 0)
                return KnownType;
            return "SenSpot -- " + string.Join(", ", Kinds);
        }

        /// <summary>
        /// Kind of measurement of a data format; "" for the housekeeping quantities (link quality,
        /// internal temperature, voltage).
        /// </summary>
        private static string SensorKindOfDataFormat(uint DataFormat)
        {
            if (DataFormat >= 3001 && DataFormat <= 3003)
                return "";
            uint Family = DataFormat < 1000 ? DataFormat : DataFormat / 1000;
            switch (Family)
            {
                case 1: return "Strain";
                case 2: return "Tilt";
                case 5: return "Displacement";
                case 6: return "Moisture";
                case 7: return "E-Tilt";
                case 8: return "Temperature";
                case 9: return "Peak Displacement";
                case 10: return "Acceleration";
                case 11: return "Motion";
                case 12:
                case 121:
                case 122: return "Actuator";
                case 13: return "Differential ADC";
                case 15:
                case 16:
                case 17: return "Vibration";
                case 18: return "3D Displacement";
                case 23: return "2D E-Tilt";
                case 24:
                case 25:
                case 26: return "High-Resolution Vibration";
                case 27: return "High-Rate Strain";
                case 28:
                case 60: return "Generic";
                default: return "";
            }
        }

        /// <summary>
        /// Path of the device's log workbook: Data\Log\&lt;SID_Hex&gt;---&lt;DID_Hex&gt;.xlsx under the
        /// working folder.
        /// </summary>
        private static string DeviceLogFileName(DeviceClass Device)
        {
            return Directory.GetCurrentDirectory() + @"\Data\Log\" + Device.Info.SID_Hex + "---" + Device.Info.DID_Hex + ".xlsx";
        }

        /// <summary>
        /// Makes sure the device has its log workbook: names it when Info.FileName is empty and
        /// creates it when the file does not exist.
        /// </summary>
        public static void CreateFile(DeviceClass Device)
        {
            string LogDir = Directory.GetCurrentDirectory() + @"\Data\Log";
            if (!Directory.Exists(LogDir))
            {
                Directory.CreateDirectory(LogDir);
            }

            if (Device.Info.FileName == null || Device.Info.FileName.Length == 0)
            {
                Device.Info.FileName = DeviceLogFileName(Device);
            }

            if (!File.Exists(Device.Info.FileName))
            {
                NSMyXMLOperations.Excel.CreateDeviceLogWorkbook(true, Device);
            }
        }

        /// <summary>
        /// Brings an existing log workbook up to the device's quantities: every exportable
        /// quantity the workbook does not list yet gets its calibration row on sheet Info and its
        /// "_name_" data sheet, in the order ExportCalibToExcel uses. Records already in the file
        /// stay. A missing file is created.
        /// </summary>
        public static void ReCreateFile(DeviceClass Device)
        {
            if (Device.Info.FileName == null || Device.Info.FileName.Length == 0 || !File.Exists(Device.Info.FileName))
            {
                CreateFile(Device);
                return;
            }

            try
            {
                using (SpreadsheetDocument LogFile = SpreadsheetDocument.Open(Device.Info.FileName, true))
                {
                    Worksheet InfoSheet = NSMyXMLOperations.Excel.GetWorksheetPart(LogFile.WorkbookPart, "Info").Worksheet;
                    uint CalibRow = 0;
                    for (int i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                    {
                        uint DataFormat = Device.Info.Sync_DataFormat[i];
                        if (DataFormat == 0 || !QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, DataFormat).Showable)
                            continue;
                        string QuantityName = QuantityBank.GetQuantityNameFromDataFormat(DataFormat);
                        if (QuantityName.Length == 0)
                            continue;

                        string SheetName = "_" + QuantityName + "_";
                        bool SheetExists = LogFile.WorkbookPart.Workbook.Descendants<Sheet>().Any(s => SheetName.Equals((string)s.Name));
                        if (!SheetExists)
                        {
                            double Coef = i < Device.Data.Stream.Count ? Device.Data.Stream[i].Coef : QuantityBank.GetQuantityCoefFromDataFormat(Device.Info.FirmwareVersion, DataFormat);
                            double Offset = i < Device.Data.Stream.Count ? Device.Data.Stream[i].Offset : QuantityBank.GetQuantityOffsetFromDataFormat(Device.Info.FirmwareVersion, DataFormat);
                            NSMyXMLOperations.Excel.SetCellValue(LogFile, InfoSheet, 1, 13 + CalibRow, QuantityName, false, save: false);
                            NSMyXMLOperations.Excel.SetCellValue(LogFile, InfoSheet, 2, 13 + CalibRow, Coef.ToString(), false, save: false);
                            NSMyXMLOperations.Excel.SetCellValue(LogFile, InfoSheet, 3, 13 + CalibRow, Offset.ToString(), false, save: false);
                            NSMyXMLOperations.Excel.SetCellValue(LogFile, InfoSheet, 4, 13 + CalibRow, "0", false, save: false);
                            NSMyXMLOperations.Excel.AddWorksheet(LogFile, SheetName);
                            if (i < Device.Data.Stream.Count)
                            {
                                Device.Data.Stream[i].ExcelIndx = 0;
                            }
                        }
                        CalibRow++;
                    }
                    InfoSheet.Save();
                }
                Device.Info.FileOpen = false;
            }
            catch (Exception ex)
            {
                // A workbook that cannot be opened (in use elsewhere) is left as it is.
                Device.Info.FileOpen = true;
                MyErrorLog log = new MyErrorLog();
                log.log_error_to_local_file(ex, "AllClasses.cs@NSAllClasses.AllClasses.ReCreateFile");
            }
        }

        #endregion
    }
}
