/*
 * Loads one device's measurement stream for a time range from a MySQL server, or hands the request
 * to a local source, and attaches the result to the device in AllClasses.DemoSensorList.
 * FillDataForOneDeviceFromDataBase builds a query against a per-device table, which can group rows
 * into time buckets, reads the rows, converts them to integers and can subtract a temperature
 * correction before handing the new stream to AddStream. When the stream has a temperature
 * coefficient, it first calls itself with mode 1 to load the temperature stream that the
 * correction reads. Formats 18005-18007 are never queried; Calculate3DDisplacementData derives
 * them from accelerometer streams 18002-18004, which it loads through the same method. The
 * remaining methods build CONVERT_TZ fragments from the server's UTC offset and read or update a
 * site name, and every method shares the static Variables.conn, cmd and reader, so each call
 * replaces what the previous one left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using NSAllClasses;
using NSDemoDisplay;
using NSLogin;
using statistic;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        #region "For displacements (data format 18005-18007) only"
        /// <summary>
        /// Loads streams 18003 and 18004, pairs their samples by index, turns each pair into two
        /// angles and writes X and Z displacement, in thousandths, to 18005 and 18006. For 18007 it
        /// also loads 18002 and derives Y from the stored X values. It returns true whatever the
        /// loads returned.
        /// </summary>
        private static bool Calculate3DDisplacementData(uint DID, DateTime StartDateTime, DateTime EndDateTime, uint DataFormat)
        {

            //----- Fill in the raw data inthe Data Source-----//
            FillDataForOneDeviceFromDataBase(DID, StartDateTime, EndDateTime, 18003, 0);
            // Both loads use mode 0, so each one also refreshes the device's temperature
            // calibration before reading.
            FillDataForOneDeviceFromDataBase(DID, StartDateTime, EndDateTime, 18004, 0);

            //----- Allocate Display Data Stream Memory ------//
            AllClasses.DeviceClass SensorItem;
            // The same decimal-ID lookup that the fill method uses, so this reaches the sensor
            // entry the loads just updated.
            SensorItem = AllClasses.DemoSensorList.Sensor[AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID)];
            AllClasses.QuantityDataStream LocalAccXQty;
            AllClasses.QuantityDataStream LocalAccZQty;
            // Read only after both loads have run.
            LocalAccXQty = SensorItem.Data.GetStream(18003);
            LocalAccZQty = SensorItem.Data.GetStream(18004);

            //----- Process Raw Data ----//
            //Reinitialize the output data format before performing calculation on every iteration of the time range
            SensorItem.Data.GetStream(18005).Value = new List<int>();
            SensorItem.Data.GetStream(18005).Time = new List<DateTime>();
            SensorItem.Data.GetStream(18006).Value = new List<int>();
            SensorItem.Data.GetStream(18006).Time = new List<DateTime>();
            // 18007 is cleared only when it is requested, so a plain X/Z request leaves any
            // earlier Y values in place.
            if (DataFormat == 18007) //for joint angle format, initialize these data formats as well
            {
                SensorItem.Data.GetStream(18007).Value = new List<int>();
                SensorItem.Data.GetStream(18007).Time = new List<DateTime>();
            }
            
            // Samples are matched by position, not by time. Extra samples in the longer stream are
            // dropped, and if either stream is empty nothing is written.
            for (int i = 0; i < Math.Min(LocalAccXQty.Value.Count, LocalAccZQty.Value.Count); i++)
            {
                double Data1, Data2;
                Data1 = Data2 = 0;
                double DataX = 0;
                double DataZ = 0;
                //AAZ calculations
                DataX = -Math.Min(1, Math.Max(-1, ((LocalAccXQty.Value[i] - LocalAccXQty.Offset) / 4096.0 * 3 * 1000 / 873 / 1.15)));
                DataZ = -Math.Min(1, Math.Max(-1, ((LocalAccZQty.Value[i] - LocalAccZQty.Offset) / 4096.0 * 3 * 1000 / 873 / 1.15)));
                // Asin lies in [-π/2, π/2], so Data1 falls between about 0.785 (DataX = 1) and
                // 2.355 (DataX = -1). At DataX = 0 it is 1.57.
                Data1 = 1.57 - 0.5 * Math.Asin(DataX);
                Data2 = 1.57 - 0.5 * Math.Asin(DataZ);

                double DisX, DisZ;
                DisX = DisZ = 0;
                // sin(Data1 - Data2) is zero when the two angles are equal, so that case skips the
                // division and writes a displacement of 0.
                if ((Data1 != 0 || Data2 != 0) && Data2 != Data1)
                {
                    // Example: DataX = -1 and DataZ = 1 give Data1 ≈ 2.355 and Data2 ≈ 0.785. Then
                    // sin(Data1 - Data2) ≈ 1, DisX ≈ 0.7075 × 0.7068 ≈ 0.500 and DisZ ≈ 0.7067 ×
                    // 0.7068 ≈ 0.4995.
                    DisX = Math.Sin(Data1) * Math.Sin(Data2) / Math.Sin(Data1 - Data2);
                    DisZ = -Math.Cos(Data1) * Math.Sin(Data2) / Math.Sin(Data1 - Data2);
                    // Each result is clamped to the DefaultMin/DefaultMax that QuantityBank gives
                    // for this firmware and format. The lookup is repeated for every sample.
                    DisX = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18005).DefaultMax, DisX);
                    DisX = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18005).DefaultMin, DisX);
                    DisZ = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18006).DefaultMax, DisZ);
                    DisZ = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18006).DefaultMin, DisZ);
                }
                // The int cast truncates toward zero, so the example above stores 500 and 499. X
                // takes its time and SeqNo from the X stream and Z from the Z stream.
                SensorItem.ModifyStream(18005, (int)(DisX * 1000), 0, LocalAccXQty.Time[i], LocalAccXQty.SeqNo[i], SensorItem.Info.FirmwareVersion, true);
                SensorItem.ModifyStream(18006, (int)(DisZ * 1000), 0, LocalAccZQty.Time[i], LocalAccZQty.SeqNo[i], SensorItem.Info.FirmwareVersion, true);

            }
            if (DataFormat == 18007)
            {//Joint Angle. Must calculate 3D Displacements for Y axis.

                AllClasses.QuantityDataStream LocalDisplacementX;
                AllClasses.QuantityDataStream LocalAccYQty;

                // This holds the X values just written, in thousandths, which is why the Y formula
                // divides by 1000.0.
                LocalDisplacementX = SensorItem.Data.GetStream(18005);

                // 18002 is loaded only for the joint-angle format.
                FillDataForOneDeviceFromDataBase(DID, StartDateTime, EndDateTime, 18002, 0);
                LocalAccYQty = SensorItem.Data.GetStream(18002);
                double Data1;
                double DataY;
                // This loop indexes the X displacement stream with the same i as the Y
                // accelerometer, so it stops at the shorter of the two.
                for (int i = 0; i < Math.Min(LocalAccYQty.Value.Count, LocalDisplacementX.Value.Count); i++)
                {

                    // Uses the same scaling and clamping as the X and Z axes.
                    DataY = -Math.Min(1, Math.Max(-1, ((LocalAccYQty.Value[i] - LocalAccYQty.Offset) / 4096.0 * 3 * 1000 / 873 / 1.15)));
                    Data1 = 1.57 - 0.5 * Math.Asin(DataY);
                    double DisY;
                    DisY = 0;
                    if (Data1 != 0)
                        DisY = LocalDisplacementX.Value[i] / Math.Tan(Data1) / 1000.0;
                    DisY = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18007).DefaultMax, DisY);
                    DisY = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(SensorItem.Info.FirmwareVersion, 18007).DefaultMin, DisY);
                    SensorItem.ModifyStream(18007, (int)(DisY * 1000), 0, LocalAccYQty.Time[i], LocalAccYQty.SeqNo[i], SensorItem.Info.FirmwareVersion, true);
                }
            }
            // Always returns true, even if a load found no rows.
            return true;
        }
        #endregion

        #region "Fill in data"
        /// <summary>
        /// Returns true only when at least one row was added to the stream. It returns false when
        /// the connection cannot be opened, when the query throws a MySqlException, or when no rows
        /// match. With mode 0 it also refreshes temperature calibration; the recursive temperature
        /// load passes 1 to skip that step.
        /// </summary>
        public static bool FillDataForOneDeviceFromDataBase(uint DID, DateTime StartDateTime, DateTime EndDateTime, uint DataFormat, uint mode = 0)
        {
            //mode is zero for regular calls to this function.
            //mode is non-zero when this function is called as a recursion.
            bool RV = false;
         

            // Drops milliseconds so the bounds match the whole-second text written into the where
            // clause. For example, 12:00:00.750 becomes 12:00:00.
            StartDateTime = StartDateTime.AddMilliseconds(-1 * StartDateTime.Millisecond);
            EndDateTime = EndDateTime.AddMilliseconds(-1 * EndDateTime.Millisecond);

            //use local MS SQL DB
            if (frmDemoDisplay.Variables.SelectedDataSource == frmDemoDisplay.Constants.LOCAL_DATA_SOURCE)
            {
                // The local source is always called with mode 0, whatever mode this call received.
                return FillDataForOneDeviceFromLocaSqlDataBase(DID, StartDateTime, EndDateTime, DataFormat, 0);
            }

            bool TwosComp = false;
            bool IntTempSensorInPascal = false;

            int MeasIndx;
            // Formats 3002 and 22001 get the internal-temperature byte decode, and 3001 gets the
            // one-byte two's-complement decode further down.
            if (DataFormat == 3002 || DataFormat == 22001)
            {
                IntTempSensorInPascal = true;
            }
            if (DataFormat == 3001)
            {
                TwosComp = true;
            }
            int DevicesIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            string SID_Hex = AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.SID_Hex;
            string DID_Hex = AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.DID_Hex;

            // MeasIndx picks the sensor stream slot that supplies the calibration fields and that
            // receives the result.
            MeasIndx = AllClasses.DemoSensorList.Sensor[DevicesIndx].GetMeasIndexFromDataFormatNum(DataFormat);

            // Only top-level calls refresh calibration, so the recursive temperature load does not
            // repeat it.
            if (mode == 0)  GetTempCalibrationForADevice(DID_Hex);

            //get down sample rate based on the range
            int DataRateCategory;
            // Category 2 uses the millisecond query, which orders rows by OrderingTime and
            // corrects each timestamp by Optional.
            DataRateCategory = AllClasses.CategorizeDfBasedOnDataRate(DataFormat);
            string SqlStatement;
            if (DataRateCategory == 2)
            {

                // OrderingTime is the Unix time in ms minus Optional. The read loop below makes the same
                // subtraction on the returned timestamp, so the ordering and the stored times
                // agree.
                SqlStatement = "SELECT UNIX_TIMESTAMP(Time)*1000 - Optional as OrderingTime, Time as MY_UTC_TIME,Value, SeqNo, Optional from Data_" + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.SID_Hex.Replace("-", "") + ".`Data." + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.DID_Hex.Replace("-", "") + "." + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.SID_Hex.Replace("-", "") + "." + DataFormat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "`";

                // BETWEEN includes both bounds, and the bounds are written at whole-second
                // precision.
                SqlStatement += " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";



                // DownSampleRate sets the bucket width, here in milliseconds because OrderingTime
                // is in ms. For example, rate 1 divides by 60,000, giving one-minute buckets with
                // one returned row each. Rate 0 only merges rows that have the same OrderingTime.
                switch (frmDemoDisplay.Constants.DownSampleRate)
                {
                    case 0:
                        SqlStatement += " group by OrderingTime order by OrderingTime asc";
                        break;
                    case 1:
                        SqlStatement += " group by OrderingTime div (60*1000) order by OrderingTime asc";
                        break;
                    case 2:
                        SqlStatement += " group by OrderingTime div (360*1000) order by OrderingTime asc";
                        break;
                    case 3:
                        SqlStatement += " group by OrderingTime div (900*1000) order by OrderingTime asc";
                        break;
                    case 4:
                        SqlStatement += " group by OrderingTime div (1800*1000) order by OrderingTime asc";
                        break;
                    case 5:
                        SqlStatement += " group by OrderingTime div (3600*1000) order by OrderingTime asc";
                        break;
                    case 6:
                        SqlStatement += " group by OrderingTime div (3600*4*1000) order by OrderingTime asc";
                        break;
                    case 7:
                        SqlStatement += " group by OrderingTime div (3600*6*1000) order by OrderingTime asc";
                        break;
                    case 8:
                        SqlStatement += " group by OrderingTime div (3600*12*1000) order by OrderingTime asc";
                        break;
                    case 9:
                        SqlStatement += " group by OrderingTime div (3600*24*1000)  order by OrderingTime asc";
                        break;
                    case 10:
                        SqlStatement += " group by OrderingTime div (3600*24*7*1000)  order by OrderingTime asc";
                        break;
                    case 11:
                        SqlStatement += " group by OrderingTime div (3600*24*14*1000)  order by OrderingTime asc";
                        break;
                    case 12:
                        SqlStatement += " group by OrderingTime div (3600*24*30*1000)  order by OrderingTime asc";
                        break;
                    case 13:
                        SqlStatement += " group by OrderingTime div (3600*24*90*1000)  order by OrderingTime asc";
                        break;
                    case 14:
                        SqlStatement += " group by OrderingTime div (3600*24*180*1000)  order by OrderingTime asc";
                        break;
                    case 15:
                        SqlStatement += " group by OrderingTime div (3600*24*365*1000)  order by OrderingTime asc";
                        break;
                    case 16:
                        // The bucket width is the span in seconds divided by autoDownSampleCoef
                        // and rounded. For example, an 86,400 s span with a coefficient of 1000
                        // gives 86 s buckets.
                        TimeSpan CurrentTimeSpan = EndDateTime - StartDateTime;
                        int binSeconds = Convert.ToInt32(Math.Round((CurrentTimeSpan.TotalSeconds / AllClasses.Constants.autoDownSampleCoef)));
                        // A span short enough to round to 0 gets no bucketing, only ordering.
                        SqlStatement += binSeconds == 0 ? "group by OrderingTime order by OrderingTime asc" : " group by OrderingTime div (1000*" + binSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")  order by OrderingTime asc";
                        break;
                    // Any other rate adds neither grouping nor ordering.
                    default:
                        break;
                }
            }
            else
            {
                // This query has no OrderingTime, so buckets are built from UNIX_TIMESTAMP in
                // whole seconds and Optional is read but not applied.
                SqlStatement = "SELECT Time as MY_UTC_TIME,Value, SeqNo, Optional from Data_" + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.SID_Hex.Replace("-", "") + ".`Data." + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.DID_Hex.Replace("-", "") + "." + AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.SID_Hex.Replace("-", "") + "." + DataFormat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "`";

                SqlStatement += " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";



                // Same rate table as above, with widths in seconds: rate 1 divides by 60, which
                // gives one-minute buckets.
                switch (frmDemoDisplay.Constants.DownSampleRate)
                {
                    case 0:
                        SqlStatement += " order by MY_UTC_TIME asc";
                        break;
                    case 1:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (60) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (60) asc";
                        break;
                    case 2:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (360) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (360) asc";
                        break;
                    case 3:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (900) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (900) asc";
                        break;
                    case 4:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (1800) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (1800) asc";
                        break;
                    case 5:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600) asc";
                        break;
                    case 6:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*4) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*4) asc";
                        break;
                    case 7:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*6) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*6) asc";
                        break;
                    case 8:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*12) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*12) asc";
                        break;
                    case 9:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24) asc";
                        break;
                    case 10:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*7) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*7) asc";
                        break;
                    case 11:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*14) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*14) asc";
                        break;
                    case 12:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*30) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*30) asc";
                        break;
                    case 13:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*90) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*90) asc";
                        break;
                    case 14:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*180) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*180) asc";
                        break;
                    case 15:
                        SqlStatement += " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*365) order by UNIX_TIMESTAMP(MY_UTC_TIME) div (3600*24*365) asc";
                        break;
                    case 16:
                        TimeSpan CurrentTimeSpan = EndDateTime - StartDateTime;
                        int binSeconds = Convert.ToInt32(Math.Round((CurrentTimeSpan.TotalSeconds / AllClasses.Constants.autoDownSampleCoef)));
                        // Same automatic width as in the millisecond branch. A width of 0 only
                        // orders the rows.
                        SqlStatement += binSeconds == 0 ? " order by MY_UTC_TIME asc" : " group by UNIX_TIMESTAMP(MY_UTC_TIME) div (" + binSeconds.ToString() + ")  order by UNIX_TIMESTAMP(MY_UTC_TIME) div (" + binSeconds.ToString() + ") asc";
                        break;
                    default:
                        break;
                }
            }

            // cnt counts kept rows plus skipped duplicates and caps the loop at 3,000,000. i is a
            // cursor into the temperature stream that carries over from row to row, so matching
            // moves forward through it.
            int cnt = 0;
            int i = 0;

            // The stream is built from scratch and handed to AddStream at the end. TempDataStream
            // stays an empty instance unless a temperature adjustment applies.
            AllClasses.QuantityDataStream DataStream = new AllClasses.QuantityDataStream();
            AllClasses.QuantityDataStream TempDataStream = new AllClasses.QuantityDataStream();

            uint FwVer = AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.FirmwareVersion;

            //Initialize coefficient data
            DataStream.TempCoef = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempCoef;
            // These calibration fields come from the sensor's existing stream at MeasIndx, so they
            // carry over into the new stream.
            DataStream.TempOff = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempOff;
            DataStream.TempCalibDF = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempCalibDF;
            DataStream.Offset = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].Offset;
            DataStream.Coef = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].Coef;
            // Decimal places and time format are looked up from the sensor's sync data format at
            // MeasIndx, not from the DataFormat argument.
            DataStream.DecimalPointNum = AllClasses.QuantityBank.GetTheNumberOfDecimalPointFromDataFormat(FwVer, AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.Sync_DataFormat[MeasIndx]);
            DataStream.TimeFormat = AllClasses.QuantityBank.GetQuantityDateTimeFormat(FwVer, AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.Sync_DataFormat[MeasIndx]);
            DataStream.DataFormat = DataFormat;


            // TEMP CALIBRATION
            if (DataStream.TempCoef != 0)
            {
                //Switch Over to calibratino
                FillDataForOneDeviceFromDataBase(DID, StartDateTime, EndDateTime, DataStream.TempCalibDF, mode=1);
            }
            //-------------------------------------------------------------
            if (DataFormat == 18005 || DataFormat == 18006 || DataFormat == 18007)
            {//For 3D displacements and joint angle, these data formats do not exist in the Recovery Database.
                // These formats return here, after any temperature load above and before any
                // query; the displacement method fills the sensor's streams itself.
                Calculate3DDisplacementData(DID, StartDateTime, EndDateTime, DataFormat);
                return true;
            }
            // Stays empty when neither TempCoef nor TempOff is set.
            List<double> TempMovingAvgList = new List<double>();
            if (DataStream.TempCoef != 0 || DataStream.TempOff != 0) //Only perform if Temp adjustment is being done.
            {
                // The temperature stream that the recursive call attached to the sensor.
                TempDataStream = AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.GetStream(DataStream.TempCalibDF);
                // Format 3002 temperatures are smoothed with a moving average, and other formats
                // are used as stored. Later code indexes this list with positions taken from
                // TempDataStream.Time.
                if (TempDataStream.DataFormat == 3002)
                {
                    statistics TempStat = new statistics(TempDataStream.Value.Select(x => (double)x).ToArray());
                    TempMovingAvgList = TempStat.movingAverage();
                }
                else
                    TempMovingAvgList = TempDataStream.Value.Select(x => (double)x).ToList();
            }

            // Any earlier reader is closed first, because the shared connection can hold only one
            // open reader. The "limit 10" text is replaced below before the command is
            // executed.
            Variables.cmd = new MySqlCommand(SqlStatement + " limit 10", Variables.conn);
            // The command timeout comes from Constants.MySqlCommandExecTimeOut.
            Variables.cmd.CommandTimeout = Constants.MySqlCommandExecTimeOut;
            Variables.reader.Close();

            // Opens the connection only when it is closed. If Open throws, the user sees a message
            // and the method returns false.
            if (Variables.conn.State == ConnectionState.Closed)
            {
                try
                {
                    Variables.conn.Open();
                }
                catch
                {
                    MessageBox.Show("Connection cannot be made to the server. Please ensure that Internet Access exists.");

                    return RV;
                }
            }
            // Catches a connection that is still closed even though Open did not throw.
            if (Variables.conn.State == ConnectionState.Closed)
            {
                MessageBox.Show("Network connection is not open. Please ensure you have access to Interenet and then retry.");

                return RV;
            }

            Variables.cmd.CommandText = SqlStatement;
            try
            {
                Variables.reader = Variables.cmd.ExecuteReader();
                // Counts each query that executed successfully.
                NSDemoDisplay.frmDemoDisplay.query_to_db_seq_num++;
            }
            catch (MySqlException ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            DateTime timeStamp = new DateTime();
            double data = 0;
            double result = 0;
            TimeSpan Ti = new TimeSpan();
            TimeSpan T = new TimeSpan();
            bool interpFlag = false;
            while (Variables.reader.Read())//--SqlStatements | for 3K or more, the application slows down considerably
            {
                // Hitting the cap ends the read, so later rows are dropped.
                if (cnt >= 3000000)
                    break;

                byte seq = Convert.ToByte(Variables.reader.GetString("SeqNo"));
                // The stored time is parsed as text and only marked as UTC; no conversion is done.
                timeStamp = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("MY_UTC_TIME")), DateTimeKind.Utc);


                // For format 3001 on firmware above 1, rows with an odd SeqNo are skipped by
                // reading ahead to the next even one. The row it stops on is then processed with
                // its own Value. If the reader runs out first, the whole read ends.
                if (DataFormat == 3001 && seq % 2 == 1 && FwVer > 1)
                {  //This is when the data is accelerometer, but duplicated data was provided
                    bool isValid = false;
                    while (seq % 2 == 1)
                    {
                        if (!Variables.reader.Read())
                        {
                            isValid = true;
                            break;
                        }
                        seq = Convert.ToByte(Variables.reader.GetString("SeqNo"));
                        timeStamp = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("MY_UTC_TIME")), DateTimeKind.Utc);
                    }
                    if (isValid)
                        break;
                }

                // Value is read as text and converted to int.
                int intVal = Convert.ToInt32(Variables.reader.GetString("Value"));

                if (TwosComp)//format is acc
                {
                    // Only the low byte is passed to the decode.
                    intVal = AllClasses.OneByteTwosComp((byte)intVal);
                }
                if (IntTempSensorInPascal)
                {
                    intVal = AllClasses.InternalTempTwosComp((byte)intVal);
                }
                // Values above 32768 are read as signed 16-bit, so 40000 becomes -25536. 32768
                // itself stays positive.
                if (intVal > 32768)
                    intVal -= 65536;
                // For these two device IDs and formats 2000-2999 (integer division by 1000 gives
                // 2), any negative value cast to uint exceeds 32768, so 65536 is added back. For
                // example, -25536 returns to 40000.
                if ((DID == 335949847 || DID == 335949859) && DataFormat/1000==2 && (uint)intVal>32768)
                    intVal += 65536;

                bool isDuplicate = false;

                // For these three device IDs and format 1, a row whose SeqNo equals the last kept
                // SeqNo is skipped. It still counts toward cnt.
                if ((DID == 352518681 || DID == 352518688 || DID == 352518689) && DataFormat == 1
                    && DataStream.SeqNo.Count > 0)
                {// Remove duplicate data for data from E-Health Device
                    if (DataStream.SeqNo[DataStream.SeqNo.Count - 1] == seq)
                    {
                        cnt++;
                        isDuplicate = true;
                    }
                }
                if(!isDuplicate)
                {
                    if(DataRateCategory == 2)
                    {
                        Int32 timeOffSetInMilliSec = Convert.ToInt32(Variables.reader.GetString("Optional"));
                        // For example, a row at 12:00:05 with Optional 250 is stored at
                        // 12:00:04.750.
                        timeStamp = timeStamp.AddMilliseconds(-timeOffSetInMilliSec);
                    }

                    //should use temperature data
                    if (DataStream.TempCoef != 0 && TempDataStream.Value.Count>0)//Temp Needs to be subtracted
                    {
                        // A data row arriving after the cursor has passed the last temperature
                        // sample ends the whole read, so any remaining rows are dropped.
                        if (i >= TempDataStream.Time.Count)
                        {
                            break;
                        }
                        // -1 is left over from an earlier search that found no later temperature
                        // sample. The last temperature value is used if this row lies within 360 s
                        // of the last temperature time; otherwise the read stops.
                        if (i == -1)
                        {
                            if (Math.Abs((timeStamp - TempDataStream.Time[TempDataStream.Time.Count - 1]).TotalSeconds) <= 360)
                            {
                                data = TempMovingAvgList[TempMovingAvgList.Count-1];
                            }
                            else
                            {
                                break;
                            }
                        }//if time of the data point == time of temp data point
                        else if (TempDataStream.Time[i] == timeStamp)
                        {
                            // An exact time match uses that temperature and moves the cursor to
                            // the next sample.
                            data = TempMovingAvgList[i];
                            i++;
                            interpFlag = false;
                        }
                        else if (!interpFlag || timeStamp >= TempDataStream.Time[i])
                        {//if the time of the data point is greater than the one at the index i, find the index with its time
                            // FindIndex gives the first temperature sample at or after this time,
                            // and -1 when the point is past the last one. That value leads to the
                            // 360 s tolerance branch below.
                            i = TempDataStream.Time.FindIndex(t => t >= timeStamp);
                            // Found a temperature sample at or after this row's time.
                            if (i >= 0) //time is found at index i
                            {
                                if (TempDataStream.Time[i] == timeStamp)
                                {
                                    data = TempMovingAvgList[i];
                                    i += 1;
                                    interpFlag = false;
                                }
                                else
                                {
                                    // Example of linear interpolation: 20 at 10:00:00 and 22 at
                                    // 10:00:10 with a row at 10:00:04 give T = 4 s, Ti = 10 s and
                                    // 20 + 2 × 0.4 = 20.8.
                                    if(i >= 1)
                                    {
                                        Ti = TempDataStream.Time[i] - TempDataStream.Time[i-1];
                                        T = timeStamp - TempDataStream.Time[i-1];
                                        data = ((TempMovingAvgList[i] - TempMovingAvgList[i-1]) * (T.TotalSeconds / Ti.TotalSeconds))+TempMovingAvgList[i-1];
                                    }
                                    else if (i == 0)
                                    {
                                        // A row earlier than the first temperature sample takes
                                        // that first value.
                                        data = TempMovingAvgList[i];
                                    }
                                    // With the flag set and the cursor unchanged, later rows that
                                    // come before Time[i] take the final else branch without a new
                                    // search.
                                    interpFlag = true;
                                }
                            }
                            else //time is not found in the time array, i = -1
                            {
                                if (Math.Abs((timeStamp - TempDataStream.Time[TempDataStream.Time.Count - 1]).TotalSeconds) <= 360)
                                {
                                    data = TempMovingAvgList[TempMovingAvgList.Count - 1];
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else 
                        {
                            // Interpolates between samples i-1 and i, the same pair the last
                            // search found.
                            if (i >= 1)
                            {
                                Ti = TempDataStream.Time[i] - TempDataStream.Time[i - 1];
                                T = timeStamp - TempDataStream.Time[i-1];
                                data = ((TempMovingAvgList[i] - TempMovingAvgList[i-1]) * (T.TotalSeconds / Ti.TotalSeconds)) + TempMovingAvgList[i-1];
                            }
                            else if (i == 0)
                            {
                                data = TempMovingAvgList[i];
                            }
                                interpFlag = true;
                   
                        }
                        // Example: raw 1000, TempCoef 2, temperature 20.8 and TempOff 20 give 1000
                        // - 1.6 = 998.4, which rounds to 998.
                        result = intVal - (DataStream.TempCoef * (data - DataStream.TempOff));
                        DataStream.Value.Add(Convert.ToInt32(Math.Round(result)));
                        
                    }
                    else
                        DataStream.Value.Add(intVal);
                    // Time and SeqNo are added on both branches, so Value, Time and SeqNo stay the
                    // same length.
                    DataStream.Time.Add(timeStamp);
                    // SeqNo is read again from the current row, which is the even row if odd rows
                    // were skipped.
                    DataStream.SeqNo.Add(Convert.ToByte(Variables.reader.GetString("SeqNo")));
                    cnt++;
                    // Becomes true once any row has been kept.
                    RV = true;
                }


            }

            //Compensate for Hardware-Software interface mis-matching
            double modifiedCoef = DataStream.Coef;
            double modifiedOffset = DataStream.Offset;

            //---- Identify if this quantity and data source type has look up table or coefficient
            AllClasses.QuantityInfo QInfo = NSAllClasses.AllClasses.QuantityBank.GetQuantityPlottingInfo(DataStream.DataFormat, 1/*All Devices*/);
            if (QInfo.Version > 127)
            {//In this case, values are calibrated from the device with new calibration, but the backend has an incompatible import
                modifiedOffset = DataStream.Offset - QInfo.CalibOffset / (DataStream.Coef * QInfo.CalibCoef);
                modifiedCoef = DataStream.Coef * QInfo.CalibCoef;
            }

            // Statistics are computed over the final, compensated values.
            DataStream.Statistics = new statistics(DataStream.Value.Select(x => (double)x).ToList().ToArray());
            // The finished stream is flagged as new and handed to AddStream at the slot chosen by
            // MeasIndx.
            AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.ANewQuantityIsJustAdded = true;
            AllClasses.DemoSensorList.Sensor[DevicesIndx].AddStream(DataStream, MeasIndx);
            // On this path both the connection and the reader are closed; the next call reopens
            // the connection if it needs one.
            Variables.conn.Close();
            Variables.reader.Close();
            return RV;
        }

        /// <summary>
        /// For format 1 it discards DownSampleFactor - 1 rows from the shared reader; for example,
        /// a factor of 4 skips 3 rows. It does nothing for other formats or for a factor of 1 or
        /// less.
        /// </summary>
        public static void DownSampleFromServer(uint DataFormat, int DownSampleFactor)
        {
            if (DataFormat == 1)
                for (int i = 0; i < DownSampleFactor - 1; i++)
                    Variables.reader.Read();
        }
        #endregion

        #region "Conversions"

        /// <summary>
        /// Asks the server how many minutes separate its UTC time from the client's local clock,
        /// then returns "CONVERT_TZ(start, ...) and CONVERT_TZ(end, ...)" to follow a BETWEEN. It
        /// returns "" if no connection can be made or no row comes back.
        /// </summary>
        public static string Local2UTCTimeRange(DateTime StartDateTime, DateTime EndDateTime)
        {

            // DateTime.Now is sent as text at whole-second precision, so the difference is
            // measured against the client clock.
            string TimeZoneSql = "select TIMESTAMPDIFF(minute,UTC_TIMESTAMP(),'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            TimeZoneSql += "') as LocalMinOffset";//-5:00
            TimeZoneSql += ",UTC_TIMESTAMP()>'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' as SignFlag";

            if (!CreateMySqlConnection())
            {
                return "";
            }

            Variables.cmd = new MySqlCommand(TimeZoneSql, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();
            string SqlPart = "";
            if (Variables.reader.Read())
            {
                int LocalMinOffset = Convert.ToInt32(Variables.reader.GetString("LocalMinOffset"));
                // SignFlag is the 1/0 result of the server's comparison.
                int SignFlag = Convert.ToInt32(Variables.reader.GetString("SignFlag"));
                // SignFlag 1 means UTC is ahead of the client clock. The offset is then
                // negative.
                if (SignFlag == 1) LocalMinOffset = -1 * Math.Abs(LocalMinOffset); //-1 is +, 0 is -
                int HourOffset = 0; //Always zero for this app. All dates must come in per displayed date regardless of time zones.


                // The target offset is always '-0:00'.
                string SourceOffset = "'-" + HourOffset.ToString() + ":00'"; //Always UTC+0
                string DestOffset;

                if (LocalMinOffset < 0)
                {
                    // Splits the minutes into hours and remainder, using C# division that
                    // truncates toward zero. Example: -330 gives 330 / 60 = 5 and 330 + (-5 × 60)
                    // = 30, so '-5:30'. For -300 it gives '-5:0', because the minutes are not
                    // zero-padded.
                    DestOffset = "'-" + (-LocalMinOffset / 60).ToString() + ":" + (-LocalMinOffset + ((LocalMinOffset / 60) * 60)).ToString() + "'";
                }
                else
                {
                    // Example: 330 gives '+5:30'.
                    DestOffset = "'+" + (LocalMinOffset / 60).ToString() + ":" + (LocalMinOffset - ((LocalMinOffset / 60) * 60)).ToString() + "'";
                }

                // Each bound is converted from the client's offset to +0.
                SqlPart = "CONVERT_TZ('" + StartDateTime.ToString("yyyy-MM-dd") + " " + StartDateTime.ToString("HH:mm:ss") + "'" + "," + DestOffset + "," + SourceOffset + ")";
                SqlPart += " and CONVERT_TZ('" + EndDateTime.ToString("yyyy-MM-dd") + " " + EndDateTime.ToString("HH:mm:ss") + "'" + "," + DestOffset + "," + SourceOffset + ")";
            }

            // Reader and connection are closed whether or not a row was read.
            Variables.reader.Close();
            Variables.conn.Close();
            return SqlPart;
        }

        /// <summary>
        /// The single-timestamp version of Local2UTCTimeRange, with the same offset query and
        /// string building. It returns one CONVERT_TZ expression, or "" if no connection can be
        /// made or no row comes back.
        /// </summary>
        public static string Local2UTCTime(DateTime MyDateTime)
        {

            string TimeZoneSql = "select TIMESTAMPDIFF(minute,UTC_TIMESTAMP(),'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            TimeZoneSql += "') as LocalMinOffset";//-5:00
            TimeZoneSql += ",UTC_TIMESTAMP()>'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' as SignFlag";

            if (!CreateMySqlConnection())
            {
                return "";
            }

            Variables.cmd = new MySqlCommand(TimeZoneSql, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();
            string SqlPart = "";
            if (Variables.reader.Read())
            {
                int LocalMinOffset = Convert.ToInt32(Variables.reader.GetString("LocalMinOffset"));
                int SignFlag = Convert.ToInt32(Variables.reader.GetString("SignFlag"));
                if (SignFlag == 1) LocalMinOffset = -1 * Math.Abs(LocalMinOffset); //-1 is +, 0 is -
                int HourOffset = 0; //Always zero for this app. All dates must come in per displayed date regardless of time zones.


                string SourceOffset = "'-" + HourOffset.ToString() + ":00'"; //Always UTC+0
                string DestOffset;

                if (LocalMinOffset < 0)
                {
                    DestOffset = "'-" + (-LocalMinOffset / 60).ToString() + ":" + (-LocalMinOffset + ((LocalMinOffset / 60) * 60)).ToString() + "'";
                }
                else
                {
                    DestOffset = "'+" + (LocalMinOffset / 60).ToString() + ":" + (LocalMinOffset - ((LocalMinOffset / 60) * 60)).ToString() + "'";
                }

                SqlPart = "CONVERT_TZ('" + MyDateTime.ToString("yyyy-MM-dd") + " " + MyDateTime.ToString("HH:mm:ss") + "'" + "," + DestOffset + "," + SourceOffset + ")";
            }

            Variables.reader.Close();
            Variables.conn.Close();
            return SqlPart;
        }

        /// <summary>
        /// The schema name is the logged-in username with each backtick doubled so it stays inside
        /// the quoted identifier. The site name and site ID are sent as parameters. STRCMP(...)=0
        /// matches equal strings, and the method returns true when at least one row changed.
        /// </summary>
        public static bool ChangeSiteNameInServer(string SiteID, string NewSiteName)
        {
            string SqlStatement;
            SqlStatement = "UPDATE `" + NSLogin.frmLogin.Variables.Account.USERNAME.Replace("`", "``") + "`.Accounts" + " SET SIDName = @SIDName where STRCMP(SID,@SID)=0 ";


            if (!CreateMySqlConnection())
            {
                return false;
            }

            Variables.cmd = new MySqlCommand(SqlStatement, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@SIDName", NewSiteName);
            Variables.cmd.Parameters.AddWithValue("@SID", SiteID);
            bool rv = false;
            if (Variables.cmd.ExecuteNonQuery() > 0)
            {
                rv = true;
            }

            // If ExecuteNonQuery throws, the exception leaves before this close.
            if (Variables.conn != null) Variables.conn.Close();

            return rv;
        }

        /// <summary>
        /// Returns SIDName from the first row whose SID equals SiteID. It returns "" when there is
        /// no such row or when the connection cannot be made.
        /// </summary>
        public static string GetTheCurrentSiteNameFromServer(string SiteID)
        {
            string SqlStatement;
            SqlStatement = "select SIDName from `" + NSLogin.frmLogin.Variables.Account.USERNAME.Replace("`", "``") + "`.Accounts" + " where STRCMP(SID,@SID)=0 ";

            if (!CreateMySqlConnection())
            {
                return "";
            }

            Variables.cmd = new MySqlCommand(SqlStatement, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@SID", SiteID);
            Variables.reader = Variables.cmd.ExecuteReader();
            string SiteName = "";
            if (Variables.reader.Read())
            {
                SiteName = Variables.reader.GetString("SIDName");
                if (Variables.reader != null) Variables.reader.Close();
                if (Variables.conn != null) Variables.conn.Close();
            }
            return SiteName;
        }
        #endregion
    }
}
