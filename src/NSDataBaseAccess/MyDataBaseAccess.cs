/*
 * Reads sensor metadata and stored samples from a MySQL server into the shared
 * AllClasses.DemoSensorList, and uploads samples from a device's local text file to the server.
 * Every method works through the shared Variables.conn, Variables.cmd and Variables.reader fields,
 * so each query's reader has to be closed before the next command runs on the same connection, and
 * these methods cannot run at the same time. Most methods open a fresh connection with
 * CreateMySqlConnection. The two ReturnDataForOneDeviceFromDataBase overloads instead reuse
 * whatever Variables.conn already holds and open it only if it is closed. A device's
 * Sync_DataFormat slots are filled by one of the QueryTheSensorQuantity methods, and the later
 * lookups and the upload then read those slots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using NSLogin;
using NSAllClasses;
using static NSAllClasses.AllClasses;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        /// <summary>
        /// Puts a new connection built from frmLogin.CreateConnectionString into Variables.conn and
        /// opens it. If opening throws, the exception message is shown in a message box and false
        /// is returned. Callers check the result and stop early on false.
        /// </summary>
        public static bool CreateMySqlConnection()
        {
            Variables.conn = new MySqlConnection(frmLogin.CreateConnectionString());
            bool RetVal = true;
            try
            {
                Variables.conn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                RetVal = false;

            }
            return RetVal;
        }

        /// <summary>
        /// Works like the parameterless overload, but uses the connection string the caller passes
        /// in.
        /// </summary>
        public static bool CreateMySqlConnection(string myConnString)
        {
            Variables.conn = new MySqlConnection(myConnString);
            bool RetVal = true;
            try
            {
                Variables.conn.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                RetVal = false;

            }
            return RetVal;
        }

        /// <summary>
        /// Doubles every backtick so the name can sit inside a backtick-quoted MySQL identifier,
        /// and turns null into an empty name. For example, a`b becomes a``b.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return (name ?? string.Empty).Replace("`", "``");
        }

        /// <summary>
        /// Appends one DeviceClass to DemoSensorList.Sensor for each row of the account's Info
        /// table with STT=1 and the given SID, in DID order. It then fills each new device's
        /// Sync_DataFormat from the distinct DataFormat values stored for it in the Data table.
        /// Devices already in the list are kept. Nothing is added if the connection fails.
        /// </summary>
        public static void QueryTheSensorQuantityFromData(string SID)
        {
            string Query;
            Query = "select TTL as Name, DID as DeviceID, TYP as DeviceType, SID as SiteID ";
            // The schema name is the logged-in account's user name, so the Info table read here
            // belongs to that account.
            Query += "from `" + EscapeIdentifier(frmLogin.Variables.Account.USERNAME) + "`.Info where STT=1 and  ";
            // STRCMP(...)=0 holds only for equal strings. The site ID is bound as @SID, not
            // written into the SQL text.
            Query += "STRCMP(SID,@SID)=0 ";
            Query += "order by DeviceID";
            if (!CreateMySqlConnection()) { return; }
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@SID", SID);
            Variables.reader = Variables.cmd.ExecuteReader();
            // i counts the appended rows, so the loop below can find them at the end of the list.
            int i = 0;
            AllClasses.DeviceClass Device = new AllClasses.DeviceClass();
            while (Variables.reader.Read())
            {
                Device.Info.DID_Hex = Variables.reader.GetString("DeviceID");
                // DID keeps the decimal form for numeric use, such as the Data lookup below, and
                // DID_Hex keeps the text as stored.
                Device.Info.DID = AllClasses.HexID2Dec(Variables.reader.GetString("DeviceID"));
                Device.Info.CustomizedDeviceName = Variables.reader.GetString("Name");
                // SID_Hex takes the caller's string, which is the value the row's SID matched.
                Device.Info.SID_Hex = SID;
                AllClasses.DemoSensorList.Sensor.Add(Device);
                Device = new AllClasses.DeviceClass();
                i++;
            }
            if (Variables.reader != null)
            {
                Variables.reader.Close();
            }

            // j holds the number of devices in the list; k starts at the first of the i devices
            // just added, so these indexes line up with them.
            for (int j = AllClasses.DemoSensorList.Sensor.Count, k = j - i; k < j; k++)
            {
                Query = "select Distinct DataFormat from Data where ";
                // The decimal DID is written straight into the SQL text. Data has no schema
                // prefix, so MySQL resolves it in the connection's default database.
                Query = Query + "DeviceID = " + AllClasses.DemoSensorList.Sensor[k].Info.DID.ToString();
                Query += " order by DataFormat";
                Variables.cmd = new MySqlCommand(Query, Variables.conn);
                Variables.reader = Variables.cmd.ExecuteReader();
                i = 0;
                // Only as many distinct formats as Sync_DataFormat has slots (ten, as the Info
                // table's M1-M10) are kept; further rows are ignored, and unused slots stay 0.
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat.AddRange(new uint[NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor]);
                // Read() runs before the bound check, so once every slot is full, one more row is
                // read and then dropped.
                while (Variables.reader.Read() && i < AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat.Count)
                {
                    AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[i] =
                        (uint)Convert.ToInt32(Variables.reader.GetString("DataFormat"));
                    i++;
                }
                if (Variables.reader != null)
                {
                    Variables.reader.Close();
                }
            }

            // Closes the last reader and then the connection that CreateMySqlConnection opened at
            // the start.
            if (Variables.reader != null)
            {
                Variables.reader.Close();
            }
            if (Variables.conn != null)
            {
                Variables.conn.Close();
            }
        }

        /// <summary>
        /// Builds the device list in the same way as QueryTheSensorQuantityFromData. The difference
        /// is that each new device's Sync_DataFormat comes from columns M1 to M10 of its own Info
        /// row, not from the distinct values in the Data table.
        /// </summary>
        public static void QueryTheSensorQuantityFromInfoTable(string SID)
        {
            string Query;
            Query = "select TTL as Name, DID as DeviceID, TYP as DeviceType, SID as SiteID ";
            Query += "from `" + EscapeIdentifier(frmLogin.Variables.Account.USERNAME) + "`.Info where STT=1 and  ";
            Query += "STRCMP(SID,@SID)=0 ";
            Query += "order by DeviceID";
            if (!CreateMySqlConnection()) { return; }
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@SID", SID);
            Variables.reader = Variables.cmd.ExecuteReader();
            int i = 0;
            AllClasses.DeviceClass Device = new AllClasses.DeviceClass();
            while (Variables.reader.Read())
            {
                Device.Info.DID_Hex = Variables.reader.GetString("DeviceID");
                Device.Info.DID = AllClasses.HexID2Dec(Variables.reader.GetString("DeviceID"));
                Device.Info.CustomizedDeviceName = Variables.reader.GetString("Name");
                Device.Info.SID_Hex = SID;
                AllClasses.DemoSensorList.Sensor.Add(Device);
                Device = new AllClasses.DeviceClass();
                i++;
            }
            if (Variables.reader != null)
            {
                Variables.reader.Close();
            }

            for (int j = AllClasses.DemoSensorList.Sensor.Count, k = j - i; k < j; k++)
            {
                Query = "select M1,M2,M3,M4,M5,M6,M7,M8,M9,M10 from `" + EscapeIdentifier(frmLogin.Variables.Account.USERNAME) + "`.Info where ";
                Query = Query + "STRCMP(DID,@DID)=0 ";
                Variables.cmd = new MySqlCommand(Query, Variables.conn);
                // The lookup uses the hex DID string, so it finds the same Info row the first
                // query returned.
                Variables.cmd.Parameters.AddWithValue("@DID", AllClasses.DemoSensorList.Sensor[k].Info.DID_Hex);
                Variables.reader = Variables.cmd.ExecuteReader();
                // Only the first matching row is read.
                Variables.reader.Read();
                // Slot n holds column M(n+1), zeros included.
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat.AddRange(new uint[NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor]);
                // Convert.ToUInt32 throws if the text is negative or not a number. A zero column
                // stays 0, and the upload below treats 0 as an unused slot.
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[0] =
                    Convert.ToUInt32(Variables.reader.GetString("M1"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[1] =
                    Convert.ToUInt32(Variables.reader.GetString("M2"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[2] =
                    Convert.ToUInt32(Variables.reader.GetString("M3"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[3] =
                    Convert.ToUInt32(Variables.reader.GetString("M4"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[4] =
                    Convert.ToUInt32(Variables.reader.GetString("M5"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[5] =
                    Convert.ToUInt32(Variables.reader.GetString("M6"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[6] =
                    Convert.ToUInt32(Variables.reader.GetString("M7"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[7] =
                    Convert.ToUInt32(Variables.reader.GetString("M8"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[8] =
                    Convert.ToUInt32(Variables.reader.GetString("M9"));
                AllClasses.DemoSensorList.Sensor[k].Info.Sync_DataFormat[9] =
                    Convert.ToUInt32(Variables.reader.GetString("M10"));
                if (Variables.reader != null)
                {
                    Variables.reader.Close();
                }
            }

            // Closes the last reader and then the connection opened at the start.
            if (Variables.reader != null)
            {
                Variables.reader.Close();
            }
            if (Variables.conn != null)
            {
                Variables.conn.Close();
            }
        }

        /// <summary>
        /// Opens a new connection, runs the given SQL text exactly as passed with ExecuteNonQuery,
        /// and closes the connection. The result is true only when ExecuteNonQuery returns -1. A
        /// failed connection returns false.
        /// </summary>
        public static bool InsertCommandServer(string Query)
        {
            bool RetVal = false;
            if (!CreateMySqlConnection()) { return RetVal; }
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            if (Variables.cmd.ExecuteNonQuery() == -1)
                RetVal = true;
            Variables.conn.Close();
            return RetVal;
        }


        /// <summary>
        /// Reads the device's local sample file and keeps the lines whose timestamp lies between
        /// StartDateTime and EndDateTime, both included. It sends them as one multi-row insert into
        /// Data, with one row per nonzero Sync_DataFormat slot on each kept line. It returns false
        /// if the file is missing, no line falls in the range, the connection fails or
        /// ExecuteNonQuery returns -1.
        /// </summary>
        public static bool UploadDataFromLocalToServerInAgivenTimeRange(uint DID, DateTime StartDateTime,
            DateTime EndDateTime)
        {
            string Query = "";
            int i;
            int DevIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            bool isDataForRange = false;
            List<string> Values = new List<string>();
            // Only a device index below MaxSensorNum is processed. For any other index the method
            // goes straight to returning true.
            if (DevIndx < NSDemoDisplay.frmDemoDisplay.Constants.MaxSensorNum)
            {
                // Every row is added to this one statement and ends with a comma; the last comma
                // is removed before the statement runs.
                Query += "insert into Data (SiteID,DeviceID,SeqNo,Time,DataFormat,Value) values";
                string FileName = AllClasses.DemoSensorList.Sensor[DevIndx].Info.FileName;
                if (!File.Exists(FileName))
                {
                    return false;
                }

                StreamReader file = new StreamReader(FileName);

                //Ignore the first six lines
                for (i = 0; i < 6; i++)
                {
                    file.ReadLine();
                }

                // A data line holds the SeqNo, the timestamp and then one value per nonzero slot,
                // each field followed by a comma. StartPos stays 0 because each field is cut from
                // the front of TestLine, and TestLine is then shortened to start after that comma.
                // For example, "12,<time>,345,678," with two nonzero slots gives SeqNo 12 and the
                // values "345" and "678".
                int StartPos = 0, CommaPos;
                string Line = file.ReadLine();
                while (Line != null)
                {
                    string TestLine = Line;
                    CommaPos = TestLine.IndexOf(",");
                    // A malformed line throws here and ends the method. Nothing has been sent at
                    // that point, because the insert runs only after the whole file has been read.
                    int SeqN = Convert.ToInt32(TestLine.Substring(StartPos, CommaPos - StartPos));
                    TestLine = TestLine.Substring(CommaPos + 1, TestLine.Length - CommaPos - 1);
                    StartPos = 0;
                    CommaPos = TestLine.IndexOf(",");
                    // Convert.ToDateTime parses the text using the current culture's date format.
                    DateTime TimeOfCommSession = Convert.ToDateTime(TestLine.Substring(StartPos, CommaPos - StartPos));
                    TestLine = TestLine.Substring(CommaPos + 1, TestLine.Length - CommaPos - 1);
                    StartPos = 0;
                    if ((StartDateTime <= TimeOfCommSession) && (TimeOfCommSession <= EndDateTime))
                    {
                        isDataForRange = true;
                        string MySQLString = " (";
                        // Every row shares the single @SiteID parameter. DID, SeqNo and the time
                        // are written into the SQL text directly.
                        MySQLString += "@SiteID,";
                        MySQLString += AllClasses.DemoSensorList.Sensor[DevIndx].Info.DID.ToString() + ",";
                        MySQLString += SeqN.ToString() + ",";
                        // The time is written with a 24-hour clock in the text form MySQL accepts
                        // for DATETIME.
                        MySQLString += "'" + TimeOfCommSession.ToString("yyyy-MM-dd HH:mm:ss") + "',";

                        for (i = 0; i < AllClasses.DemoSensorList.Sensor[DevIndx].Info.Sync_DataFormat.Count; i++)
                        {
                            uint DataFormat = AllClasses.DemoSensorList.Sensor[DevIndx].Info.Sync_DataFormat[i];
                            // A zero slot does not use up a field from the line, so the n-th
                            // nonzero slot takes the n-th value after the timestamp.
                            if (DataFormat != 0)
                            {
                                Query += MySQLString + DataFormat.ToString() + ",";
                                CommaPos = TestLine.IndexOf(",");
                                // Parameters are numbered by Values.Count, so the names stay
                                // unique across all lines: the first value in the file is @Value0,
                                // the next is @Value1, and so on. Each value is bound as the text
                                // cut from the line.
                                Query += "@Value" + Values.Count.ToString() + ") ,";
                                Values.Add(TestLine.Substring(StartPos, CommaPos - StartPos));
                                TestLine = TestLine.Substring(CommaPos + 1, TestLine.Length - CommaPos - 1);
                                StartPos = 0;
                            }
                        }
                    }

                    Line = file.ReadLine();
                }

                file.Close();

                if (isDataForRange)
                {
                    // Drops the trailing comma after the last row.
                    Query = Query.Substring(0, Query.Length - 1);
                    if (!CreateMySqlConnection()) { return false; }
                    Variables.cmd = new MySqlCommand(Query, Variables.conn);
                    // SiteID is bound from Info.SID, not from SID_Hex.
                    Variables.cmd.Parameters.AddWithValue("@SiteID", AllClasses.DemoSensorList.Sensor[DevIndx].Info.SID.ToString());
                    for (i = 0; i < Values.Count; i++)
                    {
                        Variables.cmd.Parameters.AddWithValue("@Value" + i.ToString(), Values[i]);
                    }
                    // A result of -1 returns false right away. Any other result closes the
                    // connection and the method goes on to return true.
                    if (Variables.cmd.ExecuteNonQuery() == -1)
                        return false;
                    Variables.conn.Close();

                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the newest Time in the per-device table for the device's first format slot and
        /// returns it marked as UTC, with Valid set to true. The table name strips dashes from the
        /// hex IDs. For example, SID_Hex "AB-CD", DID_Hex "01-02" and slot value 3002 give
        /// `Data_ABCD`.`Data.0102.ABCD.3002`. MyRet comes back as it was constructed if the
        /// connection fails, the table is empty or Time is NULL.
        /// </summary>
        public static ValidatedDateTime FindTheDateTimeOfLatestSampleFromDataBase_in_UTC(AllClasses.DeviceClass Device)
        {
            string Query;
            ValidatedDateTime MyRet = new ValidatedDateTime { };
            // The formatted value is used only for the zero-date test below. %h is the 12-hour
            // hour, so hour 0 prints as 12, which is why the test compares against "0000-00-00
            // 12:00:00".
            Query = ("select " +
                "DATE_FORMAT(Time, '%Y-%m-%d %h:%m:%s') as MAX_TIME from `Data_") +
                EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "`.`Data." +
                EscapeIdentifier(Device.Info.DID_Hex.Replace("-", "")) + "." +
                EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "." +
                Device.Info.Sync_DataFormat[0].ToString() +
                "` order by Time DESC limit 1";
            if (!CreateMySqlConnection()) { return MyRet; }

            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();
            if (Variables.reader.Read())
            {
                int ColumnNum = Variables.reader.GetOrdinal("MAX_TIME");
                if (!Variables.reader.IsDBNull(ColumnNum))
                {
                    // A zero date means there is no real sample, so Valid is set to false and the
                    // method returns.
                    if (Variables.reader.GetString("MAX_TIME").Equals("0000-00-00 12:00:00") == true)
                    {
                        MyRet.Valid = false;
                        Variables.reader.Close();
                        return MyRet;
                    }

                    // The reader has to be closed before the second command runs on the same
                    // connection. That command reads the raw Time value.
                    Variables.reader.Close();
                    Query = ("select " +
                             "Time as MAX_TIME_UTC from `Data_") +
                            EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "`.`Data." +
                            EscapeIdentifier(Device.Info.DID_Hex.Replace("-", "")) + "." +
                            EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "." +
                            Device.Info.Sync_DataFormat[0].ToString() +
                            "` order by Time DESC limit 1";
                    Variables.cmd = new MySqlCommand(Query, Variables.conn);
                    Variables.reader = Variables.cmd.ExecuteReader();
                    Variables.reader.Read();
                    // SpecifyKind only labels the parsed value as UTC. The clock value is not
                    // converted.
                    MyRet.value = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("MAX_TIME_UTC")),
                        DateTimeKind.Utc);
                    MyRet.Valid = true;
                }
            }

            Variables.conn.Close();
            Variables.reader.Close();
            return MyRet;
        }

        /// <summary>
        /// Does the same as the latest-sample lookup, but sorts by Time in ascending order, so it
        /// returns the oldest sample.
        /// </summary>
        public static ValidatedDateTime FindTheDateTimeOfEarliestSampleFromDataBase_in_UTC(AllClasses.DeviceClass Device)
        {
            string Query;
            ValidatedDateTime MyRet = new ValidatedDateTime { };
            Query = ("select " +
                "DATE_FORMAT(Time, '%Y-%m-%d %h:%m:%s') as MIN_TIME from `Data_") +
                EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "`.`Data." +
                EscapeIdentifier(Device.Info.DID_Hex.Replace("-", "")) + "." +
                EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "." +
                Device.Info.Sync_DataFormat[0].ToString() +
                "` order by Time limit 1";
            if (!CreateMySqlConnection()) { return MyRet; }

            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();
            if (Variables.reader.Read())
            {
                int ColumnNum = Variables.reader.GetOrdinal("MIN_TIME");
                if (!Variables.reader.IsDBNull(ColumnNum))
                {
                    if (Variables.reader.GetString("MIN_TIME").Equals("0000-00-00 12:00:00") == true)
                    {
                        MyRet.Valid = false;
                        Variables.reader.Close();
                        return MyRet;
                    }

                    Variables.reader.Close();
                    Query = ("select " +
                             "Time as MIN_TIME_UTC from `Data_") +
                            EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "`.`Data." +
                            EscapeIdentifier(Device.Info.DID_Hex.Replace("-", "")) + "." +
                            EscapeIdentifier(Device.Info.SID_Hex.Replace("-", "")) + "." +
                            Device.Info.Sync_DataFormat[0].ToString() +
                            "` order by Time limit 1";
                    Variables.cmd = new MySqlCommand(Query, Variables.conn);
                    Variables.reader = Variables.cmd.ExecuteReader();
                    Variables.reader.Read();
                    MyRet.value = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("MIN_TIME_UTC")),
                        DateTimeKind.Utc);
                    MyRet.Valid = true;
                }
            }

            Variables.conn.Close();
            Variables.reader.Close();
            return MyRet;
        }

        /// <summary>
        /// Returns the stored values for one format of one device between two times, as signed ints
        /// in time order. It closes Variables.reader and uses Variables.conn without creating them,
        /// so both objects must already exist. If the connection cannot be opened, it returns an
        /// empty list.
        /// </summary>
        public static List<int> ReturnDataForOneDeviceFromDataBase(uint DID, DateTime StartDateTime,
            DateTime EndDateTime, uint DataFormat)
        {
            int Devindx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            string SID = AllClasses.DemoSensorList.Sensor[Devindx].Info.SID_Hex;
            string DID_Hex = AllClasses.DemoSensorList.Sensor[Devindx].Info.DID_Hex;
            int MeasIndx = AllClasses.DemoSensorList.Sensor[Devindx].GetMeasIndexFromDataFormatNum(DataFormat);
            bool TwosComp = false;
            // Values of formats 3002 and 22001 also go through InternalTempTwosComp, using only
            // their low byte.
            if (DataFormat == 3002) { TwosComp = true; }
            if (DataFormat == 22001) { TwosComp = true; }
                string Query;
                Query = "SELECT Time as MY_UTC_TIME,";
                Query += "Value from `Data_";
                Query = Query + EscapeIdentifier(SID.Replace("-", "")) + "`.`Data." + EscapeIdentifier(DID_Hex.Replace("-", "")) + "." + EscapeIdentifier(SID.Replace("-", "")) +
                        "." + DataFormat.ToString() + "`";
                // The bounds are written into the SQL text in "yyyy-MM-dd HH:mm:ss" form, and
                // BETWEEN includes both ends.
                Query = Query + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" +
                                EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'"; 
                Query += " order by MY_UTC_TIME";

                Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.reader.Close();
            // The connection is opened only if it is closed; a connection that is already open is
            // used as it is.
            if (Variables.conn.State == ConnectionState.Closed)
            {
                try
                {
                    Variables.conn.Open();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Connection cannot be made to the server. Please ensure that Internet Access exists.");
                    return new List<int>();
                }
            }
            Variables.reader = Variables.cmd.ExecuteReader();
                int testValue;
                List<int> resultSet = new List<int>();
                while (Variables.reader.Read())
                {
                    // Each value is read as text and parsed; text that is not a number throws.
                    testValue = Convert.ToInt32(Variables.reader.GetString("Value"));
                    // Values above 32768 are read as 16-bit two's complement: 65535 becomes -1 and
                    // 40000 becomes -25536. 32768 itself is not changed.
                    if (testValue > 32768) { testValue = testValue - 65536; }

                    // The byte cast keeps the low eight bits. For example, -1 becomes 255 and 300
                    // becomes 44 before InternalTempTwosComp is applied.
                    if (TwosComp) { testValue = AllClasses.InternalTempTwosComp((byte) testValue); }
                    resultSet.Add(testValue);

                }

                Variables.conn.Close();
                Variables.reader.Close();
                return resultSet;
        }

        /// <summary>
        /// Works like the single-format overload, but returns DataFormat's values only at times
        /// that also appear in DataFormat2's table, by inner-joining the two tables on Time. GROUP
        /// BY reduces each time to one row. The Console lines print the device index, the range,
        /// the SQL text, whether any rows came back, and each value.
        /// </summary>
        public static List<int> ReturnDataForOneDeviceFromDataBase(uint DID, DateTime StartDateTime,
            DateTime EndDateTime, uint DataFormat, uint DataFormat2)
        {
            int Devindx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            Console.WriteLine(
            AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID));
            string SID = AllClasses.DemoSensorList.Sensor[Devindx].Info.SID_Hex;
            string DID_Hex = AllClasses.DemoSensorList.Sensor[Devindx].Info.DID_Hex;
            bool TwosComp = false;
            // Only the first format decides whether the two's-complement pass runs, because only
            // the master table's values are returned.
            if (DataFormat == 3002) { TwosComp = true; }
            if (DataFormat == 22001) { TwosComp = true; }
            Console.WriteLine(StartDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Console.WriteLine(EndDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            string Query;
            Query = "SELECT master.Time as MY_UTC_TIME,";
            Query += "master.Value as Value from `Data_";
            Query = Query + EscapeIdentifier(SID.Replace("-", "")) + "`.`Data." + EscapeIdentifier(DID_Hex.Replace("-", "")) + "." + EscapeIdentifier(SID.Replace("-", "")) +
                    "." + DataFormat.ToString() + "`"+ " as master";
            Query += " inner join `Data_";
            Query = Query + EscapeIdentifier(SID.Replace("-", "")) + "`.`Data." + EscapeIdentifier(DID_Hex.Replace("-", "")) + "." + EscapeIdentifier(SID.Replace("-", "")) +
                    "." + DataFormat2.ToString() + "`" + " as slave";
            Query += " on master.Time=slave.Time";
            // The time range filters the master table's Time. The join keeps only slave rows that
            // have the same times.
            Query = Query + " where master.Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" +
                    EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            Query += " group by MY_UTC_TIME order by MY_UTC_TIME";
            Console.WriteLine(Query);
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.reader.Close();
            if (Variables.conn.State == ConnectionState.Closed)
            {
                try
                {
                    Variables.conn.Open();
                }
                catch (Exception e)
                {
                    MessageBox.Show("Connection cannot be made to the server. Please ensure that Internet Access exists.");
                    return new List<int>();
                }
            }
            Variables.reader = Variables.cmd.ExecuteReader();
            int testValue;
            List<int> resultSet = new List<int>();
            Console.WriteLine(Variables.reader.HasRows);
            while (Variables.reader.Read())
            {
                testValue = Convert.ToInt32(Variables.reader.GetString("Value"));
                if (testValue > 32768) { testValue = testValue - 65536; }

                if (TwosComp) { testValue = AllClasses.InternalTempTwosComp((byte)testValue); }
                Console.WriteLine(testValue);
                resultSet.Add(testValue);

            }

            Variables.conn.Close();
            Variables.reader.Close();
            return resultSet;
        }

        /// <summary>
        /// Loads the device's format slots, stream coefficients and stream offsets from its Info
        /// row. It also needs Data.Stream to have at least as many entries as Sync_DataFormat has
        /// slots. If no row matches, the slots and streams are left unchanged.
        /// </summary>
        public static void FillInfoForOneDeviceFromDataBase(uint DID)
        {
            int Devindx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            string SID = AllClasses.DemoSensorList.Sensor[Devindx].Info.SID.ToString();
            string DID_Hex = AllClasses.DemoSensorList.Sensor[Devindx].Info.DID_Hex;
            string Query;
            Query = "select M1,M2,M3,M4,M5,M6,M7,M8,M9,M10,";
            Query += "DOF1,COF1,DOF2,COF2,DOF3,COF3,DOF4,COF4,";
            Query += "DOF5,COF5,DOF6,COF6,DOF7,COF7,DOF8,COF8,DOF9,COF9,DOF10,COF10 ";
            Query += "from `" + EscapeIdentifier(frmLogin.Variables.Account.USERNAME) +"`.Info where STRCMP(DID,@DID)=0";
            if (!CreateMySqlConnection()) { return; }
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@DID", DID_Hex);
            Variables.reader = Variables.cmd.ExecuteReader();
            // Loops over the slot count, reading slot i from M(i+1), Stream[i].Coef from COF(i+1)
            // and Stream[i].Offset from DOF(i+1). For example, i = 0 reads M1, COF1 and DOF1, and
            // i = 9 reads M10, COF10 and DOF10.
            if (Variables.reader.Read())
            {
                for (int i = 0; i < AllClasses.DemoSensorList.Sensor[Devindx].Info.Sync_DataFormat.Count; i++)
                {
                    AllClasses.DemoSensorList.Sensor[Devindx].Info.Sync_DataFormat[i] =
                        Convert.ToUInt32(Variables.reader.GetString("M" + (i + 1).ToString()));
                    AllClasses.DemoSensorList.Sensor[Devindx].Data.Stream[i].Coef =
                        Convert.ToDouble(Variables.reader.GetString("COF" + (i + 1).ToString()));
                    AllClasses.DemoSensorList.Sensor[Devindx].Data.Stream[i].Offset =
                        Convert.ToDouble(Variables.reader.GetString("DOF" + (i + 1).ToString()));
                }
            }
            Variables.reader.Close();
            Variables.conn.Close();

            // Runs the same query again on a new connection and repeats the same assignments.
            Query = "select M1,M2,M3,M4,M5,M6,M7,M8,M9,M10,";
            Query += "DOF1,COF1,DOF2,COF2,DOF3,COF3,DOF4,COF4,";
            Query += "DOF5,COF5,DOF6,COF6,DOF7,COF7,DOF8,COF8,DOF9,COF9,DOF10,COF10 ";
            Query += "from `" + EscapeIdentifier(frmLogin.Variables.Account.USERNAME) + "`.Info where STRCMP(DID,@DID)=0";
            if (!CreateMySqlConnection()) { return; }
            Variables.cmd = new MySqlCommand(Query, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@DID", DID_Hex);
            Variables.reader = Variables.cmd.ExecuteReader();
            if (Variables.reader.Read())
            {
                for (int i = 0; i < AllClasses.DemoSensorList.Sensor[Devindx].Info.Sync_DataFormat.Count; i++)
                {
                    AllClasses.DemoSensorList.Sensor[Devindx].Info.Sync_DataFormat[i] =
                        Convert.ToUInt32(Variables.reader.GetString("M" + (i + 1).ToString()));
                    AllClasses.DemoSensorList.Sensor[Devindx].Data.Stream[i].Coef =
                        Convert.ToDouble(Variables.reader.GetString("COF" + (i + 1).ToString()));
                    AllClasses.DemoSensorList.Sensor[Devindx].Data.Stream[i].Offset =
                        Convert.ToDouble(Variables.reader.GetString("DOF" + (i + 1).ToString()));
                }
            }
            Variables.reader.Close();
            Variables.conn.Close();
        }
    }
}
