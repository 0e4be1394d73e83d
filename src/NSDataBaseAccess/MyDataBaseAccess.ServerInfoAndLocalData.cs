/*
 * Loads sensor metadata from the account's MySQL schema, keeps the shared DemoSensorList in step
 * with it, moves a table to and from XML, and builds one quantity's time series from the local SQL
 * CE database. The site loaders read Info rows through the shared conn, cmd and reader in
 * MyDataBaseAccess.Variables, closing any open reader first. They then add each device to
 * DemoSensorList, or replace its entry, and append a QuantityDataStream for each non-zero M slot.
 * FillDataForOneDeviceFromLocaSqlDataBase needs that device and stream to already be in the list.
 * It reads and downsamples the local rows, applies sign handling and temperature compensation,
 * computes statistics, and stores the result back on the device.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Data;
using System.Data.SqlClient;

using MySql.Data;
using MySql.Data.MySqlClient;
using System.Xml;
using System.Globalization;
using System.Net.Http;
using System.IO.Compression;
using System.Data.SqlServerCe;

using Ionic.Zip;





using DocumentFormat.OpenXml.Presentation;

using Text = System.Text;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        public static NSAllClasses.AllClasses.InfoListClass GetTheVibrationSensorInfoFromServerForAGivenSite(string SID_in_Hex)
        {
            // The returned list holds only the InfoClass objects, while the full DeviceClass
            // entries, with their streams, go into DemoSensorList.
            NSAllClasses.AllClasses.InfoListClass SensorInfoList = new NSAllClasses.AllClasses.InfoListClass();
            // This initial instance is replaced on every row, so it is only a placeholder when no
            // rows come back.
            NSAllClasses.AllClasses.DeviceClass singleSensor = new NSAllClasses.AllClasses.DeviceClass();
            // The site name is fetched once, before the shared reader is opened below, and is then
            // copied onto every sensor row.
            string Site_Current_Name = GetTheCurrentSiteNameFromServer(SID_in_Hex);
            string m_sqlStmt = "";

            // Matches only active rows (STT=1) of the given site whose TYP starts with Vibration
            // or contains Event or Acc. The schema name is backtick-quoted and the SID is escaped
            // with MySqlHelper.EscapeString.
            m_sqlStmt = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Info where STRCMP(SID,'" + MySqlHelper.EscapeString(SID_in_Hex) + "')=0  and ((TYP like 'Vibration%')or(TYP like '%Event%')or(TYP like '%Acc%')) and STT=1;";

            // If no connection can be made, an empty list is returned and DemoSensorList is left
            // untouched.
            if (!CreateMySqlConnection()) return SensorInfoList;
            // The reader is shared. A MySQL connection allows only one open reader, so the
            // previous one must be closed before the new command runs.
            if (MyDataBaseAccess.Variables.reader != null) MyDataBaseAccess.Variables.reader.Close();
            MyDataBaseAccess.Variables.cmd = new MySqlCommand(m_sqlStmt, MyDataBaseAccess.Variables.conn);
            MyDataBaseAccess.Variables.reader = MyDataBaseAccess.Variables.cmd.ExecuteReader();
            while (MyDataBaseAccess.Variables.reader.Read())
            {
                NSAllClasses.AllClasses.InfoClass singleSensorInfo = new NSAllClasses.AllClasses.InfoClass();
                // DID keeps the decimal form for lookups by decimal ID, and DID_Hex keeps the text
                // exactly as stored in the row.
                singleSensorInfo.DID = NSDemoDisplay.frmDemoDisplay.HexID2Dec(MyDataBaseAccess.Variables.reader.GetString("DID"));
                singleSensorInfo.DID_Hex = MyDataBaseAccess.Variables.reader.GetString("DID");
                bool BRAND_NEW = false;
                int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(singleSensorInfo.DID_Hex);
                // GetSensorIndxFromHexID returns Sensor.Count when no device has this hex ID. That
                // value marks a brand-new device, which is then added at the end so that it lands
                // at exactly that index.
                if (SensorIndx == NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                {
                    BRAND_NEW = true;
                    singleSensor = new NSAllClasses.AllClasses.DeviceClass();
                }
                else
                {
                    // For a known device, the existing DeviceClass is reused, so the streams added
                    // below are appended to its Data.Stream.
                    singleSensor = NSAllClasses.AllClasses.DemoSensorList.GetDeviceFromHexID(singleSensorInfo.DID_Hex);
                }

                singleSensorInfo.CustomizedDeviceName = MyDataBaseAccess.Variables.reader.GetString("TTL");
                singleSensorInfo.Description = MyDataBaseAccess.Variables.reader.GetString("DES");
                singleSensorInfo.DeviceStatus = MyDataBaseAccess.Variables.reader.GetString("STT").Equals("1");

                // The query already restricts SID to the argument, so the argument is stored
                // rather than read back from the row.
                singleSensorInfo.SID_Hex = SID_in_Hex;
                // FirmVer is read as a string and converted, so a non-numeric value throws a
                // FormatException and ends the loop.
                singleSensorInfo.FirmwareVersion = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("FirmVer"));
                singleSensorInfo.ColorCode = 0;
                singleSensorInfo.AlertAcked = true;

                singleSensorInfo.CustomizedSiteName = Site_Current_Name;

                // Slots M1..Mn, with COFi and DOFi as their paired coefficient and offset columns.
                // A zero format is an empty slot and is skipped. For example, M1=5, M2=0 and M3=9
                // give Sync_DataFormat [5, 9] and two streams, so stream positions follow the
                // non-empty slots rather than the slot numbers.
                for (int i = 0; i < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor; i++)
                {

                    UInt32 DataFormat = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("M" + (i + 1).ToString()));
                    if (DataFormat != 0)
                    {
                        NSAllClasses.AllClasses.QuantityDataStream singleSensorInfoQuantity = new NSAllClasses.AllClasses.QuantityDataStream();

                        singleSensorInfo.Sync_DataFormat.Add(DataFormat);
                        singleSensorInfoQuantity.DataFormat = DataFormat;
                        singleSensorInfoQuantity.Coef = Convert.ToDouble(MyDataBaseAccess.Variables.reader.GetString("COF" + (i + 1).ToString()));
                        singleSensorInfoQuantity.Offset = Convert.ToDouble(MyDataBaseAccess.Variables.reader.GetString("DOF" + (i + 1).ToString()));

                        singleSensor.Data.Stream.Add(singleSensorInfoQuantity);
                    }
                }


                // The type is derived after Sync_DataFormat is complete, because it is computed
                // from the filled InfoClass.
                singleSensorInfo.DeviceType = NSAllClasses.AllClasses.GenerateTheSensorType(singleSensorInfo);

                singleSensor.Info = singleSensorInfo;
                if (BRAND_NEW)
                {
                    // Appending here keeps the earlier rule that a missing device's index equals
                    // the old Count.
                    NSAllClasses.AllClasses.DemoSensorList.Sensor.Add(singleSensor);//Add a new site, device, quantity....
                }
                else
                {
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx] = singleSensor;//Update the info
                }


                SensorInfoList.Add(singleSensorInfo);



            }




            return SensorInfoList;
        }


        /// <summary>
        /// Unlike the vibration loader, this returns every row of the site plus rows from other
        /// sites that share a non-empty PFil with any row of this site. It then applies alert
        /// colours to the matching devices in DemoSensorList.
        /// </summary>
        public static NSAllClasses.AllClasses.InfoListClass GetTheSensorInfoFromServerForAGivenSite(string SID_in_Hex)
        {
            NSAllClasses.AllClasses.InfoListClass SensorInfoList = new NSAllClasses.AllClasses.InfoListClass();
            NSAllClasses.AllClasses.DeviceClass singleSensor = new NSAllClasses.AllClasses.DeviceClass();
            string Site_Current_Name = GetTheCurrentSiteNameFromServer(SID_in_Hex);
            string m_sqlStmt = "";

            // The subquery collects the site's non-empty PFil values, and the outer query adds any
            // row carrying one of them. If the site has no PFil, only its own rows match.
            m_sqlStmt = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Info where STRCMP(SID,'" + MySqlHelper.EscapeString(SID_in_Hex) + "')=0  or (PFil in (select PFil from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Info where (PFil is not NULL and Pfil <>'') and STRCMP(SID,'" + MySqlHelper.EscapeString(SID_in_Hex) + "')=0));";
            if (!CreateMySqlConnection()) return SensorInfoList;
            if (MyDataBaseAccess.Variables.reader != null) MyDataBaseAccess.Variables.reader.Close();
            MyDataBaseAccess.Variables.cmd = new MySqlCommand(m_sqlStmt, MyDataBaseAccess.Variables.conn);
            MyDataBaseAccess.Variables.reader = MyDataBaseAccess.Variables.cmd.ExecuteReader();
            while (MyDataBaseAccess.Variables.reader.Read())
            {
                NSAllClasses.AllClasses.InfoClass singleSensorInfo = new NSAllClasses.AllClasses.InfoClass();
                singleSensorInfo.DID = NSDemoDisplay.frmDemoDisplay.HexID2Dec(MyDataBaseAccess.Variables.reader.GetString("DID"));
                singleSensorInfo.DID_Hex = MyDataBaseAccess.Variables.reader.GetString("DID");
                bool BRAND_NEW = false;
                int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(singleSensorInfo.DID_Hex);
                if (SensorIndx == NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                {
                    BRAND_NEW = true;
                    singleSensor = new NSAllClasses.AllClasses.DeviceClass();
                }
                else
                {
                    singleSensor = NSAllClasses.AllClasses.DemoSensorList.GetDeviceFromHexID(singleSensorInfo.DID_Hex);
                }

                singleSensorInfo.CustomizedDeviceName = MyDataBaseAccess.Variables.reader.GetString("TTL");
                singleSensorInfo.Description = MyDataBaseAccess.Variables.reader.GetString("DES");
                singleSensorInfo.DeviceStatus = MyDataBaseAccess.Variables.reader.GetString("STT").Equals("1");

                // SID is read from the row here because rows pulled in through PFil can belong to
                // a different site.
                singleSensorInfo.SID_Hex = MyDataBaseAccess.Variables.reader.GetString("SID");
                singleSensorInfo.FirmwareVersion = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("FirmVer"));
                singleSensorInfo.ColorCode = 0;
                // Every sensor starts as acknowledged with ColorCode 0, and the alert pass below
                // overrides this only for devices that have active alerts.
                singleSensorInfo.AlertAcked = true;

                singleSensorInfo.CustomizedSiteName = Site_Current_Name;

                for (int i = 0; i < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor; i++)
                {

                    UInt32 DataFormat = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("M" + (i + 1).ToString()));
                    if (DataFormat != 0)
                    {
                        NSAllClasses.AllClasses.QuantityDataStream singleSensorInfoQuantity = new NSAllClasses.AllClasses.QuantityDataStream();

                        singleSensorInfo.Sync_DataFormat.Add(DataFormat);
                        singleSensorInfoQuantity.DataFormat = DataFormat;
                        singleSensorInfoQuantity.Coef = Convert.ToDouble(MyDataBaseAccess.Variables.reader.GetString("COF" + (i + 1).ToString()));
                        singleSensorInfoQuantity.Offset = Convert.ToDouble(MyDataBaseAccess.Variables.reader.GetString("DOF" + (i + 1).ToString()));

                        singleSensor.Data.Stream.Add(singleSensorInfoQuantity);
                    }
                }


                singleSensorInfo.DeviceType = NSAllClasses.AllClasses.GenerateTheSensorType(singleSensorInfo);

                singleSensor.Info = singleSensorInfo;
                if (BRAND_NEW)
                {
                    NSAllClasses.AllClasses.DemoSensorList.Sensor.Add(singleSensor);//Add a new site, device, quantity....
                }
                else
                {
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx] = singleSensor;//Update the info
                }


                SensorInfoList.Add(singleSensorInfo);



            }

            // SiteID is stored as a decimal number, so the hex SID with its dashes removed is
            // parsed as a UInt16. For example, "01-2A" becomes "012A", which is 298. More than
            // four significant hex digits throws an OverflowException.
            m_sqlStmt = " SELECT distinct DeviceID , Status , Activated FROM " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Alert where SiteID = " + (UInt16.Parse(SID_in_Hex.Replace("-", ""), System.Globalization.NumberStyles.HexNumber)).ToString() + ";";




            // The connection opened for the Info query is reused, and only the reader is closed
            // and replaced.
            if (MyDataBaseAccess.Variables.reader != null) MyDataBaseAccess.Variables.reader.Close();
            MyDataBaseAccess.Variables.cmd = new MySqlCommand(m_sqlStmt, MyDataBaseAccess.Variables.conn);
            MyDataBaseAccess.Variables.reader = MyDataBaseAccess.Variables.cmd.ExecuteReader();
            while (MyDataBaseAccess.Variables.reader.Read())
            {

                // The lookup goes through the decimal DeviceID. The change is made on the list
                // entry itself, and InfoClass objects in the returned list are the same objects
                // that were attached to these entries.
                singleSensor = NSAllClasses.AllClasses.DemoSensorList.Sensor[NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("DeviceID")))];
                // Only activated alerts change the state. Rows are DISTINCT on (DeviceID, Status,
                // Activated), so a device can appear several times, and the last matching row read
                // sets its final colour.
                if ((singleSensor != null) && (Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("Activated")) == 1))
                {
                    UInt32 AlertStatus = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("Status"));
                    // Statuses 1 and 4 give ColorCode 2, statuses 2 and 3 give ColorCode 1, and
                    // both are unacknowledged. Status 0 resets to acknowledged with code 0. Any
                    // other status leaves the defaults set during the Info pass.
                    if ((AlertStatus == 1) || (AlertStatus == 4))
                    {
                        singleSensor.Info.AlertAcked = false;
                        singleSensor.Info.ColorCode = 2;
                    }
                    if ((AlertStatus == 2) || (AlertStatus == 3))
                    {
                        singleSensor.Info.AlertAcked = false;
                        singleSensor.Info.ColorCode = 1;
                    }
                    if (AlertStatus == 0)
                    {
                        singleSensor.Info.AlertAcked = true;
                        singleSensor.Info.ColorCode = 0;
                    }
                }
            }



            return SensorInfoList;
        }

        /// <summary>
        /// Returns a new, empty InfoClass when the connection fails or no row matches the DID.
        /// Unlike the site loaders, it does not touch DemoSensorList.
        /// </summary>
        public static NSAllClasses.AllClasses.InfoClass GetTheSensorInfoFromServerForAGivenDeviceID(string DeviceID)
        {
            NSAllClasses.AllClasses.InfoClass singleSensorInfo = new NSAllClasses.AllClasses.InfoClass();

            // Matches on the hex DID with STRCMP, so the text must equal the stored DID exactly.
            string m_sqlStmt = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Info where STRCMP(DID,'" + MySqlHelper.EscapeString(DeviceID) + "')=0 ";
            SelectQueryFromServer(m_sqlStmt);
            if (!CreateMySqlConnection()) return singleSensorInfo;
            if (MyDataBaseAccess.Variables.reader != null) MyDataBaseAccess.Variables.reader.Close();
            MyDataBaseAccess.Variables.cmd = new MySqlCommand(m_sqlStmt, MyDataBaseAccess.Variables.conn);
            MyDataBaseAccess.Variables.reader = MyDataBaseAccess.Variables.cmd.ExecuteReader();
            if (MyDataBaseAccess.Variables.reader.Read())
            {
                // DID (decimal), ColorCode and AlertAcked are not set here, so they keep the
                // InfoClass defaults.
                singleSensorInfo.DID_Hex = MyDataBaseAccess.Variables.reader.GetString("DID");

                singleSensorInfo.CustomizedDeviceName = MyDataBaseAccess.Variables.reader.GetString("TTL");
                singleSensorInfo.Description = MyDataBaseAccess.Variables.reader.GetString("DES");
                singleSensorInfo.DeviceStatus = MyDataBaseAccess.Variables.reader.GetString("STT").Equals("1");

                singleSensorInfo.SID_Hex = MyDataBaseAccess.Variables.reader.GetString("SID");
                singleSensorInfo.FirmwareVersion = Convert.ToUInt32(MyDataBaseAccess.Variables.reader.GetString("FirmVer"));


                // Every slot is added here, zeros included, so Sync_DataFormat positions match the
                // M column numbers. In the site loaders the zero slots are dropped.
                for (int i = 0; i < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor; i++)
                {

                    singleSensorInfo.Sync_DataFormat.Add(MyDataBaseAccess.Variables.reader.GetUInt32("M" + (i + 1).ToString()));

                }


                singleSensorInfo.DeviceType = NSAllClasses.AllClasses.GenerateTheSensorType(singleSensorInfo);
                // The shared reader and connection are both closed before the site-name lookup,
                // which is the last step.
                if (MyDataBaseAccess.Variables.reader != null) MyDataBaseAccess.Variables.reader.Close();
                if (MyDataBaseAccess.Variables.conn != null) MyDataBaseAccess.Variables.conn.Close();

                singleSensorInfo.CustomizedSiteName = GetTheCurrentSiteNameFromServer(singleSensorInfo.SID_Hex);
            }

            return singleSensorInfo;

        }

        public static NSAllClasses.AllClasses.InfoClass GetTheSensorInfoFromServer(string DID_in_Hex)
        {
            NSAllClasses.AllClasses.InfoClass singleSensorInfo = new NSAllClasses.AllClasses.InfoClass();

            // The DID is escaped, and the Info table is qualified with the backtick-quoted account
            // schema.
            string m_sqlStmt = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".Info where STRCMP(DID,'" + MySqlHelper.EscapeString(DID_in_Hex) + "')=0 ";
            SelectQueryFromServer(m_sqlStmt);

            return singleSensorInfo;

        }

        /// <summary>
        /// Wraps a name in backticks and doubles any backtick inside it, so it can't end the
        /// quoting early. For example, a`b becomes `a``b`, and null becomes an empty quoted name.
        /// </summary>
        internal static string QuoteMySqlIdentifier(string identifier)
        {
            return "`" + (identifier ?? string.Empty).Replace("`", "``") + "`";
        }

        public static void get_mysql_table_in_xml(string table_name)
        {
            if (!CreateMySqlConnection()) return;
            // Both the schema and the table name pass through QuoteMySqlIdentifier, so the table
            // name is taken literally as one identifier.
            string query = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + "." + QuoteMySqlIdentifier(table_name);

            string save_path_and_file_name = @"test.xml";
            try
            {
                MySqlCommand MyCom = new MySqlCommand(query, MyDataBaseAccess.Variables.conn);

                // The DataSet name becomes the XML root element, and "Show" becomes the element
                // name for each row.
                DataSet ds = new DataSet("XBMC");
                MySqlDataAdapter MyDa = new MySqlDataAdapter(MyCom);
                MyDa.Fill(ds, "Show");


                // FileMode.Create overwrites any existing file. The relative path resolves against
                // the process's current directory.
                FileStream filestream = new FileStream(save_path_and_file_name, FileMode.Create, FileAccess.Write);

                ds.WriteXml(filestream);
                filestream.Close();

            }

            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }


        /// <summary>
        /// Reads Product.xml from the current directory and inserts each row of its first table
        /// into table_name, on a connection of its own rather than the shared one. Nothing is
        /// caught here, so a missing file, a failed open or a bad value throws to the caller.
        /// </summary>
        public static void insert_xml_into_mysql_table(string table_name)
        {

            MySqlConnection connection;



            MySqlCommand InsertCmd;

            MySqlDataAdapter DataAdapt = new MySqlDataAdapter();




            DataSet P_DS = new DataSet();

            XmlReader xmlFile;
            int uPRODUCTID;
            string gPRODUCTDESC;
            double uPrice;



            connection = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString());
            xmlFile = XmlReader.Create("Product.xml", new XmlReaderSettings());
            P_DS.ReadXml(xmlFile);

            int i = 0;

            connection.Open();
            for (i = 0; i <= P_DS.Tables[0].Rows.Count - 1; i++)
            {

                // Columns are taken by position: the first as an int, the second as text and the
                // third as a double. A value that can't be converted throws and stops the loop,
                // and rows already inserted stay inserted.
                uPRODUCTID = Convert.ToInt32(P_DS.Tables[0].Rows[i].ItemArray[0]);
                gPRODUCTDESC = P_DS.Tables[0].Rows[i].ItemArray[1].ToString();
                uPrice = Convert.ToDouble(P_DS.Tables[0].Rows[i].ItemArray[2]);

                // The VALUES list has no column names, so the target table's column order must be
                // ID, description, price. The values are bound as parameters, while only the
                // identifiers are quoted into the text.
                InsertCmd = new MySqlCommand("insert into " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + "." + QuoteMySqlIdentifier(table_name) + " values(@ProductID,@ProductDesc,@Price)", connection);
                InsertCmd.Parameters.AddWithValue("@ProductID", uPRODUCTID);
                InsertCmd.Parameters.AddWithValue("@ProductDesc", gPRODUCTDESC);
                InsertCmd.Parameters.AddWithValue("@Price", uPrice);
                DataAdapt.InsertCommand = InsertCmd;
                DataAdapt.InsertCommand.ExecuteNonQuery();
            }
            connection.Close();

            MessageBox.Show("Done .. ");

        }





        /// <summary>
        /// Builds one quantity's stream for a device from the local SQL CE table Data_&lt;DID_Hex
        /// without dashes&gt;_&lt;DataFormat&gt;, limited to the time window. For example, DID_Hex
        /// "00-1A-2B" with format 5 reads Data_001A2B_5. It returns true only if at least one value
        /// was added, and the 3D displacement formats return true early.
        /// </summary>
        public static bool FillDataForOneDeviceFromLocaSqlDataBase(uint DID, DateTime StartDateTime, DateTime EndDateTime, UInt32 DataFormat, int mode = 0)
        {
            bool SucceedFlag = false;
            bool TwosComp = false;
            bool InternalTempSensor = false;
            if (DataFormat == 3002 || DataFormat == 22001)
            {//Temperature data formats
                InternalTempSensor = true;
            }
            if (DataFormat == 3001)
            {
                TwosComp = true;
            }
            // The device must already be in DemoSensorList with a stream for this format, because
            // the indexes found here are used directly on the next lines.
            int DevicesIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            var Name = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.DID_Hex;
            var MeasIndx = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].GetMeasIndexFromDataFormatNum(DataFormat);
            int binSeconds;
            Int32 i = 0;
            NSAllClasses.AllClasses.QuantityDataStream DataStream = new NSAllClasses.AllClasses.QuantityDataStream();
            NSAllClasses.AllClasses.QuantityDataStream TempDataStream = new NSAllClasses.AllClasses.QuantityDataStream();

            if (mode == 0)
            {
                // Runs only for the outer call. The nested temperature call below passes mode 1,
                // so this step is not repeated. It runs before the stream's TempCoef, TempOff and
                // TempCalibDF are copied.
                GetTempCalibrationForADeviceFromLocaSqlDataBase(Name);
            }

            var FirmwareVersion = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.FirmwareVersion;

            // The calibration values come from the stream already stored at MeasIndx, and the new
            // DataStream replaces that stream at the end.
            DataStream.TempCoef = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempCoef;
            DataStream.TempOff = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempOff;
            DataStream.TempCalibDF = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].TempCalibDF;
            DataStream.Offset = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].Offset;
            DataStream.Coef = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.Stream[MeasIndx].Coef;
            // The number of decimal places depends on both the firmware version and the slot's
            // format.
            DataStream.DecimalPointNum = NSAllClasses.AllClasses.QuantityBank.GetTheNumberOfDecimalPointFromDataFormat(FirmwareVersion, NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.Sync_DataFormat[MeasIndx]);


            DataStream.DataFormat = DataFormat;


            // Integer division groups formats by thousands, so 2005 / 1000 = 2 and 18006 / 1000 =
            // 18. Those groups, format 7, or any non-zero TempCoef first load the TempCalibDF
            // stream recursively, so that GetStream can find it later. The mode = 1 argument also
            // sets this call's local mode.
            if ((DataFormat / 1000 == 2) | (DataFormat / 1000 == 18) | (DataFormat == 7) | (DataStream.TempCoef != 0))
            {
                //Need Temperature information to calibrate data
                FillDataForOneDeviceFromLocaSqlDataBase(DID, StartDateTime, EndDateTime, DataStream.TempCalibDF, mode = 1);
            }
            // These formats skip the local query and are computed by Calculate3DDisplacementData.
            // The temperature stream above has already been loaded for them.
            if (DataFormat == 18005 | DataFormat == 18006 | DataFormat == 18007)
            {
                Calculate3DDisplacementData(DID, StartDateTime, EndDateTime, DataFormat);
                return true;
            }

            string m_sqlStmt = "SELECT distinct Time as MY_UTC_TIME,";
            m_sqlStmt = m_sqlStmt + "Value, SeqNo from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString();
            m_sqlStmt = m_sqlStmt + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";

            // For rates 1 to 16, only rows whose Time is the latest within a bucket of floor(epoch
            // seconds / divisor) are kept. With a divisor of 60, rows at 10:00:05, 10:00:40 and
            // 10:01:10 reduce to 10:00:40 and 10:01:10. A rate outside 0 to 16 adds nothing, so
            // the rows come back with no ordering.
            switch (NSDemoDisplay.frmDemoDisplay.Constants.DownSampleRate)
            {
                case 0:
                    m_sqlStmt = m_sqlStmt + " order by MY_UTC_TIME asc";
                    break;
                case 1:
                    // The bucket maxima are taken from the quantity's own table, which is then
                    // restricted to those timestamps.
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/60) order by MY_UTC_TIME asc";
                    break;

                case 2:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/360) order by MY_UTC_TIME asc";
                    break;

                case 3:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/900) order by MY_UTC_TIME asc";
                    break;

                case 4:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/1800) order by MY_UTC_TIME asc";
                    break;

                case 5:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/3600) order by MY_UTC_TIME asc";
                    break;

                case 6:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/14400) order by MY_UTC_TIME asc";
                    break;

                case 7:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/21600) order by MY_UTC_TIME asc";
                    break;
                case 8:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/43200) order by MY_UTC_TIME asc";
                    break;

                case 9:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/86400) order by MY_UTC_TIME asc";
                    break;

                case 10:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/604800) order by MY_UTC_TIME asc";
                    break;

                case 11:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/1209600) order by MY_UTC_TIME asc";
                    break;

                case 12:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/2592000) order by MY_UTC_TIME asc";
                    break;

                case 13:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/7776000) order by MY_UTC_TIME asc";
                    break;

                case 14:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/15552000) order by MY_UTC_TIME asc";
                    break;

                case 15:
                    m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/31536000) order by MY_UTC_TIME asc";
                    break;
                case 16:
                    // The bucket width scales with the window. With a coefficient of 1000, a
                    // one-day span of 86400 s gives round(86.4) = 86-second buckets. A span short
                    // enough to round to 0 turns off downsampling, which also avoids dividing by
                    // zero in SQL.
                    TimeSpan automatedSpannedDate = EndDateTime - StartDateTime;
                    binSeconds = Convert.ToInt32(Math.Round(automatedSpannedDate.TotalSeconds / NSAllClasses.AllClasses.Constants.autoDownSampleCoef));
                    if (binSeconds == 0)
                    {
                        m_sqlStmt = m_sqlStmt + " order by MY_UTC_TIME asc";
                    }
                    else
                    {
                        m_sqlStmt = m_sqlStmt + " and Time in (SELECT Max(Time) as timestamp from Data_" + Name.Replace("-", "") + "_" + DataFormat.ToString() + " where Time between '" + StartDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and '" + EndDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' group by CONVERT(INT, DATEDIFF(SECOND, '19700101', Time))/" + binSeconds.ToString() + ") order by MY_UTC_TIME asc";
                    }
                    break;
            }


            // A fresh local connection is made on each call and closed after the fill, even if the
            // fill failed.
            SqlCeConnection conn = new SqlCeConnection(Variables.Local_DB_Connection_String);
            DataTable dt = new DataTable();

            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                SqlCeDataAdapter sda = new SqlCeDataAdapter(new SqlCeCommand(m_sqlStmt, conn));
                sda.Fill(dt);

            }
            catch (SqlCeException sqlException) // in case the query erred
            {
                //write the exception to the log
                LogSQLCeErrors(sqlException);

                //also display the error to the user
                NSDemoDisplay.frmDemoDisplay mainForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
                // On a query error, dt stays empty, so the loop below adds nothing and the method
                // ends by storing an empty stream and returning false.
                if (mainForm != null)
                {
                    mainForm.tsslStatus.Text = sqlException.Message;
                    if (sqlException.Message.Contains("table does not exist"))
                    {
                        //Technically when there was None data in this quantity in the server, the local database does not contain this original quantity data and thus will not generate any calibrated data. We add a new line of function here to provide support.
                        CreatLocalDBTableIfNotExists(Name, DataFormat.ToString());
                    }
                }


            }



            // The connection is released before the rows are processed, because everything after
            // this works on the in-memory DataTable.
            if (conn.State != ConnectionState.Closed) { conn.Close(); }

            // The temperature stream is fetched only when compensation is configured. Otherwise
            // TempDataStream stays an empty stream.
            if ((DataStream.TempCoef != 0) | (DataStream.TempOff != 0))
            {
                TempDataStream = NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Data.GetStream(DataStream.TempCalibDF);
            }



            for (Int32 iCounter = 0; iCounter < dt.Rows.Count; iCounter++)
            {

                Int32 ivalue;
                byte seqNo;

                seqNo = System.Convert.ToByte(dt.Rows[iCounter]["SeqNo"]);

                // For this format on firmware above 1, rows with odd SeqNo are skipped until an
                // even one is found. For example, SeqNo 3, 5, 6 lands on 6. If the rows run out
                // first, the whole loop stops.
                if ((DataFormat == 3001) & (seqNo % 2 == 1) & (FirmwareVersion > 1))
                {
                    bool EndOfData = false;
                    while (seqNo % 2 == 1)
                    {
                        if (++iCounter >= dt.Rows.Count)
                        {
                            EndOfData = true;
                            break;
                        }
                        seqNo = System.Convert.ToByte(dt.Rows[iCounter]["SeqNo"]);
                    }

                    if (EndOfData)
                    {
                        break;
                    }
                }




                ivalue = Convert.ToInt32(dt.Rows[iCounter]["Value"]);
                if (TwosComp)
                {
                    // The low byte is reinterpreted as a signed byte. For example, 0xFE stored as
                    // 254 becomes -2.
                    ivalue = NSAllClasses.AllClasses.OneByteTwosComp((byte)ivalue); //original passed value is negative, but stored as positive. thus need to cut the number of digits from 16 to 8.
                }

                if (InternalTempSensor)
                {
                    // Only the low byte of the stored value is passed to InternalTempTwosComp.
                    ivalue = NSAllClasses.AllClasses.InternalTempTwosComp((byte)ivalue);///two's complement
                }

                if (ivalue > 80000000)
                {
                    ivalue -= Int32.MaxValue;
                }



                // With compensation, a value is kept only when a temperature sample has the exact
                // same timestamp. The result is value - TempCoef × (temperature value - TempOff),
                // with TempOff forced to 0. For example, value 1000 with TempCoef 0.5 and a
                // temperature value of 200 gives 900. SeqNo is not recorded in this branch.
                if (DataStream.TempCoef != 0)
                {
                    DataStream.TempOff = 0;
                    // i carries over between rows, so the search resumes where the previous row
                    // stopped. This works only because both series are in ascending time order.
                    for (Int32 j = i; j < TempDataStream.Value.Count; j++)
                    {
                        if (TempDataStream.Time[j].Equals(System.Convert.ToDateTime(dt.Rows[iCounter]["MY_UTC_TIME"])))
                        {
                            Int32 TempADC = TempDataStream.Value[j];
                            Int32 ADCValue = (Int32)(ivalue - (DataStream.TempCoef * (TempADC - DataStream.TempOff)));
                            DataStream.Value.Add(ADCValue);
                            DataStream.Time.Add(Convert.ToDateTime(dt.Rows[iCounter]["MY_UTC_TIME"]));
                            SucceedFlag = true;
                            i = j;
                            break;
                        }
                        else if (TempDataStream.Time[j].ToOADate() > (Convert.ToDateTime(dt.Rows[iCounter]["MY_UTC_TIME"]).ToOADate()))
                        {
                            i = j;
                            break;
                        }
                    }
                }
                else
                {
                    DataStream.Value.Add(ivalue);
                    DataStream.SeqNo.Add(Convert.ToByte(dt.Rows[iCounter]["SeqNo"]));
                    DataStream.Time.Add(Convert.ToDateTime(dt.Rows[iCounter]["MY_UTC_TIME"]));
                    SucceedFlag = true;
                }
            }



            double modifiedCoef = DataStream.Coef;
            double modifiedOffset = DataStream.Offset;
            var CalibratedInfoQuantity = NSAllClasses.AllClasses.QuantityBank.GetQuantityPlottingInfo(DataStream.DataFormat, source: 1);

            // Above version 127, the calibration is folded into one offset and coefficient. For
            // example, Coef 0.01, Offset 100, CalibCoef 2 and CalibOffset 4 give modifiedOffset
            // -100 and modifiedCoef 0.02. So (x + 100) × 0.02 equals 2 × 0.01 × (x - 100) + 4.
            if (CalibratedInfoQuantity.Version > 127)
            {
                modifiedOffset = DataStream.Offset - (CalibratedInfoQuantity.CalibOffset / (DataStream.Coef * CalibratedInfoQuantity.CalibCoef));
                modifiedCoef = DataStream.Coef * CalibratedInfoQuantity.CalibCoef;
            }

            // Statistics are computed on the converted values rounded to 4 decimals. DataStream.Value
            // itself keeps the raw, compensated integers.
            DataStream.Statistics = new statistic.statistics(DataStream.Value.Select(integer => Math.Round((integer - modifiedOffset) * modifiedCoef, 4)).ToList().ToArray());


            // AddStream replaces the stream at MeasIndx with this one, and the flag marks the
            // device as having newly loaded data. Both happen even when no rows matched.
            NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].Info.ANewQuantityIsJustAdded = true;
            NSAllClasses.AllClasses.DemoSensorList.Sensor[DevicesIndx].AddStream(DataStream, MeasIndx);
            return SucceedFlag;

        }

    }
}
