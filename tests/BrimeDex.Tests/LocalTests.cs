/*
 * Drives the local-session database code and the main window's private handlers against throwaway
 * session files built from the repository's schema script. Each test points the shared connection
 * string at a fresh file and seeds it with SQL. It then calls the database methods, or sets radio
 * buttons and invokes menu handlers by name while DialogAnswers clicks through the modal boxes
 * those handlers open. The constructor and Dispose reset the static queues, sensor list,
 * down-sample rate and connection string that all tests share. xUnit builds one instance per test,
 * so this reset brackets every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NSAllClasses;
using NSDataBaseAccess;
using NSDemoDisplay;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// Issue 7, Local: recording to and browsing a local session file, through MyDataBaseAccess and the main
    /// window's handlers as the program calls them, on session files made here from src/Database/LocalSession.sql.
    /// </summary>
    public class LocalTests : IDisposable
    {
        /// <summary>
        /// A folder unique to this test instance holds its session files, and Dispose deletes it
        /// with them.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "local-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any test changes it, so Dispose can put the program's connection string
        /// back.
        /// </summary>
        private readonly string savedConnection = MyDataBaseAccess.Variables.Local_DB_Connection_String;
        /// <summary>
        /// Every window a test opens is added here, so Dispose can release it even when an
        /// assertion fails midway.
        /// </summary>
        private readonly List<Form> forms = new List<Form>();
        /// <summary>
        /// Set only when EnsureTemplate had to create the template, so Dispose never deletes a
        /// template that was already there.
        /// </summary>
        private string madeTemplate;

        /// <summary>
        /// Runs before every test and clears the static state other tests may have left behind.
        /// </summary>
        public LocalTests()
        {
            Directory.CreateDirectory(dir);
            // A rate of 0 makes FillDataForOneDeviceFromLocaSqlDataBase read raw samples; the Plot
            // test sets other rates and relies on this reset.
            frmDemoDisplay.Constants.DownSampleRate = 0;
            // As at start-up: no source chosen yet, so switching to Local asks about a new session.
            frmDemoDisplay.Variables.SelectedDataSource = 0;
            // Queued samples left by another test would otherwise be written into this test's
            // session when the queue drains.
            NSSerialTerminal.frmTerminal.LocalDBDataQuery.Clear();
            NSSerialTerminal.frmTerminal.LocalDBDataQuery_buffer.Clear();
            // Helpers append loaded devices to this list and read Sensor[0], so it must start
            // empty.
            AllClasses.DemoSensorList = new AllClasses.SensorList();
        }

        public void Dispose()
        {
            // The terminal is one form for the whole program; it is taken out of the window before the window goes.
            if (frmDemoDisplay.new_frmTerminal.Parent != null)
                frmDemoDisplay.new_frmTerminal.Parent.Controls.Remove(frmDemoDisplay.new_frmTerminal);
            // The windows are disposed only after the shared terminal form has been detached from
            // them.
            foreach (Form form in forms)
                form.Dispose();
            // Restored so later tests or code start from the program's own connection string.
            MyDataBaseAccess.Variables.Local_DB_Connection_String = savedConnection;
            frmDemoDisplay.Constants.DownSampleRate = 0;
            // An IOException while deleting the folder is swallowed so that cleanup cannot fail
            // the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
            if (madeTemplate != null)
            {
                // The pattern also removes any files beside the template whose names start with
                // sensors.sdf.
                foreach (string file in Directory.GetFiles(Path.GetDirectoryName(madeTemplate), "sensors.sdf*"))
                    File.Delete(file);
            }
        }

        [Fact]
        public void Recording_WritesQueuedSamplesToTheirDeviceTable_CreatingTheTableOnFirstUse()
        {
            // Rows are written to a table named Data_ + the hex DID without dashes + "_" + the
            // quantity, here Data_01020304_2001.
            Use(NewSession("rec"));
            AllClasses.DeviceClass device = Device("01-02-03-04");
            // The packet arrives at 10:00:00.500; with an offset of 200 the first sample is
            // stamped 500 − 200 = 300 ms.
            DateTime rx = new DateTime(2026, 12, 13, 10, 0, 0, 500);

            // The arguments are the quantity, the value, the offset in ms, the receive time and
            // the sequence number. The call only queues the sample, and returns true when it was
            // queued.
            Assert.True(MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase(device, 2001, 123, 200, rx, 5));
            Assert.True(MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase(device, 2001, -7, 0, rx, 6));
            // Drains the queue into the session, creating Data_01020304_2001 on first use.
            MyDataBaseAccess.InsertDataForAllDevicesToLocaSqlDataBase();

            Assert.Empty(NSSerialTerminal.frmTerminal.LocalDBDataQuery);
            DataTable rows = Query("select SiteID, SeqNo, Time, Value from Data_01020304_2001 order by SeqNo");
            Assert.Equal(2, rows.Rows.Count);
            // AA-BB is stored as the smallint -21829; the first sample is stamped 200 ms before its packet.
            Assert.Equal("-21829|5|10:00:00.300|123", Row(rows.Rows[0]));
            Assert.Equal("-21829|6|10:00:00.500|-7", Row(rows.Rows[1]));

            // A sample whose table has another layout cannot be written: it is dropped and the queue still drains.
            Exec("create table Data_01020304_2002 (Time datetime)");
            // This sample targets the table of another layout and cannot be inserted; the next one
            // is valid.
            Assert.True(MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase(device, 2002, 1, 0, rx, 7));
            Assert.True(MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase(device, 2001, 8, 0, rx, 8));
            // The drain runs on a worker with a 10 s limit, so a drain that loops on the failing
            // sample fails the test instead of hanging it.
            Assert.True(System.Threading.Tasks.Task.Run(() => MyDataBaseAccess.InsertDataForAllDevicesToLocaSqlDataBase()).Wait(10000));
            Assert.Empty(NSSerialTerminal.frmTerminal.LocalDBDataQuery);
            // The count is 3: the two earlier rows plus sequence number 8; the 2002 sample left
            // nothing in the 2001 table.
            Assert.Equal(3L, Query("select count(*) from Data_01020304_2001").Rows[0][0]);
        }

        [Fact]
        public void SensorList_ComesFromInfo_AndADataTableWithoutInfoRowGetsOne()
        {
            Use(NewSession("list"));
            // 01-02-03-07 has an Info row; 01-02-03-05 below has only a data table with quantity
            // 1.
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-07','Bridge','AA-BB',1,2,5003,2.5,1)");
            MyDataBaseAccess.CreatLocalDBTableIfNotExists("01-02-03-05", "1");

            // Devices come back in Info order, and the device known only from its table follows
            // with a new Info row.
            List<AllClasses.DeviceClass> list = MyDataBaseAccess.GetTheSensorInfoListFromLocalServer();

            Assert.Equal(new[] { "01-02-03-07", "01-02-03-05" }, list.Select(d => d.Info.DID_Hex));
            Assert.Equal("Bridge", list[0].Info.CustomizedDeviceName);
            // DID is the decimal form of the hex ID, 0x01020307.
            Assert.Equal(0x01020307u, list[0].Info.DID);
            Assert.Equal(2.5, list[0].Data.Stream[0].Coef);
            // The quantity of a table-only device is taken from its table name's suffix.
            Assert.Equal(new uint[] { 1 }, list[1].Info.Sync_DataFormat);
            // The added Info row gets STT 1, FirmVer 2 and M1 equal to that quantity.
            Assert.Equal("01-02-03-05|1|2|1", Row(Query("select DID, STT, FirmVer, M1 from Info where DID = '01-02-03-05'").Rows[0]));
        }

        [Fact]
        public void NewQuantities_GoIntoInfoWithTheirCalibration_UnderACultureWithADecimalComma()
        {
            Use(NewSession("comma"));
            // Only 01-02-03-04 starts with an Info row, holding 2001 with coefficient 1 and offset
            // 0. 01-02-03-05 has none, so the method must insert one as well as update one.
            Exec("insert into Info (DID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-04',1,2,2001,1,0)");
            var devices = new[] { Device("01-02-03-04"), Device("01-02-03-05") };
            foreach (AllClasses.DeviceClass device in devices)
            {
                device.AddStream(new AllClasses.QuantityDataStream { DataFormat = 2001, Coef = 0.5, Offset = 1.5 }, -1);
                device.AddStream(new AllClasses.QuantityDataStream { DataFormat = 3002, Coef = 0.25, Offset = 0 }, -1);
                // With this flag set, FillInfoForOneDeviceFromLOcalDataBase writes the device's
                // quantities into Info.
                device.Info.ANewQuantityIsJustAdded = true;
            }
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the value 0.5 formats as "0,5"; the assertion shows the values still
            // arrive as numbers.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                foreach (AllClasses.DeviceClass device in devices)
                    MyDataBaseAccess.FillInfoForOneDeviceFromLOcalDataBase(device);
            }
            finally
            {
                // Restored in finally so that a failure cannot leave later tests on this thread in
                // de-DE.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }

            // The existing row of 01-02-03-04 ends with its M1 calibration replaced by 0.5 and 1.5
            // and 3002 added as M2. The new row of 01-02-03-05 carries the same values.
            Assert.Equal(new[] { "01-02-03-04|2001|0.5|1.5|3002|0.25|0", "01-02-03-05|2001|0.5|1.5|3002|0.25|0" },
                Query("select DID, M1, COF1, DOF1, M2, COF2, DOF2 from Info order by DID").Rows.Cast<DataRow>().Select(Row));
        }

        [Fact]
        public void SwitchToLocal_AnsweringNo_ShowsTheSessionsSensors_AndYes_StartsANewSession()
        {
            string session = NewSession("switch");
            Use(session);
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-07','Bridge','AA-BB',1,2,5003,1,0)");
            // The window opens with no data source chosen, because the constructor set
            // SelectedDataSource to 0.
            frmDemoDisplay form = Window();
            RadioButton rblocal = Priv.Get<RadioButton>(form, "rblocal");

            // Checking the button runs its handler, which asks whether to start a new session; No
            // keeps the current one.
            using (new DialogAnswers("No"))
                rblocal.Checked = true;

            Assert.Equal(frmDemoDisplay.Constants.LOCAL_DATA_SOURCE, frmDemoDisplay.Variables.SelectedDataSource);
            Assert.Contains("01-02-03-07", SensorIds(form));
            Assert.Equal("BrimeDex -Local Mode -Data Source=" + session, form.Text);

            // Yes: a Save dialog names the new session, copied from the template next to the program.
            Priv.Get<RadioButton>(form, "rbUSBSink").Checked = true;
            // The Yes branch copies the template, so it must exist in the program's folder.
            EnsureTemplate();
            string fresh = Path.Combine(dir, "fresh.sdf");
            // Yes goes to the new-session question and fresh to the Save dialog. No answers one
            // more box that follows.
            using (new DialogAnswers("Yes", fresh, "No"))
                rblocal.Checked = true;

            Assert.True(File.Exists(fresh));
            Assert.Contains("Data Source=" + fresh + ";", MyDataBaseAccess.Variables.Local_DB_Connection_String);
            // The copied template holds no sensor, so the former list is gone.
            Assert.DoesNotContain("01-02-03-07", SensorIds(form));
        }

        [Fact]
        public void SourceLocalMenu_New_Default_Open_ChangeTheSessionAndReloadTheList()
        {
            string recorded = NewSession("recorded");
            Use(recorded);
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-07','Bridge','AA-BB',1,2,5003,1,0)");
            // The window opens on an empty session, so each menu action below is seen changing it.
            Use(NewSession("start"));
            frmDemoDisplay form = Window();
            using (new DialogAnswers("No"))
                Priv.Get<RadioButton>(form, "rblocal").Checked = true;

            EnsureTemplate();
            string created = Path.Combine(dir, "new.sdf");
            // The New handler shows a Save dialog first; created names the copy and No answers the
            // box that follows.
            using (new DialogAnswers(created, "No"))
                Priv.Call(form, "addNewToolStripMenuItem_Click", form, EventArgs.Empty);
            Assert.True(File.Exists(created));
            Assert.Equal("BrimeDex -Local Mode -Data Source=" + created, form.Text);

            // Default switches back to the built-in connection string, and the title shows the
            // word Default instead of a path.
            Priv.Call(form, "defaultToolStripMenuItem_Click", form, EventArgs.Empty);
            Assert.Equal(MyDataBaseAccess.Variables.DEFAULT_LOCAL_DB_CONN_STRING, MyDataBaseAccess.Variables.Local_DB_Connection_String);
            Assert.Equal("BrimeDex -Local Mode -Data Source=Default", form.Text);

            // The Open dialog gets the recorded session, whose Info row fills the list.
            using (new DialogAnswers(recorded))
                Priv.Call(form, "openToolStripMenuItem_Click", form, EventArgs.Empty);
            Assert.Equal("BrimeDex -Local Mode -Data Source=" + recorded, form.Text);
            Assert.Contains("01-02-03-07", SensorIds(form));
            // The plot timer keeps ticking over the reloaded list, which under Mono has no selected cell.
            Priv.Get<DataGridView>(form, "dgSensorList").ClearSelection();
            // The handler is called directly, and the test passes if the tick does not throw on a
            // list with no selected cell.
            Priv.Call(form, "PlotTimer_Tick", form, EventArgs.Empty);
        }

        [Fact]
        public void Plot_ReadsTheRangeRaw_DownSampledRatesKeepEachBucketsLatestSample_AndNavigationFindsTheEnds()
        {
            // Samples 0 to 2 sit at 10:00:10, :11 and :12 with values 1000, 1010 and 1020.
            AllClasses.DeviceClass device = RecordedDisplacement();
            DateTime from = new DateTime(2026, 12, 13, 10, 0, 0), to = from.AddMinutes(1);

            // At DownSampleRate 0, which the constructor set, every row in the range is returned.
            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(device.Info.DID, from, to, 5003, 0));
            Assert.Equal(new[] { 1000, 1010, 1020 }, device.Data.GetStream(5003).Value);

            // A 1-minute and a 90-day bucket each hold the three samples; the latest is kept.
            foreach (int rate in new[] { 1, 13 })
            {
                frmDemoDisplay.Constants.DownSampleRate = rate;
                Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(device.Info.DID, from, to, 5003, 0));
                Assert.Equal(new[] { 1020 }, device.Data.GetStream(5003).Value);
            }

            // |< and >| look the first and last sample up in the same table.
            Assert.Equal(from.AddSeconds(10), MyDataBaseAccess.FindTheDateTimeOfEarliestSampleFromLocalDB_in_UTC(device).value);
            Assert.Equal(from.AddSeconds(12), MyDataBaseAccess.FindTheDateTimeOfLatestSampleFromLocalDB_in_UTC(device).value);
        }

        [Fact]
        public void Plot_OfAnAccelerometer_SkipsTheOddDuplicateRows()
        {
            Use(NewSession("acc"));
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-04','Deck','AA-BB',1,2,3001,1,0)");
            MyDataBaseAccess.CreatLocalDBTableIfNotExists("01-02-03-04", "3001");
            // The loop writes sequence numbers 1 to 5 at 10:00:11 to :15 with values 10 to 50.
            for (int i = 1; i <= 5; i++)
                Exec("insert into Data_01020304_3001 (SiteID,SeqNo,Time,Value) values (-21829," + i + ",'2026-12-13 10:00:1" + i + ".000'," + (10 * i) + ")");
            foreach (AllClasses.DeviceClass loaded in MyDataBaseAccess.GetTheSensorInfoListFromLocalServer())
                AllClasses.DemoSensorList.Sensor.Add(loaded);
            DateTime from = new DateTime(2026, 12, 13, 10, 0, 0);

            // Only the DID is passed; the data lands on the device of that DID in DemoSensorList.
            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(0x01020304, from, from.AddMinutes(1), 3001, 0));
            // Rows 1, 3 and 5 are skipped, so only the values of sequence numbers 2 and 4 remain.
            Assert.Equal(new[] { 20, 40 }, AllClasses.DemoSensorList.Sensor[0].Data.GetStream(3001).Value);
        }

        [Fact]
        public void Plot_OfATilt_ReadsItsTemperatureStreamFirst()
        {
            Use(NewSession("tilt"));
            // 2001 is M1 and 3002 is M2 of the same device; each table below gets one row, 250 and
            // 21.
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1,M2,COF2,DOF2) values ('01-02-03-04','Pier','AA-BB',1,2,2001,1,0,3002,1,0)");
            foreach (string df in new[] { "2001", "3002" })
            {
                MyDataBaseAccess.CreatLocalDBTableIfNotExists("01-02-03-04", df);
                Exec("insert into Data_01020304_" + df + " (SiteID,SeqNo,Time,Value) values (-21829,1,'2026-12-13 10:00:10.000'," + (df == "2001" ? 250 : 21) + ")");
            }
            foreach (AllClasses.DeviceClass loaded in MyDataBaseAccess.GetTheSensorInfoListFromLocalServer())
                AllClasses.DemoSensorList.Sensor.Add(loaded);
            AllClasses.DeviceClass device = AllClasses.DemoSensorList.Sensor[0];
            DateTime from = new DateTime(2026, 12, 13, 10, 0, 0);

            // The plot asks for 2001 only, yet the assertions show 3002 filled as well.
            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(device.Info.DID, from, from.AddMinutes(1), 2001, 0));
            Assert.Equal(new[] { 250 }, device.Data.GetStream(2001).Value);
            Assert.Equal(new[] { 21 }, device.Data.GetStream(3002).Value);
        }

        [Fact]
        public void ExportedSensorList_ImportsBackThroughTheDataMenu_KeepingTheOldInfoUnderADatedName()
        {
            // M3 to M10 are null in every row, so the file lacks them.
            Use(NewSession("xml"));
            // idInfo 4 and the 3002 quantity in M2 must survive the export and import; the second
            // row leaves TYP, PFil and M2 null.
            Exec("insert into Info (DID,TTL,DES,TYP,PFil,STT,SID,FirmVer,M1,DOF1,COF1,M2,DOF2,COF2,idInfo) values ('01-02-03-07','T','D','Y','P',1,'AA-BB',2,5003,0.5,1.25,3002,0,1,4)");
            Exec("insert into Info (DID,TTL,DES,STT,SID,FirmVer,M1,DOF1,COF1) values ('01-02-03-08','U','E',1,'AA-BB',2,3002,0,1)");
            string xml = Path.Combine(dir, "list.xml");
            frmDemoDisplay form = Window();
            using (new DialogAnswers("No"))
                Priv.Get<RadioButton>(form, "rblocal").Checked = true;

            using (new DialogAnswers(xml))
                Priv.Call(form, "exportSensorListToolStripMenuItem_Click", form, EventArgs.Empty);
            // A column that is null in every row is left out of the exported XML.
            Assert.DoesNotContain("<M3>", File.ReadAllText(xml));

            // Changing TTL makes the pre-import copy distinguishable from the restored values.
            Exec("update Info set TTL = 'changed'");
            // Yes agrees to replace Info, and xml is then given to the Open dialog.
            using (new DialogAnswers("Yes", xml))
                Priv.Call(form, "importSensorListToolStripMenuItem_Click", form, EventArgs.Empty);

            // Row prints nulls as empty fields: M3 is empty in both rows, and the second row has
            // no PFil, M2 or idInfo. TTL is back to T.
            Assert.Equal(new[] { "01-02-03-07|T|D|P|5003|1.25|3002||4", "01-02-03-08|U|E||3002|1|||" },
                Query("select DID, TTL, DES, PFil, M1, COF1, M2, M3, idInfo from Info order by DID").Rows.Cast<DataRow>().Select(Row));
            Assert.Equal(new[] { "01-02-03-07", "01-02-03-08" }, SensorIds(form));
            // Sync_DataFormat follows M1 then M2 of the imported row.
            Assert.Equal(new uint[] { 5003, 3002 }, AllClasses.DemoSensorList.Sensor[0].Info.Sync_DataFormat);
            // The previous Info is kept as a table named Info plus the time of the import; this
            // finds it by its name prefix.
            DataTable kept = Query("select name from sqlite_master where type = 'table' and name like 'Info2%'");
            Assert.Matches(@"^Info\d{4}-\d\d-\d\d--\d\d-\d\d-\d\d$", kept.Rows[0][0].ToString());
            // The kept table still holds the TTL set before the import.
            Assert.Equal("changed", Query("select TTL from \"" + kept.Rows[0][0] + "\"").Rows[0][0]);
        }

        [Fact]
        public void Errors_FailingStatementGoesToLogAndStatusBar_MissingTableIsCreated_EmptySessionShowsNoSensor()
        {
            // RecordedDisplacement leaves 01-02-03-07 as Sensor[0], whose tables are named
            // Data_01020307_….
            AllClasses.DeviceClass device = RecordedDisplacement();
            frmDemoDisplay form = Window();
            DateTime from = new DateTime(2026, 12, 13, 10, 0, 0), to = from.AddMinutes(1);

            // A quantity table of another layout, without SeqNo: the error goes to the Log table and the status bar.
            Exec("create table Data_01020307_3004 (Time datetime, Value int)");
            device.AddStream(new AllClasses.QuantityDataStream { DataFormat = 3004 }, -1);
            // The read fails because the statement selects SeqNo, which this table lacks.
            Assert.False(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(device.Info.DID, from, to, 3004, 0));
            string logged = Query("select Message from Log").Rows[0][0].ToString();
            Assert.Contains("SeqNo", logged);
            // The status bar shows the same text that was written to the Log table.
            Assert.Equal(logged, form.tsslStatus.Text);

            // A quantity with no table yet: the read fails with "table does not exist" and the table is made.
            device.AddStream(new AllClasses.QuantityDataStream { DataFormat = 3003 }, -1);
            // The read still returns false, but the table now exists so a later read can succeed.
            Assert.False(MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(device.Info.DID, from, to, 3003, 0));
            Assert.Equal(1L, Query("select count(*) from sqlite_master where name = 'Data_01020307_3003'").Rows[0][0]);

            // An empty session: no sensor, and Local mode shows an empty list.
            Use(NewSession("empty"));
            // A session with no Info rows and no data tables yields an empty list.
            Assert.Empty(MyDataBaseAccess.GetTheSensorInfoListFromLocalServer());
            using (new DialogAnswers("No"))
                Priv.Get<RadioButton>(form, "rblocal").Checked = true;
            Assert.Empty(SensorIds(form));
        }

        // ---- helpers ----

        /// <summary>A session holding three displacement samples of 01-02-03-07, loaded as the sensor list.</summary>
        private AllClasses.DeviceClass RecordedDisplacement()
        {
            // The sensor is 01-02-03-07 with displacement quantity 5003 and unit calibration.
            Use(NewSession("plot"));
            Exec("insert into Info (DID,TTL,SID,STT,FirmVer,M1,COF1,DOF1) values ('01-02-03-07','Bridge','AA-BB',1,2,5003,1,0)");
            MyDataBaseAccess.CreatLocalDBTableIfNotExists("01-02-03-07", "5003");
            for (int i = 0; i < 3; i++)
                Exec("insert into Data_01020307_5003 (SiteID,SeqNo,Time,Value) values (-21829," + i + ",'2026-12-13 10:00:1" + i + ".000'," + (1000 + 10 * i) + ")");
            foreach (AllClasses.DeviceClass device in MyDataBaseAccess.GetTheSensorInfoListFromLocalServer())
                AllClasses.DemoSensorList.Sensor.Add(device);
            // The device comes from the shared list, so later fills through its DID update this
            // same instance.
            return AllClasses.DemoSensorList.Sensor[0];
        }

        private static AllClasses.DeviceClass Device(string hex)
        {
            AllClasses.DeviceClass device = new AllClasses.DeviceClass();
            device.Info.DID_Hex = hex;
            device.Info.DID = AllClasses.HexID2Dec(hex);
            // 0xAABB is 43707, which overflows a smallint and is stored as 43707 − 65536 = -21829.
            device.Info.SID = 0xAABB;
            return device;
        }

        /// <summary>A session file with the schema the build gives sensors.sdf.</summary>
        private string NewSession(string name)
        {
            string path = Path.Combine(dir, name + ".sdf");
            MakeSession(path);
            return path;
        }

        private static void MakeSession(string path)
        {
            // The empty file comes first; the connection then builds the schema inside it.
            File.WriteAllBytes(path, new byte[0]);
            // The schema is the repository's script, so test sessions match the shipped layout.
            string schema = File.ReadAllText(Path.Combine(TestAccountDb.RepoRoot(), "src", "Database", "LocalSession.sql"));
            SqlCeConnection conn = new SqlCeConnection("Data Source=" + path + ";");
            conn.Open();
            // Only lines that start with "--" are dropped before splitting on ';', so the script
            // must not contain ';' inside a statement or a comment that follows code.
            foreach (string statement in string.Join("\n", schema.Split('\n').Where(l => !l.StartsWith("--"))).Split(';'))
            {
                // Skips the blank piece after the final ';' and any whitespace between statements.
                if (statement.Trim().Length > 0)
                    new SqlCeCommand(statement, conn).ExecuteNonQuery();
            }
            conn.Close();
        }

        /// <summary>
        /// Source > Local > New copies sensors.sdf from the program's folder; under the test runner that folder is the
        /// runner's, so the template is put there for the test and removed afterwards.
        /// </summary>
        private void EnsureTemplate()
        {
            // Application.StartupPath is the runner's folder during tests.
            string template = Path.Combine(Application.StartupPath, "sensors.sdf");
            // An existing template is used as it is, and is left for Dispose to keep.
            if (!File.Exists(template))
            {
                MakeSession(template);
                madeTemplate = template;
            }
        }

        private static void Use(string path)
        {
            // Every method in MyDataBaseAccess reads this shared string, so it selects the session
            // file for all of them.
            MyDataBaseAccess.Variables.Local_DB_Connection_String = "Data Source=" + path + ";Max Database Size=4000;Persist Security Info=False;";
        }

        /// <summary>
        /// Each statement runs on its own connection, opened and closed here, so no connection
        /// stays open between steps.
        /// </summary>
        private static void Exec(string sql)
        {
            SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
            conn.Open();
            new SqlCeCommand(sql, conn).ExecuteNonQuery();
            conn.Close();
        }

        private static DataTable Query(string sql)
        {
            DataTable table = new DataTable();
            // The data adapter opens the closed connection for the fill and closes it again.
            new SqlCeDataAdapter(new SqlCeCommand(sql, new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String))).Fill(table);
            return table;
        }

        private static string Row(DataRow row)
        {
            // Times print as HH:mm:ss.fff and other values in the invariant culture, so decimals
            // use '.'. DBNull becomes an empty field, which gives the empty parts between '|' in
            // the expected strings.
            return string.Join("|", row.ItemArray.Select(v => v is DateTime ? ((DateTime)v).ToString("HH:mm:ss.fff") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
        }

        private frmDemoDisplay Window()
        {
            // The window starts the program's one update check in its constructor; the program makes one window,
            // the tests several, so the previous check must have finished.
            for (int i = 0; i < 100 && frmDemoDisplay.UpdateSetUpFileCheck_worker.IsBusy; i++)
                Priv.Pump(100);
            frmDemoDisplay form = MainWindow.Create();
            // Tracked so Dispose releases the window.
            forms.Add(form);
            return form;
        }

        private static List<string> SensorIds(frmDemoDisplay form)
        {
            // Column 1 holds the device ID; the grid's new-row placeholder and rows without an ID
            // are skipped.
            return Priv.Get<DataGridView>(form, "dgSensorList").Rows.Cast<DataGridViewRow>()
                .Where(r => !r.IsNewRow && r.Cells[1].Value != null).Select(r => r.Cells[1].Value.ToString()).ToList();
        }

        /// <summary>
        /// Answers the modal boxes the code opens, in order: a file dialog gets the next answer as its file name, a
        /// message box has the button of that name clicked.
        /// </summary>
        private sealed class DialogAnswers : IDisposable
        {
            /// <summary>
            /// Answers are used strictly in order, and Dispose asserts that none is left over.
            /// </summary>
            private readonly Queue<string> answers;
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread's message loop, so it keeps firing
            /// while a modal box runs its own loop.
            /// </summary>
            private readonly Timer timer = new Timer { Interval = 100 };

            public DialogAnswers(params string[] answers)
            {
                this.answers = new Queue<string>(answers);
                timer.Tick += Answer;
                timer.Start();
            }

            /// <summary>
            /// The timer is disposed first so no tick follows; leftover answers then fail the test,
            /// catching a box that never opened.
            /// </summary>
            public void Dispose()
            {
                timer.Dispose();
                Assert.Empty(answers);
            }

            private void Answer(object sender, EventArgs e)
            {
                // Only visible, top-level, modal forms are considered, and the list is copied
                // before any button is clicked.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.TopLevel && f.Modal).ToList())
                {
                    List<Control> controls = All(box).ToList();
                    // A box holding an editable combo box is taken as a file dialog, and its combo
                    // box as the file-name field.
                    ComboBox fileName = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    string answer = answers.Count > 0 ? answers.Peek() : null;
                    // A file dialog is confirmed with its Save or Open button; any other box needs
                    // a button whose text, without '&', equals the answer.
                    Button button = fileName != null
                        ? controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save" || b.Text.Replace("&", "") == "Open")
                        : controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                    // A box that does not match the next answer is passed over, and it is tried
                    // again on a later tick.
                    if (answer == null || button == null)
                        continue;
                    if (fileName != null)
                        fileName.Text = answer;
                    // One answer is consumed per tick; returning here leaves the next box to a
                    // later tick.
                    answers.Dequeue();
                    button.PerformClick();
                    return;
                }
            }

            /// <summary>
            /// Walks the control tree depth-first, yielding each parent before its children.
            /// </summary>
            private static IEnumerable<Control> All(Control parent)
            {
                foreach (Control child in parent.Controls)
                {
                    yield return child;
                    foreach (Control grandChild in All(child))
                        yield return grandChild;
                }
            }
        }
    }
}
