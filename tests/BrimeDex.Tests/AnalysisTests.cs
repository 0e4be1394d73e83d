/*
 * Drives the main window's statistics, lab and rain-flow features end to end against a scratch
 * account database, checking the grids, tabs, charts and text they produce. AnalysisFixture builds
 * the account, sensor rows and sample tables once and opens a signed-in main window that all tests
 * in the class share. The AnalysisTests constructor runs before every test and resets the window's
 * stream grid, stream list, result tabs, static Analysis flags and date range, so each test starts
 * from the same state. Helpers select a sensor and quantity, import, tick grid rows and pump the
 * message loop. Two nested helpers close modal forms and run an external rain-flow process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSAllClasses;
using NSDemoDisplay;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// A signed-in main window on a throw-away account (site 25-25, one tilt and strain sensor) whose
    /// samples the tests write: Tilt X a sine of 8 one-minute samples, Tilt Y a ramp, Strain the ASTM
    /// E1049 example history.
    /// </summary>
    public sealed class AnalysisFixture : IDisposable
    {
        public const string User = "analysis_acct";
        public const string Sensor = "0A-25-25-01";
        public const string Sensor2 = "0A-25-25-02";
        /// <summary>
        /// Midnight UTC of the previous day. Kind is Utc so that Pick can convert it with
        /// ToLocalTime, and every sample is laid out relative to it.
        /// </summary>
        public readonly DateTime Start = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, 0, 0, 0, DateTimeKind.Utc).AddDays(-1);
        /// <summary>
        /// Nine turning points. They are stored multiplied by 100, one every ten minutes, as the
        /// Strain history.
        /// </summary>
        public static readonly int[] Astm = { -2, 1, -3, 5, -1, 3, -4, 4, -2 };
        public readonly TestAccountDb Account;
        public readonly frmDemoDisplay Form;

        public AnalysisFixture()
        {
            Account = new TestAccountDb(User);
            // The Info row for Sensor maps M1, M2 and M3 to data formats 2001, 2002 and 1. Sensor2
            // has only format 2001, which is why its import yields a single Tilt X stream. The
            // site data database is dropped and recreated so that rows from an earlier run cannot
            // leak in.
            TestAccountDb.Exec("USE `" + User + "`; INSERT INTO Accounts (UserName,Password,SID,SIDName,AccountType,Email1,Enable) VALUES ('" + User + "','pw','25-25','Lab Bridge','Administrator','a@localhost',1);" +
                "INSERT INTO Info (DID,TTL,DES,TYP,STT,SID,FirmVer,M1,COF1,DOF1,M2,COF2,DOF2,M3,COF3,DOF3) VALUES ('" + Sensor + "','Pier A','Pier A','Tilt',1,'25-25',2,2001,0.01,0,2002,0.01,0,1,0.01,0)," +
                "('" + Sensor2 + "','Pier B','Pier B','Tilt',1,'25-25',2,2001,0.01,0,0,1,0,0,1,0);" +
                "DROP DATABASE IF EXISTS Data_2525; CREATE DATABASE Data_2525;");
            // Each table name joins the sensor id without dashes, the site without its dash and
            // the data format number.
            StringBuilder sql = new StringBuilder("USE Data_2525;");
            foreach (int df in new[] { 2001, 2002, 1 })
                sql.Append("CREATE TABLE `Data.0A252501.2525." + df + "` (`Time` DATETIME NOT NULL, `Value` INT NOT NULL, `SeqNo` TINYINT UNSIGNED NOT NULL, `Optional` INT NOT NULL DEFAULT 0, KEY (`Time`));");
            // LIKE copies the column layout and key of the first table, so both sensors share one
            // schema.
            sql.Append("CREATE TABLE `Data.0A252502.2525.2001` LIKE `Data.0A252501.2525.2001`;");
            // 180 one-minute samples, three hours from Start. SeqNo cycles through 0..255 because
            // the column is TINYINT UNSIGNED.
            for (int i = 0; i < 180; i++)
            {
                // Sensor2 is a ramp of 5 counts a minute, from 0 up to 895 at minute 179.
                sql.Append("INSERT INTO `Data.0A252502.2525.2001` VALUES ('" + Start.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss") + "'," + (5 * i) + "," + (i % 256) + ",0);");
                string time = Start.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss");
                // A sine with a period of 8 samples and amplitude 1000. At i=2 it reaches
                // round(1000·sin(π/2)) = 1000, the maximum that the import test asserts.
                sql.Append("INSERT INTO `Data.0A252501.2525.2001` VALUES ('" + time + "'," + (int)Math.Round(1000 * Math.Sin(2 * Math.PI * i / 8)) + "," + (i % 256) + ",0);");
                // Tilt Y rises 10 counts a minute, giving 0..1790.
                sql.Append("INSERT INTO `Data.0A252501.2525.2002` VALUES ('" + time + "'," + (10 * i) + "," + (i % 256) + ",0);");
            }
            // Strain starts four hours after Start, outside the default three-hour range. Samples
            // run from 4:00 to 5:20, so only ranges that reach hour 4 include them.
            for (int i = 0; i < Astm.Length; i++)
                sql.Append("INSERT INTO `Data.0A252501.2525.1` VALUES ('" + Start.AddHours(4).AddMinutes(10 * i).ToString("yyyy-MM-dd HH:mm:ss") + "'," + (100 * Astm[i]) + "," + i + ",0);");
            TestAccountDb.Exec(sql.ToString());

            // The first assignment gives the lookup call the credentials. It is then replaced by
            // the account that FindTheListOfSiteAllowedForThisUser returns.
            NSLogin.frmLogin.Variables.Account = new NSAccounts.frmAccounts.Account_C { USERNAME = User, PASSWORD = "pw" };
            NSLogin.frmLogin.Variables.Account = NSDataBaseAccess.MyDataBaseAccess.FindTheListOfSiteAllowedForThisUser(User, "pw");
            Form = MainWindow.Create();
            // The display class reads its own copy of the account, so it is set after the window
            // exists.
            frmDemoDisplay.Constants.Account = NSLogin.frmLogin.Variables.Account;
            // Selects server data. The pump lets the change handlers and the initial loading
            // finish before any test runs.
            Priv.Get<RadioButton>(Form, "rbServer").Checked = true;
            Priv.Pump(300);
        }

        /// <summary>
        /// The form is closed before the databases are dropped, so no handler queries a table that
        /// no longer exists. The site database is dropped here because the account object is not
        /// shown to remove it.
        /// </summary>
        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            TestAccountDb.Exec("DROP DATABASE IF EXISTS Data_2525");
            Account.Dispose();
        }
    }

    public class AnalysisTests : IClassFixture<AnalysisFixture>
    {
        readonly AnalysisFixture fx;
        readonly frmDemoDisplay form;

        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor resets the shared form
        /// each time. It selects the statistics tab and calls button1_Click_4, which empties the
        /// result tabs and the statistics text as the Remove/Reset test checks. It also clears
        /// imported rows and streams, and clears the static Analysis flags, which would otherwise
        /// carry over from the options test. Finally it picks the full 180-minute range.
        /// </summary>
        public AnalysisTests(AnalysisFixture fixture)
        {
            fx = fixture;
            form = fixture.Form;
            Priv.Get<TabControl>(form, "tcMainPanel").SelectedTab = Priv.Get<TabPage>(form, "tabStatistics");
            Priv.Call(form, "button1_Click_4", null, EventArgs.Empty);
            Priv.Get<DataGridView>(form, "dgImportedStreams").Rows.Clear();
            Priv.Get<List<AllClasses.QuantityDataStream>>(form, "All_Streams_to_process").Clear();
            Analysis.remove_outliers_before_analysys = false;
            Analysis.use_existing_synchronized_streams_for_analysys = false;
            Pick(fx.Start, fx.Start.AddMinutes(179));
        }

        T Get<T>(string name)
        {
            return Priv.Get<T>(form, name);
        }

        /// <summary>
        /// The pickers show local time, so UTC bounds are converted first. Otherwise the range
        /// would shift by the machine's offset.
        /// </summary>
        void Pick(DateTime fromUtc, DateTime toUtc)
        {
            Get<DateTimePicker>("dateTimePickerFrom").Value = fromUtc.ToLocalTime();
            Get<DateTimePicker>("dateTimePickerTo").Value = toUtc.ToLocalTime();
        }

        /// <summary>Selects the test sensor in the sensor list and the named quantity in the quantity list.</summary>
        void Select(string quantity)
        {
            // Column 1 is used for both the current cell and the selection. The handlers read the
            // selected rows of the sensor grid.
            DataGridView sensors = Get<DataGridView>("dgSensorList");
            int row = form.FindTheRowNumberInSensorListDataGridView(AnalysisFixture.Sensor);
            Assert.True(row >= 0, "the signed-in site lists the test sensor");
            sensors.ClearSelection();
            sensors.CurrentCell = sensors[1, row];
            sensors[1, row].Selected = true;
            // Lets selection-change handlers run. The quantity list is then refilled explicitly
            // with the decimal sensor id, so the test does not depend on those handlers.
            Priv.Pump(100);
            form.UpdateQuanitityListBox(AllClasses.HexID2Dec(AnalysisFixture.Sensor));
            DataGridView quantities = Get<DataGridView>("dgQuantity");
            // Matches on the text in cell 0. First throws if the sensor has no such quantity,
            // which fails the test at this point.
            DataGridViewRow line = quantities.Rows.Cast<DataGridViewRow>().First(r => quantity.Equals(r.Cells[0].Value));
            quantities.ClearSelection();
            quantities.CurrentCell = line.Cells[0];
            line.Cells[0].Selected = true;
        }

        /// <summary>
        /// Each quantity is selected and imported in turn, so grid rows follow the argument order.
        /// </summary>
        void Import(params string[] quantities)
        {
            foreach (string quantity in quantities)
            {
                Select(quantity);
                Priv.Call(form, "import_senspot_Click", null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Cell 0 is the tick box that start and remove act on. Row indexes follow import order.
        /// </summary>
        void Tick(params int[] rows)
        {
            foreach (int row in rows)
                Get<DataGridView>("dgImportedStreams").Rows[row].Cells[0].Value = true;
        }

        /// <summary>
        /// Pumps the message loop until done() holds or the time runs out. On timeout it returns
        /// silently and leaves the failure to the assertions that follow.
        /// </summary>
        void PumpUntil(Func<bool> done, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
                Priv.Pump(50);
        }

        List<string> Tabs()
        {
            return Get<TabControl>("stcAnalysis").TabPages.Cast<TabPage>().Select(p => p.Text).ToList();
        }

        /// <summary>Closes the message boxes the handler opens (a timer on the UI thread), counting them.</summary>
        sealed class MessageBoxCloser : IDisposable
        {
            /// <summary>
            /// This is the Windows Forms timer, so Tick runs on the UI thread. It fires while a
            /// handler sits in a modal loop and lets that handler return.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 100 };
            public int Closed;

            public MessageBoxCloser(Form main)
            {
                timer.Tick += (s, e) =>
                {
                    // The open-forms list is copied first, because closing a form changes
                    // Application.OpenForms during enumeration.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (open != main && open.Modal)
                        {
                            open.Close();
                            Closed++;
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void Import_loads_the_selected_sensor_quantity_for_the_time_range_into_the_stream_grid()
        {
            Import("Tilt X");

            DataGridView grid = Get<DataGridView>("dgImportedStreams");
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal(AnalysisFixture.Sensor, grid.Rows[0].Cells[1].Value);
            Assert.Equal("Tilt X", grid.Rows[0].Cells[4].Value);
            AllClasses.QuantityDataStream stream = Get<List<AllClasses.QuantityDataStream>>("All_Streams_to_process").Single();
            Assert.Equal(180, stream.Time.Count);
            Assert.Equal(1000, stream.Statistics.max(), 0);
            Assert.Contains(AnalysisFixture.Sensor + "***Tilt X", Tabs());
        }

        [Fact]
        public void Import_of_two_selected_sensors_gives_each_stream_its_own_tab_and_chart()
        {
            // The second sensor row is added to the selection without clearing it, so one import
            // click covers both sensors with the Tilt X quantity.
            Select("Tilt X");
            DataGridView sensors = Get<DataGridView>("dgSensorList");
            sensors[1, form.FindTheRowNumberInSensorListDataGridView(AnalysisFixture.Sensor2)].Selected = true;
            Priv.Call(form, "import_senspot_Click", null, EventArgs.Empty);

            Assert.Equal(new[] { AnalysisFixture.Sensor, AnalysisFixture.Sensor2 }, Get<DataGridView>("dgImportedStreams").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            TabControl tabs = Get<TabControl>("stcAnalysis");
            Assert.Equal(new[] { AnalysisFixture.Sensor + "***Tilt X", AnalysisFixture.Sensor2 + "***Tilt X" }, Tabs());
            // Each stream tab holds exactly one control, a chart whose first series has one point
            // per sample.
            Assert.All(tabs.TabPages.Cast<TabPage>(), page => Assert.Equal(180, ((Chart)page.Controls.Cast<Control>().Single()).Series[0].Points.Count));
        }

        [Fact]
        public void Start_with_two_streams_runs_the_whole_chain_and_Show_data_lists_the_aligned_streams()
        {
            Import("Tilt X", "Tilt Y");
            Tick(0, 1);

            Priv.Call(form, "start_processing_Click", null, EventArgs.Empty);
            PumpUntil(() => Get<ToolStripStatusLabel>("tsslStatus").Text == "Done");

            Assert.Equal(new[] { "Pier A-Tilt X", "Pier A-Tilt Y", "Scatter Chart", "Dynamic Analysis", "Reconstruction Compare", "Cross Power Spectral Density" }, Tabs());
            TabControl tabs = Get<TabControl>("stcAnalysis");
            Chart histogram = (Chart)tabs.TabPages[0].Controls[0];
            // The histogram bars are percentages of the samples, so their heights add up to 100.
            Assert.Equal(100.0, histogram.Series[0].Points.Sum(p => p.YValues[0]), 6);
            Chart scatter = (Chart)tabs.TabPages[2].Controls[0];
            // Tilt Y regressed on Tilt X: the trend line spans the Tilt X values.
            Assert.Equal(180, scatter.Series["Linear Trend Line"].Points.Count);
            // Every tab from the Dynamic Analysis tab onward must have produced at least one
            // non-empty series.
            Assert.All(tabs.TabPages.Cast<TabPage>().Skip(3), page => Assert.True(((Chart)page.Controls[0]).Series.Any(s => s.Points.Count > 0)));
            Assert.Contains("Aligned samples: 180", Get<RichTextBox>("richtxtStat").Text);

            // Show data appends an Export tab as the last page. Its grid is bound to a DataTable
            // with one row per aligned timestamp, 180 here.
            Priv.Call(form, "buttonSowdata_Click", null, EventArgs.Empty);
            DataGridView table = (DataGridView)tabs.TabPages[tabs.TabCount - 1].Controls[0];
            Assert.Equal("Export", tabs.TabPages[tabs.TabCount - 1].Text);
            Assert.Equal(180, ((System.Data.DataTable)table.DataSource).Rows.Count);
        }

        [Fact]
        public void Start_with_three_streams_runs_one_chain_and_a_failed_step_ends_it()
        {
            // Six hours takes in the Strain samples at hours 4 to 5:20 next to the two tilt
            // streams. Three ticked streams still yield one scatter, dynamic, reconstruction and
            // spectral tab each.
            Pick(fx.Start, fx.Start.AddHours(6));
            Import("Tilt X", "Tilt Y", "Strain");
            Tick(0, 1, 2);
            Priv.Call(form, "start_processing_Click", null, EventArgs.Empty);
            PumpUntil(() => Get<ToolStripStatusLabel>("tsslStatus").Text == "Done");
            // Gives UI work queued after "Done" time to run before the tab list is read.
            Priv.Pump(500);
            Assert.Equal(new[] { "Pier A-Tilt X", "Pier A-Tilt Y", "Pier A-Strain", "Scatter Chart", "Dynamic Analysis", "Reconstruction Compare", "Cross Power Spectral Density" }, Tabs());

            // Streams of two ranges that do not overlap: nothing aligns, the scatter step fails, and the chain stops there.
            Priv.Call(form, "button1_Click_4", null, EventArgs.Empty);
            Get<DataGridView>("dgImportedStreams").Rows.Clear();
            Get<List<AllClasses.QuantityDataStream>>("All_Streams_to_process").Clear();
            // Tilt X covers minutes 0–60 and Tilt Y covers minutes 100–160, so no timestamp is
            // shared.
            Pick(fx.Start, fx.Start.AddMinutes(60));
            Import("Tilt X");
            Pick(fx.Start.AddMinutes(100), fx.Start.AddMinutes(160));
            Import("Tilt Y");
            Tick(0, 1);
            Priv.Call(form, "start_processing_Click", null, EventArgs.Empty);
            // The status never reaches "Done" on this path, so the wait ends when the progress bar
            // is hidden.
            PumpUntil(() => !Get<ToolStripProgressBar>("tspbProgressBar").Visible);
            Priv.Pump(500);
            Assert.NotEqual("Done", Get<ToolStripStatusLabel>("tsslStatus").Text);
            Assert.DoesNotContain("Dynamic Analysis", Tabs());
        }

        [Fact]
        public void Start_with_one_stream_shows_its_histogram_and_statistics_but_starts_no_chain()
        {
            Import("Tilt X", "Tilt Y");
            Tick(1);

            Priv.Call(form, "start_processing_Click", null, EventArgs.Empty);
            Priv.Pump(500);

            Assert.Equal(new[] { "Pier A-Tilt Y" }, Tabs());
            Assert.Contains("Quantity: Tilt Y", Get<RichTextBox>("richtxtStat").Text);
            Assert.NotEqual("Done", Get<ToolStripStatusLabel>("tsslStatus").Text);
        }

        [Fact]
        public void Options_remove_outliers_before_the_analysis()
        {
            Import("Tilt Y");
            AllClasses.QuantityDataStream stream = Get<List<AllClasses.QuantityDataStream>>("All_Streams_to_process")[0];
            stream.Statistics.dataArray[90] = 1e6;
            OptionsForStatisticalAnalysis options = new OptionsForStatisticalAnalysis();
            options.Show();
            Priv.Get<CheckBox>(options, "chkbxRemoveOutliers").Checked = true;
            Priv.Get<Button>(options, "btnOK").PerformClick();
            Tick(0);

            Priv.Call(form, "start_processing_Click", null, EventArgs.Empty);

            Assert.True(Analysis.remove_outliers_before_analysys);
            Assert.Equal(179, stream.Time.Count);
            Assert.Contains("Samples: 179", Get<RichTextBox>("richtxtStat").Text);
        }

        [Fact]
        public void Remove_drops_the_ticked_streams_and_Reset_clears_the_result_tabs()
        {
            Import("Tilt X", "Tilt Y");
            Tick(0);

            Priv.Call(form, "remove_selected_rows_Click", null, EventArgs.Empty);
            Priv.Call(form, "button1_Click_4", null, EventArgs.Empty);

            DataGridView grid = Get<DataGridView>("dgImportedStreams");
            Assert.Equal("Tilt Y", grid.Rows.Cast<DataGridViewRow>().Single().Cells[4].Value);
            Assert.Equal(2002u, Get<List<AllClasses.QuantityDataStream>>("All_Streams_to_process").Single().DataFormat);
            Assert.Empty(Tabs());
            Assert.Equal("", Get<RichTextBox>("richtxtStat").Text);
        }

        [Fact]
        public void Lab_plots_one_indicator_point_per_time_slice()
        {
            Select("Tilt Y");
            Get<ComboBox>("comboBoxIndicator").SelectedIndex = 7;   // Mean
            Get<ComboBox>("comboBoxTimeFrame").SelectedIndex = 2;   // 1 Hour
            Pick(fx.Start, fx.Start.AddMinutes(150));

            Priv.Call(form, "button1_Click_7", null, EventArgs.Empty);

            Chart chart = (Chart)Get<SplitContainer>("splitContainer12").Panel2.Controls[0];
            // The ramp rises 10 counts a minute: the slices [0,60], [60,120], [120,150] minutes.
            Assert.Equal(new[] { 300.0, 900.0, 1350.0 }, chart.Series[0].Points.Select(p => p.YValues[0]).ToArray());

            // The third peak of a slice of two samples, which has none: no point.
            Get<ComboBox>("comboBoxIndicator").SelectedIndex = 3;
            // Minutes 178 and 179 give a single slice of two samples. It has no third peak, so the
            // series stays empty.
            Pick(fx.Start.AddMinutes(178), fx.Start.AddMinutes(179));
            Priv.Call(form, "button1_Click_7", null, EventArgs.Empty);
            chart = (Chart)Get<SplitContainer>("splitContainer12").Panel2.Controls[0];
            Assert.Empty(chart.Series[0].Points);
        }

        [Fact]
        public void Lab_without_a_sensor_or_with_a_band_that_is_no_number_asks_for_it()
        {
            using (MessageBoxCloser boxes = new MessageBoxCloser(form))
            {
                Select("Tilt X");
                Get<ToolStripStatusLabel>("tsslStatus").Text = "Ready";
                Get<MaskedTextBox>("maskedTextBoxMinFreq").Text = "0.0001";
                Get<MaskedTextBox>("maskedTextBoxMaxFreq").Text = "high";
                Priv.Call(form, "button2_Click_1", null, EventArgs.Empty);
                Assert.Equal(1, boxes.Closed);
                Get<MaskedTextBox>("maskedTextBoxMaxFreq").Text = "0.01";
                Get<DataGridView>("dgSensorList").ClearSelection();
                Priv.Call(form, "button1_Click_7", null, EventArgs.Empty);
                Priv.Call(form, "button2_Click_1", null, EventArgs.Empty);
                Assert.Equal(3, boxes.Closed);
                Assert.Equal(Cursors.Default, form.Cursor);
                Assert.Equal("Ready", Get<ToolStripStatusLabel>("tsslStatus").Text);
            }
        }

        [Fact]
        public void Scatter_plots_every_sample_of_a_long_stream()
        {
            var streams = new List<AllClasses.QuantityDataStream>();
            foreach (uint df in new uint[] { 2001, 2002 })
            {
                var stream = new AllClasses.QuantityDataStream { DataFormat = df };
                stream.Time.AddRange(Enumerable.Range(0, 1000).Select(i => fx.Start.AddSeconds(i)));
                stream.Statistics = new statistic.statistics(Enumerable.Range(0, 1000).Select(i => (double)(df * i)).ToArray());
                streams.Add(stream);
            }
            Chart chart = new Chart { Name = "scatter_chart" };
            form.ScatterPlot(null, streams, chart);
            // X is the second stream.
            Assert.Contains(chart.Series.Where(c => c.Name != "Linear Trend Line").SelectMany(c => c.Points), p => p.XValue == 2002 * 999);
        }

        [Fact]
        public void Lab_peak_frequency_trend_finds_the_period_of_each_slice()
        {
            Select("Tilt X");
            Get<ComboBox>("comboBoxTimeFrame").SelectedIndex = 2;   // 1 Hour
            Get<MaskedTextBox>("maskedTextBoxMinFreq").Text = "0.0001";
            Get<MaskedTextBox>("maskedTextBoxMaxFreq").Text = "0.01";
            Get<MaskedTextBox>("maskedTextBoxMinDFTLen").Text = "32";

            Priv.Call(form, "button2_Click_1", null, EventArgs.Empty);

            Chart chart = (Chart)Get<SplitContainer>("splitContainer12").Panel2.Controls[0];
            // A period of 8 one-minute samples: 1/480 Hz in every one-hour slice.
            Assert.Equal(3, chart.Series.Last().Points.Count);
            Assert.All(chart.Series.Last().Points, p => Assert.Equal(1.0 / 480, p.YValues[0], 6));

            // A slice whose first run is too short for any bin in the band: the peak of the next
            // run is plotted at that run's start.
            DateTime from = fx.Start.AddHours(8);
            StringBuilder sql = new StringBuilder("USE Data_2525;");
            foreach (int minute in new[] { 0, 1 }.Concat(Enumerable.Range(12, 32)))
                sql.Append("INSERT INTO `Data.0A252501.2525.1` VALUES ('" + from.AddMinutes(minute).ToString("yyyy-MM-dd HH:mm:ss") + "'," + (int)Math.Round(1000 * Math.Sin(2 * Math.PI * minute / 8)) + ",0,0);");
            TestAccountDb.Exec(sql.ToString());
            try
            {
                // With a minimum DFT length of 2, the two-sample run at minutes 0–1 is still too
                // short for a bin in the band. The 32-sample run from minute 12 supplies the
                // single peak, placed at minute 12.
                Select("Strain");
                Get<MaskedTextBox>("maskedTextBoxMinDFTLen").Text = "2";
                Pick(from, from.AddMinutes(50));
                Priv.Call(form, "button2_Click_1", null, EventArgs.Empty);
                chart = (Chart)Get<SplitContainer>("splitContainer12").Panel2.Controls[0];
                DataPoint peak = Assert.Single(chart.Series.Last().Points);
                Assert.Equal(from.AddMinutes(12).ToLocalTime(), DateTime.FromOADate(peak.XValue));
                Assert.Equal(1.0 / 480, peak.YValues[0], 6);
            }
            finally
            {
                // Removes only the rows added above, so other tests that read Strain see the
                // original nine samples.
                TestAccountDb.Exec("USE Data_2525; DELETE FROM `Data.0A252501.2525.1` WHERE Time >= '" + from.ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
        }

        [Fact]
        public void Units_switch_the_stress_unit_and_convert_the_modulus()
        {
            Get<RadioButton>("btn_RFC_Metirc").Checked = true;
            Get<TextBox>("textBoxRainFlowYMod").Text = "200000";
            Get<RadioButton>("btn_RFC_Imperial").Checked = true;
            Assert.Equal("ksi", Get<Label>("label_RFC_YModUnit").Text);
            Assert.Equal("ksi", Get<Label>("label_RFC_YModUnit2").Text);
            Assert.Equal(29007.5, double.Parse(Get<TextBox>("textBoxRainFlowYMod").Text), 1);

            Get<RadioButton>("btn_RFC_Metirc").Checked = true;
            Assert.Equal("MPa", Get<Label>("label_RFC_YModUnit").Text);
            Assert.Equal(200000, double.Parse(Get<TextBox>("textBoxRainFlowYMod").Text), 0);
        }

        [Fact]
        public void Rainflow_counts_the_cycles_of_the_chosen_quantity_through_the_service_and_shows_the_histogram()
        {
            Get<TabControl>("tcMainPanel").SelectedTab = Get<TabPage>("tabRainFlowAnalysis");
            Button start = Get<Button>("btn_Rainflow_start");
            Button primary = Get<Button>("btn_RFC_addDF1");
            using (RainflowService service = new RainflowService())
            using (MessageBoxCloser boxes = new MessageBoxCloser(form))
            {
                // No quantity chosen: a message, and no request.
                primary.Text = "Add";
                Priv.Call(form, "btn_Rainflow_start_Click", null, EventArgs.Empty);
                PumpUntil(() => start.Text == "Start" && boxes.Closed == 1, 5);
                Assert.Equal(1, boxes.Closed);
                Assert.Equal(0, service.Requests);

                Select("Strain");
                primary.PerformClick();
                Assert.Equal("Strain", primary.Text);
                Get<ComboBox>("cmbxRainflowMode").SelectedIndex = 0;
                Get<TextBox>("textBoxRainFlowYMod").Text = "1000000";   // microstrain * 1e-6 * E = the sample value
                Pick(fx.Start.AddHours(4), fx.Start.AddHours(6));

                Priv.Call(form, "btn_Rainflow_start_Click", null, EventArgs.Empty);
                PumpUntil(() => start.Text == "Start");

                // ASTM E1049 example: ranges 3 (half), 4 (one and a half), 6 (half), 8 (one), 9 (half), in 0.5-wide bins.
                Series bins = Get<Chart>("chartRainFlowCounting").Series[0];
                Assert.Equal(new[] { 3.25, 4.25, 6.25, 8.25, 9.25 }, bins.Points.Select(p => p.XValue).ToArray());
                Assert.Equal(new[] { 0.5, 1.5, 0.5, 1.0, 0.5 }, bins.Points.Select(p => p.YValues[0]).ToArray());
                Assert.True(Get<Button>("btn_Rainflow_export").Enabled);
                Assert.Equal(1, boxes.Closed);

                // A range without samples: an empty answer, a message, and nothing to export.
                Pick(fx.Start.AddHours(10), fx.Start.AddHours(11));
                Priv.Call(form, "btn_Rainflow_start_Click", null, EventArgs.Empty);
                PumpUntil(() => start.Text == "Start" && boxes.Closed == 2);
                Assert.Equal(2, boxes.Closed);
                Assert.Equal(2, service.Requests);
                Assert.False(Get<Button>("btn_Rainflow_export").Enabled);
            }
        }

        /// <summary>The rain-flow service stand-in on a free port, with the program's configuration pointing at it.</summary>
        sealed class RainflowService : IDisposable
        {
            /// <summary>
            /// The service process, the configuration file path, that file's text before it was
            /// changed, and the request log read from the process's standard error.
            /// </summary>
            readonly Process process;
            readonly string config = new BrimeDexConfiguration().configurationFileFullPath;
            readonly string saved;
            readonly StringBuilder log = new StringBuilder();

            public RainflowService()
            {
                // Binding to port 0 makes the system choose a free port. The port is read and the
                // listener stopped, then handed to the child process.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                saved = File.ReadAllText(config);
                // Rewrites only the RainFlowServiceURI value in the JSON text. The rest of the
                // file is kept and restored verbatim in Dispose.
                File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(saved, "\"RainFlowServiceURI\"\\s*:\\s*\"[^\"]*\"", "\"RainFlowServiceURI\": \"http://127.0.0.1:" + port + "/\""));
                string script = Path.Combine(TestAccountDb.RepoRoot(), "stubs", "rainflow-server", "rainflow_server.py");
                // Starts the script with python3 from the search path, passing the port and the
                // account name. Both output streams are redirected so they can be read here.
                process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port + " --account " + AnalysisFixture.User) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                // Standard error events arrive on another thread, so the log is locked both here
                // and in Requests.
                process.ErrorDataReceived += (s, e) => { lock (log) log.AppendLine(e.Data); };
                process.BeginErrorReadLine();
                // Blocks until the process writes its first line to standard output, so no request
                // is sent before it is listening.
                process.StandardOutput.ReadLine();
            }

            /// <summary>Requests answered so far (the stand-in logs one line per request).</summary>
            public int Requests
            {
                get { lock (log) return log.ToString().Split('\n').Count(l => l.Contains("GET /rainflow")); }
            }

            /// <summary>
            /// The process is killed if it is still running. The configuration file is then written
            /// back to its saved text.
            /// </summary>
            public void Dispose()
            {
                if (!process.HasExited)
                    process.Kill();
                File.WriteAllText(config, saved);
            }
        }
    }
}
