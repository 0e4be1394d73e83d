/*
 * Drives the report tab of the main window against a seeded database account. Rows are added to
 * the report list from the sensor grid, ticked rows are drawn and exported by pressing Start, and
 * the saved bitmaps and workbooks are read back and checked. ReportAccount is an xUnit class
 * fixture, so its two-device site is created once for all tests in ReportTests. Each test gets a
 * fresh main window from the constructor, which also rewires the static export worker to that
 * window, and the window is closed again in Dispose. Output goes to a per-day Reports folder that
 * the constructor deletes first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using NSAllClasses;
using NSDataBaseAccess;
using NSDemoDisplay;
using NSLogin;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// Account "reports_acct" (site 26-26) with two devices: 26-26-26-01 has Tilt X (2001) and Tilt Y (2002) samples
    /// every 5 minutes over the last two hours; 26-26-26-02 has an empty Tilt X table.
    /// </summary>
    public sealed class ReportAccount : IDisposable
    {
        /// <summary>
        /// Number of rows written into each of the two tables of device 26-26-26-01; the
        /// synchronised test counts its non-NaN cells against it.
        /// </summary>
        public const int Samples = 25;
        readonly TestAccountDb account = new TestAccountDb("reports_acct");

        public ReportAccount()
        {
            // Row i is stamped 5 × (25 − i) + 1 minutes ago, so i = 0 lies 126 minutes back and i
            // = 24 lies 6 minutes back, five minutes apart; Tilt X holds 10 × i and SeqNo holds i.
            string rows = string.Join(",", Enumerable.Range(0, Samples).Select(i =>
                "(UTC_TIMESTAMP() - INTERVAL " + (5 * (Samples - i) + 1) + " MINUTE, " + (10 * i) + ", " + i + ", 0)").ToArray());
            // The account and Info rows go into the account database first, then Data_2626 is
            // recreated and its three tables are made before the inserts. The Tilt Y table copies
            // the Tilt X times with value 100 + SeqNo, so the two streams pair up sample by
            // sample, the first pair being (0, 100). Device 26-26-26-02 gets a Tilt X table with
            // no rows.
            TestAccountDb.Exec("USE reports_acct; INSERT INTO Accounts (UserName,Password,SID,SIDName,Enable) VALUES ('reports_acct','pw','26-26','Report site',1);" +
                "INSERT INTO Info (DID,TTL,SID,M1,M2) VALUES ('26-26-26-01','Report one','26-26',2001,2002),('26-26-26-02','Report empty','26-26',2001,0);" +
                "DROP DATABASE IF EXISTS Data_2626; CREATE DATABASE Data_2626; USE Data_2626;" +
                Table("26262601", 2001) + Table("26262601", 2002) + Table("26262602", 2001) +
                "INSERT INTO `Data.26262601.2626.2001` VALUES " + rows + ";" +
                "INSERT INTO `Data.26262601.2626.2002` SELECT Time, 100 + SeqNo, SeqNo, 0 FROM `Data.26262601.2626.2001`;");
        }

        /// <summary>
        /// Builds the CREATE TABLE statement for one quantity table named Data.&lt;device id
        /// without dashes&gt;.2626.&lt;data format&gt;; for example, Table("26262601", 2001)
        /// creates `Data.26262601.2626.2001`.
        /// </summary>
        static string Table(string did, int df)
        {
            return "CREATE TABLE `Data." + did + ".2626." + df + "` (`Time` DATETIME NOT NULL, `Value` INT NOT NULL, `SeqNo` TINYINT UNSIGNED NOT NULL, `Optional` INT NOT NULL DEFAULT 0);";
        }

        public void Dispose()
        {
            // Data_2626 is a separate database from the account's own, so it is dropped here
            // before the account is disposed.
            TestAccountDb.Exec("DROP DATABASE IF EXISTS Data_2626");
            account.Dispose();
        }
    }

    public class ReportTests : IClassFixture<ReportAccount>, IDisposable
    {
        readonly frmDemoDisplay form;
        readonly DataGridView grid;
        /// <summary>
        /// Today's output folder, named MM-dd-yyyy from local time under the working directory; the
        /// asserts look for files in its Graphs and Data subfolders.
        /// </summary>
        readonly string day = Path.Combine(Directory.GetCurrentDirectory(), "Reports", DateTime.Now.ToString("MM-dd-yyyy"));

        public ReportTests(ReportAccount account)
        {
            // Deleting the folder first leaves only the current test's files, and lets the
            // empty-output test assert that the folder does not exist at all.
            if (Directory.Exists(day))
                Directory.Delete(day, true);
            // The update check of a window made before (a static worker) must be over before the next window starts it.
            while (frmDemoDisplay.UpdateSetUpFileCheck_worker.IsBusy)
                Priv.Pump(50);
            form = MainWindow.Create();
            // Signed in as the login dialog does it, then the Server source.
            frmLogin.Variables.Account = new NSAccounts.frmAccounts.Account_C { USERNAME = "reports_acct", PASSWORD = "pw" };
            // The bare account set just above is replaced by the object the database lookup
            // returns for these credentials; the window's Constants field then points at that same
            // object.
            frmLogin.Variables.Account = MyDataBaseAccess.FindTheListOfSiteAllowedForThisUser("reports_acct", "pw");
            frmDemoDisplay.Constants.Account = frmLogin.Variables.Account;
            // The connection is opened before rbServerSelected runs, which fills dgSensorList with
            // the site's devices that AddRows selects from.
            MyDataBaseAccess.CreateMySqlConnection();
            // As after a sign-in with the Server source already chosen.
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Call(form, "rbServerSelected");
            grid = Priv.Get<DataGridView>(form, "dataGridViewReportList");
            // The export option these tests start from; Dispose sets it back to 0, and ticking
            // chbxReportGenSync changes it to 7.
            frmDemoDisplay.excel_export_option = 3;
            // The export worker is static and every main window made in this test run wired its handlers to it; only
            // this window's stay, as in the program, which has one (Mono's BackgroundWorker keeps them in fields).
            BackgroundWorker worker = frmDemoDisplay.ExcelExport_worker;
            // Clearing first leaves exactly one set of handlers, bound by name to this window's
            // private methods, so that progress and completion reach this test's controls.
            ClearHandlers(worker);
            worker.DoWork += (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), form, "ExcelExport_worker_DoWork");
            worker.ProgressChanged += (ProgressChangedEventHandler)Delegate.CreateDelegate(typeof(ProgressChangedEventHandler), form, "ExcelExport_worker_ProgressChanged");
            worker.RunWorkerCompleted += (RunWorkerCompletedEventHandler)Delegate.CreateDelegate(typeof(RunWorkerCompletedEventHandler), form, "ExcelExport_worker_RunWorkerCompleted");
        }

        /// <summary>
        /// Nulls the BackgroundWorker's private delegate fields by reflection. This only works
        /// where the fields are named exactly DoWork, ProgressChanged and RunWorkerCompleted;
        /// otherwise GetField returns null and SetValue throws.
        /// </summary>
        static void ClearHandlers(BackgroundWorker worker)
        {
            foreach (string name in new[] { "DoWork", "ProgressChanged", "RunWorkerCompleted" })
                typeof(BackgroundWorker).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(worker, null);
        }

        public void Dispose()
        {
            // Unhooks this window before it is disposed, so that the next test's worker does not
            // call into it.
            ClearHandlers(frmDemoDisplay.ExcelExport_worker);
            frmDemoDisplay.excel_export_option = 0;
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Selects the SensorID cell of each given dgSensorList row and presses the add button,
        /// which appends one report-list row per selected sensor; for example, AddRows(0, 1) gives
        /// two rows.
        /// </summary>
        void AddRows(params int[] sensorRows)
        {
            DataGridView sensors = Priv.Get<DataGridView>(form, "dgSensorList");
            sensors.ClearSelection();
            foreach (int row in sensorRows)
                sensors.Rows[row].Cells["SensorID"].Selected = true;
            Priv.Call(form, "SelectReportList_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Picks a combo cell's value by index into that cell's own Items; for example, SetCombo(1,
        /// "GraphType", 1) chooses the second graph type, and an index past Items throws.
        /// </summary>
        void SetCombo(int row, string column, int item)
        {
            DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)grid.Rows[row].Cells[column];
            cell.Value = cell.Items[item];
        }

        /// <summary>
        /// Presses Start and pumps messages until the export worker is idle and no row has
        /// GraphChecked true, or until 30 s have passed, so the wait relies on each finished row
        /// being unticked. On timeout the method returns anyway and the asserts then fail.
        /// </summary>
        void Start()
        {
            Priv.Call(form, "buttonStartReport_Click", null, EventArgs.Empty);
            DateTime until = DateTime.Now.AddSeconds(30);
            while (DateTime.Now < until && (frmDemoDisplay.ExcelExport_worker.IsBusy || grid.Rows.Cast<DataGridViewRow>().Any(r => true.Equals(r.Cells["GraphChecked"].Value))))
                Priv.Pump(50);
            // A last pump gives queued UI messages a chance to run before the files and controls
            // are inspected.
            Priv.Pump(200);
        }

        void Check(string name, bool value)
        {
            // Setting Checked raises CheckedChanged just as a click would; the synchronised test
            // relies on this to switch the export option.
            Priv.Get<CheckBox>(form, name).Checked = value;
        }

        /// <summary>The rows of the first (or the named) sheet, read back with the OpenXML SDK the export writes with.</summary>
        static List<List<string>> ReadSheet(string file, out List<string> sheetNames)
        {
            // The document is opened read-only. sheetNames lists every sheet in workbook order,
            // but the rows always come from the first sheet.
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(file, false))
            {
                sheetNames = doc.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value).ToList();
                WorksheetPart part = (WorksheetPart)doc.WorkbookPart.GetPartById(doc.WorkbookPart.Workbook.Descendants<Sheet>().First().Id);
                // Each row becomes the InnerText of the cells it actually contains, so a row with
                // omitted cells yields a shorter list and its later values shift left.
                return part.Worksheet.Descendants<Row>().Select(r => r.Elements<Cell>().Select(c => c.InnerText).ToList()).ToList();
            }
        }

        [Fact]
        public void Rows_AreAddedFromTheSelectedSensors_ChangedAndDeleted()
        {
            // Sensor rows 0 and 1 are 26-26-26-01 and 26-26-26-02, as the names asserted below
            // show.
            AddRows(0, 1);
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("Report one", grid.Rows[0].Cells["Name1"].Value);
            Assert.Equal("Tilt Y", grid.Rows[0].Cells["Quantity2"].FormattedValue);
            // A device with one quantity takes it on both sides.
            Assert.Equal("Report empty", grid.Rows[1].Cells["Name2"].Value);
            Assert.Equal("Tilt X", grid.Rows[1].Cells["Quantity2"].FormattedValue);
            // Another device in ID 2: its name and its quantities come in.
            grid.Rows[0].Cells["ID2"].Value = "26-26-26-02";
            Assert.Equal("Report empty", grid.Rows[0].Cells["Name2"].Value);
            Assert.Equal(new object[] { "Tilt X" }, ((DataGridViewComboBoxCell)grid.Rows[0].Cells["Quantity2"]).Items.Cast<object>().ToArray());
            AddRows(0);
            // Two cells of the middle row: that row alone goes.
            grid.ClearSelection();
            grid.Rows[1].Cells["Name1"].Selected = true;
            grid.Rows[1].Cells["Name2"].Selected = true;
            Priv.Call(form, "buttonRemoveReportList_Click", null, EventArgs.Empty);
            // Three rows existed before the removal; the old third row is now row 1.
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("26-26-26-01", grid.Rows[0].Cells["ID1"].Value);
            Assert.Equal("Report one", grid.Rows[1].Cells["Name2"].Value);
        }

        [Fact]
        public void Start_DrawsEachTickedRow_SavesGraphAndData_AndShowsIt()
        {
            // Three identical rows are made, then given different settings: row 0 a Filter1
            // choice, and rows 1 and 2 the second and third graph types.
            AddRows(0);
            AddRows(0);
            AddRows(0);
            SetCombo(0, "Filter1", 1);
            SetCombo(1, "GraphType", 1);
            SetCombo(2, "GraphType", 2);
            Check("checkBoxSavedata", true);
            Check("checkBoxShowGraph", true);
            Start();
            // The names are sorted. The row given Filter1 item 1 yields the "trend-" prefix, and
            // graph types 1 and 2 add "Scatter-" and "Hist-".
            string[] graphs = Directory.GetFiles(Path.Combine(day, "Graphs")).Select(Path.GetFileName).OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "Report one(Tilt X)--Report one(Tilt Y)Hist-.bmp", "Report one(Tilt X)--Report one(Tilt Y)Scatter-.bmp",
                                 "trend-Report one(Tilt X)--Report one(Tilt Y).bmp" }, graphs);
            // Each drawn row writes one workbook because checkBoxSavedata is ticked.
            Assert.Equal(3, Directory.GetFiles(Path.Combine(day, "Data"), "*.xlsx").Length);
            List<string> sheets;
            List<List<string>> rows = ReadSheet(Path.Combine(day, "Data", "Report one(Tilt X)--Report one(Tilt Y)Scatter-.xlsx"), out sheets);
            Assert.Equal(new[] { "1~Scatter", "2~Linear Trend Line" }, sheets);
            // Scatter: X is Tilt Y (100 + n), Y is Tilt X (10 n).
            Assert.Equal(new[] { "100", "0" }, rows[1].Take(2).ToArray());
            rows = ReadSheet(Path.Combine(day, "Data", "trend-Report one(Tilt X)--Report one(Tilt Y).xlsx"), out sheets);
            Assert.Equal(new[] { "1~Report one(Tilt X)", "2~Report one(Tilt Y)" }, sheets);
            Assert.Equal(new[] { "Time", "Tilt X(counts)", "UTC Timestamp" }, rows[0]);
            Assert.True(rows.Count > 1);
            // Only the last drawn row, the histogram, remains in the display panel.
            Panel shown = Priv.Get<SplitContainer>(form, "splitContainer18").Panel2;
            Chart histogram = Assert.IsType<Chart>(Assert.Single(shown.Controls.Cast<System.Windows.Forms.Control>()));
            Assert.Equal(SeriesChartType.RangeColumn, histogram.Series[0].ChartType);
        }

        [Fact]
        public void Start_AScatterOfTrendFilteredSeries_KeepsTheFilteredValuesFractions()
        {
            AddRows(0);
            SetCombo(0, "Filter1", 1);
            SetCombo(0, "GraphType", 1);
            Check("checkBoxSavedata", true);
            Start();
            List<string> sheets;
            List<List<string>> rows = ReadSheet(Path.Combine(day, "Data", "trend-Report one(Tilt X)--Report one(Tilt Y)Scatter-.xlsx"), out sheets);
            // Tilt X raw values are multiples of 10, so a fractional value in column 1 can only
            // come from the filter; parsing uses the invariant culture so the result does not
            // depend on the machine's locale.
            Assert.Contains(rows.Skip(1), r => double.Parse(r[1], System.Globalization.CultureInfo.InvariantCulture) % 1 != 0);
        }

        [Fact]
        public void Start_Synchronised_ResamplesAllRowsOntoOneGridAndWritesTheChosenWorkbook()
        {
            AddRows(0);
            AddRows(0);
            // Row 1 takes Tilt Y on side 1 and, on side 2, device 26-26-26-02, which has no
            // samples.
            SetCombo(1, "Quantity1", 1);
            grid.Rows[1].Cells["ID2"].Value = "26-26-26-02";
            Check("checkBoxSavedata", true);
            Check("chbxReportGenSync", true);
            Assert.Equal(7, frmDemoDisplay.excel_export_option);
            // The last step asks for the file; the dialog is answered with Cancel and the worker started with a name.
            Timer cancel = new Timer { Interval = 300 };
            cancel.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal).ToList())
                    open.DialogResult = DialogResult.Cancel;
            };
            cancel.Start();
            Start();
            cancel.Stop();
            AllClasses.SyncDataExportInfo info = frmDemoDisplay.excel_export_info;
            // One column per series with data (Tilt X, Tilt Y, then Tilt Y of row 2), one row per 15 s from From to To.
            Assert.Equal(new[] { "Time", "Report one(26-26-26-01) Tilt X(counts)", "Report one(26-26-26-01) Tilt Y(counts)",
                                 "Report one(26-26-26-01) Tilt Y(counts)" }, info.titles);
            // 24 × 240 + 1 = 5761 rows: 240 steps of 15 s per hour over 24 hours, with both ends
            // included.
            Assert.Equal(24 * 240 + 1, info.data_buffer.Count);
            Assert.All(info.data_buffer, r => Assert.Equal(4, r.Count));
            // Each of the 25 Tilt X samples lands on exactly one grid row; every other row holds
            // NaN.
            Assert.Equal(ReportAccount.Samples, info.data_buffer.Count(r => !double.IsNaN(r[1])));
            string file = Path.Combine(Path.GetTempPath(), "reports-sync.xlsx");
            File.Delete(file);
            // The cancelled dialog left no file name, so the test supplies one and starts the
            // workbook worker itself, pumping messages until it stops.
            info.SYNC_filename = file;
            BackgroundWorker sync = Priv.Get<BackgroundWorker>(form, "SyncExport_ExcelGenWorker");
            sync.RunWorkerAsync();
            while (sync.IsBusy)
                Priv.Pump(50);
            List<string> sheets;
            List<List<string>> rows = ReadSheet(file, out sheets);
            Assert.Equal(new[] { "Synchronized Exported Data" }, sheets);
            Assert.Equal("Time", rows[0][0]);
            // One header row plus the 5761 data rows.
            Assert.Equal(24 * 240 + 2, rows.Count);
            List<string> first = rows.Skip(1).First(r => r[1] != "NaN");
            // At the first sample, Tilt X is 0 and both Tilt Y columns show 100, since both rows
            // read the same device.
            Assert.Equal(new[] { "0", "100", "100" }, first.Skip(1).ToArray());
        }

        [Fact]
        public void EditChart_OpensTheChartProperties()
        {
            Priv.Call(form, "buttonEditChartReport_Click", null, EventArgs.Empty);
            // Single throws unless exactly one GraphProperties window is open; closing it at the
            // end keeps it out of later tests' OpenForms.
            Form properties = Application.OpenForms.Cast<Form>().Single(f => f is GraphProperties);
            ComboBox elements = (ComboBox)properties.Controls["cmbxElement"];
            Assert.Equal("Chart", elements.Items[0]);
            Assert.Same(Priv.Get<Chart>(form, "ReportChart"), ((PropertyGrid)properties.Controls["propertyGrid"]).SelectedObject);
            properties.Close();
        }

        [Fact]
        public void Start_WithNoTickedRow_OrADeviceWithoutData_WritesNoData()
        {
            AddRows(0);
            // With the only row unticked, Start has nothing to draw or save.
            grid.Rows[0].Cells["GraphChecked"].Value = false;
            Check("checkBoxSavedata", true);
            Start();
            // Nothing was written, not even the day folder that the constructor deleted.
            Assert.False(Directory.Exists(day));
            // The device has Tilt X but no samples (and no Tilt Y): the chart is drawn empty.
            grid.Rows[0].Cells["ID1"].Value = "26-26-26-02";
            grid.Rows[0].Cells["ID2"].Value = "26-26-26-02";
            grid.Rows[0].Cells["GraphChecked"].Value = true;
            Start();
            // The empty chart still saves one bitmap.
            Assert.Single(Directory.GetFiles(Path.Combine(day, "Graphs")));
            Assert.Equal(0, Priv.Get<Chart>(form, "ReportChart").Series[0].Points.Count);
        }
    }
}
