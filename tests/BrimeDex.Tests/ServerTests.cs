/*
 * Exercises the main window's Server source against a database account that is rebuilt for every
 * test. The constructor creates the account, its Info and Alert rows and the Data_5A5B tables, and
 * Dispose drops them, disposes every open form and resets the shared static state. Tests sign in
 * through the real login dialog, which AnswerDialogs fills from a WinForms timer; the same timer
 * records message boxes and answers the file dialog, so every wait depends on messages being
 * pumped through Priv.Pump. TiltXChosen builds on SignedIn to choose a device quantity, and the
 * other helpers read chart points and grid columns back for the asserts. FormsExtensions.All
 * snapshots OpenForms so that forms can be closed while looping over them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSAllClasses;
using NSDataBaseAccess;
using NSDemoDisplay;
using NSLogin;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// The Server source against the local MariaDB server: a throw-away account "server_acct" (password pw) with
    /// sites 5A-5B and 5A-5D (enabled) and 5A-5C (listed, not enabled), and the per-site database Data_5A5B.
    /// </summary>
    public class ServerTests : IDisposable
    {
        const string User = "server_acct";
        const string Tilt = "05-0A-05-0B";      // active, Tilt X (2001, coef 0.01, offset 100) and internal temperature (3002)
        const string Strain = "05-0A-05-0C";    // inactive
        const string Empty = "05-0A-05-0D";     // active, its table holds no rows
        readonly TestAccountDb account;
        /// <summary>
        /// Texts of the message boxes that AnswerDialogs closed, in order; tests compare the whole
        /// list.
        /// </summary>
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// Every timer that AnswerDialogs starts, kept so that Dispose can stop them from answering
        /// into the next test.
        /// </summary>
        readonly List<Timer> timers = new List<Timer>();
        /// <summary>
        /// Path typed into a file dialog; while it is null, file dialogs are left unanswered.
        /// </summary>
        string fileToChoose;
        /// <summary>
        /// UTC time at the start of the test; sample times and the LastLogin bounds are measured
        /// from it.
        /// </summary>
        readonly DateTime now = DateTime.UtcNow;

        public ServerTests()
        {
            account = new TestAccountDb(User);
            // Site 5A-5C has Enable 0, so only 5A-5B and 5A-5D come back as allowed. The Alert row
            // writes the hex IDs as integers (0x050A050B, 0x5A5B) with status 2 on Tilt X. The
            // temperature table and the empty device's table copy the Tilt X layout with LIKE.
            TestAccountDb.Exec("USE `" + User + "`; " +
                "INSERT INTO Accounts (UserName,Password,SID,SIDName,AccountType,Enable) VALUES " +
                "('server_acct','pw','5A-5B','Test Span','User',1),('server_acct','pw','5A-5C','Closed Span','User',0)," +
                "('server_acct','pw','5A-5D','Side Span','User',1);" +
                "INSERT INTO Info (DID,TTL,TYP,STT,SID,M1,COF1,DOF1,M2) VALUES " +
                "('" + Tilt + "','Tilt A','Tilt',1,'5A-5B',2001,0.01,100,3002)," +
                "('" + Strain + "','Strain B','Strain',0,'5A-5B',1,1,0,0)," +
                "('" + Empty + "','Tilt C','Tilt',1,'5A-5B',2001,0.01,0,0)," +
                "('05-0A-05-0E','Tilt D','Tilt',1,'5A-5D',2001,0.01,0,0);" +
                "INSERT INTO Alert (DeviceID,SiteID,Quantity,Status,LastUpdateDateTime,Activated) VALUES (" +
                0x050A050B + "," + 0x5A5B + ",2001,2,UTC_TIMESTAMP(),1);" +
                "DROP DATABASE IF EXISTS Data_5A5B; CREATE DATABASE Data_5A5B; USE Data_5A5B;" +
                "CREATE TABLE `Data.050A050B.5A5B.2001` (`Time` DATETIME NOT NULL, `Value` INT NOT NULL, `SeqNo` TINYINT UNSIGNED NOT NULL, `Optional` INT NOT NULL DEFAULT 0);" +
                "CREATE TABLE `Data.050A050B.5A5B.3002` LIKE `Data.050A050B.5A5B.2001`;" +
                "CREATE TABLE `Data.050A050D.5A5B.2001` LIKE `Data.050A050B.5A5B.2001`;");
            // One sample a minute over the last 100 minutes (value = 100 * minute index, SeqNo = index), with SeqNo 50 lost.
            var rows = new List<string>();
            // Skipping i = 50 leaves 99 rows, stamped from now − 100 to now − 1 minute and
            // formatted from UTC without fractions of a second.
            for (int i = 0; i < 100; i++)
            {
                if (i != 50)
                    rows.Add("('" + now.AddMinutes(i - 100).ToString("yyyy-MM-dd HH:mm:ss") + "'," + (100 * i) + "," + i + ",0)");
            }
            TestAccountDb.Exec("INSERT INTO Data_5A5B.`Data.050A050B.5A5B.2001` VALUES " + string.Join(",", rows));
        }

        public void Dispose()
        {
            // The timers are disposed first so that no tick runs against the forms being disposed
            // below.
            foreach (Timer timer in timers)
                timer.Dispose();
            // DownSampleRate is static, so it would otherwise carry over into the next test.
            frmDemoDisplay.Constants.DownSampleRate = 0;
            // OpenForms is copied before disposing, because disposing a form changes the
            // collection.
            foreach (Form f in new List<Form>(Application.OpenForms.All()))
                f.Dispose();
            // An empty account leaves the next test starting signed out.
            frmLogin.Variables.Account = new NSAccounts.frmAccounts.Account_C();
            // Data_5A5B lies outside the account database, so it is dropped on its own.
            TestAccountDb.Exec("DROP DATABASE IF EXISTS Data_5A5B");
            account.Dispose();
        }

        /// <summary>
        /// Answers the modal dialogs the handlers open: fills and submits frmLogin, records and closes message boxes,
        /// and chooses fileToChoose in a file dialog.
        /// </summary>
        void AnswerDialogs(string user, string password)
        {
            // The timer ticks every 100 ms through the message loop, including the modal loops of
            // dialogs, and handles at most one form per tick because each branch returns.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.All())
                {
                    if (f is frmLogin && f.Visible)
                    {
                        Priv.Get<TextBox>(f, "txtUserName").Text = user;
                        Priv.Get<TextBox>(f, "txtPassword").Text = password;
                        Priv.Get<Button>(f, "btnSignIn").PerformClick();
                        // If the dialog is still open after Sign In, Cancel closes it so the
                        // sign-in attempt ends.
                        if (f.Visible)
                            Priv.Get<Button>(f, "btnCancel").PerformClick();
                        return;
                    }
                    // The file dialog is found by its form type name. Its FileDialog is read from
                    // the form's private owner field, and the file-name box and the Open/Save
                    // button are private fields of FileDialog.
                    if (f.GetType().Name == "DialogForm" && f.Visible && fileToChoose != null)
                    {
                        object dialog = Priv.Get<object>(f, "owner");
                        ((ComboBox)FileDialogField("fileNameComboBox").GetValue(dialog)).Text = fileToChoose;
                        ((Button)FileDialogField("openSaveButton").GetValue(dialog)).PerformClick();
                        return;
                    }
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        // The text is taken before Close so that the tests can assert the exact
                        // wording.
                        messages.Add(Priv.Get<string>(f, "msgbox_text"));
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            timers.Add(timer);
        }

        static System.Reflection.FieldInfo FileDialogField(string name)
        {
            // Returns null when FileDialog has no private field of that name, and the GetValue
            // calls above then throw.
            return typeof(FileDialog).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        }

        frmDemoDisplay SignedIn(string password = "pw")
        {
            frmDemoDisplay form = MainWindow.Create();
            // Waits for the load timer to stop before touching the sign-in label.
            while (Priv.Get<Timer>(form, "FormLoadTimer").Enabled)
                Priv.Pump(50);
            Label label = Priv.Get<Label>(form, "lblSignInOut");
            AnswerDialogs(User, password);
            // If a session is already signed in, one click signs it out first, so the final click
            // starts a sign-in that the timer answers with User and the given password.
            if (label.Text == "Sign Out")
                Priv.Call(form, "lblSignOut_Click", label, EventArgs.Empty);
            Priv.Call(form, "lblSignOut_Click", label, EventArgs.Empty);
            return form;
        }

        static void Click(frmDemoDisplay form, string handler)
        {
            // The form is passed as sender, and the 100 ms pump lets queued work and dialog
            // answers run before the asserts.
            Priv.Call(form, handler, form, EventArgs.Empty);
            Priv.Pump(100);
        }

        /// <summary>Signed in, Server ticked, Tilt A and its "Tilt X" chosen.</summary>
        frmDemoDisplay TiltXChosen()
        {
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            var quantities = Priv.Get<DataGridView>(form, "dgQuantity");
            int row = 0;
            // Scans dgQuantity column 0 for the name of data format 2001; if the name is absent,
            // the indexer throws past the last row.
            while (quantities[0, row].Value.ToString() != AllClasses.QuantityBank.GetQuantityNameFromDataFormat(2001))
                row++;
            // Making the cell current is how the quantity is chosen here.
            quantities.CurrentCell = quantities[0, row];
            return form;
        }

        static List<double> PlottedValues(frmDemoDisplay form)
        {
            var values = new List<double>();
            // Collects the Y value of every point of every series on the first main chart.
            foreach (Series series in Priv.Get<List<Chart>>(form, "main_charts")[0].Series)
            {
                foreach (DataPoint point in series.Points)
                    values.Add(point.YValues[0]);
            }
            return values;
        }

        static string Time(DateTime utc)
        {
            // Database DATETIME text with second precision and no time-zone conversion.
            return utc.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static List<string> Rows(DataGridView grid, int column = 1)
        {
            var rows = new List<string>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The new-row placeholder is skipped; in dgSensorList, column 1 holds the device
                // IDs, as the asserts show.
                if (!row.IsNewRow)
                    rows.Add(row.Cells[column].Value.ToString());
            }
            return rows;
        }

        [Fact]
        public void SignIn_SignsTheAccountIn_AndSignOutSignsItOut()
        {
            frmDemoDisplay form = SignedIn();
            Label label = Priv.Get<Label>(form, "lblSignInOut");
            Assert.Equal("Sign Out", label.Text);
            Assert.Equal(User, frmDemoDisplay.Constants.Account.USERNAME);
            // 5A-5C is left out because its Enable is 0.
            Assert.Equal(new[] { "5A-5B", "5A-5D" }, frmDemoDisplay.Constants.Account.AllowedSiteIDs.ConvertAll(x => x.SiteID));
            // LastLogin was written within a minute of the test's start.
            Assert.InRange((DateTime)TestAccountDb.Scalar("SELECT MAX(LastLogin) FROM `" + User + "`.Accounts"), now.AddMinutes(-1), now.AddMinutes(1));

            Priv.Call(form, "lblSignOut_Click", label, EventArgs.Empty);
            Assert.Equal("Sign In", label.Text);
            Assert.Equal("", frmDemoDisplay.Constants.Account.USERNAME);
            Assert.False(Priv.Get<RadioButton>(form, "rbServer").Enabled);
        }

        [Fact]
        public void SignIn_WrongPasswordIsRefused()
        {
            frmDemoDisplay form = SignedIn("wrong");
            Assert.Equal("Sign In", Priv.Get<Label>(form, "lblSignInOut").Text);
            Assert.Equal("", frmDemoDisplay.Constants.Account.USERNAME);
            // A refused sign-in leaves no allowed sites.
            Assert.Empty(frmLogin.Variables.Account.AllowedSiteIDs);
            Assert.False(Priv.Get<RadioButton>(form, "rbServer").Enabled);
        }

        [Fact]
        public void Server_ListsTheAllowedSites_AndLoadsTheFirstSitesSensorsWithAlertColours()
        {
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            ComboBox siteIDs = Priv.Get<ComboBox>(form, "cmbxSiteID");
            Assert.Equal(new object[] { "5A-5B", "5A-5D" }, new List<object>(siteIDs.Items.Cast<object>()));
            Assert.Equal("Test Span", Priv.Get<ComboBox>(form, "cmbxSiteName").Text);
            var grid = Priv.Get<DataGridView>(form, "dgSensorList");
            // Strain B is inactive and is not listed.
            Assert.Equal(new[] { Tilt, Empty }, Rows(grid));
            Assert.Equal(Color.Yellow, grid.Rows[0].DefaultCellStyle.BackColor);   // Alert status 2
            Assert.Equal(Color.White, grid.Rows[1].DefaultCellStyle.BackColor);
            // Loading leaves exactly one cell selected.
            Assert.Equal(1, grid.SelectedCells.Count);
            var tabs = Priv.Get<TabControl>(form, "tcMainPanel").TabPages;
            Assert.Equal(8, tabs.Count);
            Assert.Same(Priv.Get<TabPage>(form, "tabQuery"), tabs[1]);
            Assert.Same(Priv.Get<TabPage>(form, "tabPageStatus"), tabs[7]);
            Assert.Contains("Username=" + User, form.Text);
            Assert.Equal("Ready", form.tsslStatus.Text);
        }

        [Fact]
        public void GoRenamesTheSiteAtTheFirstTry_AndChoosingAnotherSiteLoadsItsSensors()
        {
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            // Two passes: rename the site, then restore the original name, each checked against
            // the database.
            foreach (string name in new[] { "North Bridge", "Test Span" })
            {
                Priv.Get<Control>(Priv.Get<ComboBox>(form, "cmbxSiteName"), "textbox_ctrl").Text = name;   // typed
                Click(form, "btnGo_Click");
                Assert.Equal(name, MyDataBaseAccess.GetTheCurrentSiteNameFromServer("5A-5B"));
            }
            Assert.Equal(new[] { "Site Name has sucessfully been updated to North Bridge", "Site Name has sucessfully been updated to Test Span" }, messages);

            Priv.Get<ComboBox>(form, "cmbxSiteID").SelectedIndex = 1;
            Priv.Pump(100);
            Assert.Equal("Side Span", Priv.Get<ComboBox>(form, "cmbxSiteName").Text);
            Assert.Equal(new[] { "05-0A-05-0E" }, Rows(Priv.Get<DataGridView>(form, "dgSensorList")));
        }

        [Fact]
        public void ASiteNoLongerEnabled_GivesTheNotAuthorizedMessage()
        {
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            // The site is disabled after sign-in, so it is still listed in the combo.
            TestAccountDb.Exec("UPDATE `" + User + "`.Accounts SET Enable=0 WHERE SID='5A-5D'");
            Priv.Get<ComboBox>(form, "cmbxSiteID").SelectedIndex = 1;
            Priv.Pump(300);
            Assert.Equal(new[] { "You are not authorized to view this Site!" }, messages);
            // The refused site leaves the sensor list empty.
            Assert.Empty(AllClasses.DemoSensorList.Sensor);

            // Each box still answers afterwards: the name box chooses the first site, then, refused in the name box, the ID box.
            Priv.Get<ComboBox>(form, "cmbxSiteName").SelectedIndex = 0;
            Priv.Pump(300);
            Assert.Equal(new[] { Tilt, Empty }, Rows(Priv.Get<DataGridView>(form, "dgSensorList")));
            Priv.Get<ComboBox>(form, "cmbxSiteName").SelectedIndex = 1;
            Priv.Pump(300);
            Assert.Equal(2, messages.Count);
            Priv.Get<ComboBox>(form, "cmbxSiteID").SelectedIndex = 0;
            Priv.Pump(300);
            Assert.Equal(new[] { Tilt, Empty }, Rows(Priv.Get<DataGridView>(form, "dgSensorList")));
        }

        [Fact]
        public void Filter_ShowsAllActiveInactiveOrOneQuantity()
        {
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            ComboBox filter = Priv.Get<ComboBox>(form, "cmbxFilter");
            var grid = Priv.Get<DataGridView>(form, "dgSensorList");
            var shown = new List<string>();
            foreach (string f in new[] { "All", "Inactive", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(3002) })
            {
                filter.Text = f;
                Click(form, "btnGo_Click");
                shown.Add(string.Join(" ", Rows(grid)) + "/" + Priv.Get<TextBox>(form, "txtDeviceNumFiltered").Text);
            }
            // The count after the slash is txtDeviceNumFiltered: all three devices of 5A-5B, then
            // Strain B alone, then Tilt A alone, the only device with quantity 3002.
            Assert.Equal(new[] { Tilt + " " + Strain + " " + Empty + "/3", Strain + "/1", Tilt + "/1" }, shown);
        }

        [Fact]
        public void AddChart_PlotsTheCalibratedSamplesOfTheRange_AtEachDownSampleChoice()
        {
            frmDemoDisplay form = TiltXChosen();
            Click(form, "toolStripButton2_Click_1");
            List<double> values = PlottedValues(form);
            // 99 points, one per stored row, each calibrated as (raw − 100) × 0.01.
            Assert.Equal(99, values.Count);
            Assert.Equal(-1, values.Min());          // (0 - 100) * 0.01
            Assert.Equal(98, values.Max());          // (9900 - 100) * 0.01

            ComboBox rate = Priv.Get<ComboBox>(form, "cmbxDownSampleRate");
            var counts = new List<int>();
            // Each of the 17 rates is applied in turn, and the stream's length is read after each.
            for (int i = 0; i < rate.Items.Count; i++)
            {
                rate.SelectedIndex = i;
                Priv.Pump(50);
                counts.Add(AllClasses.DemoSensorList.Sensor[0].Data.GetStream(2001).Value.Count);
            }
            // Rate index 0 gives raw samples, so the chart returns to the full stream.
            rate.SelectedIndex = 0;
            Assert.Equal(17, counts.Count);
            Assert.Equal(99, counts[0]);                                  // raw
            Assert.Equal(99, counts[1]);                                  // 1 min
            // 6-minute bins over the 99-minute span give 16.5, so 17 or 18 depending on where the
            // bins start.
            Assert.InRange(counts[2], 17, 18);                            // 6 min
            Assert.InRange(counts[5], 2, 3);                              // 1 h
            Assert.InRange(counts[15], 1, 2);                             // 365 days
            // 99 × 60 / 86 ≈ 69 bins.
            Assert.InRange(counts[16], 69, 71);                           // auto: 86 s bins over one day
            Assert.Equal("Ready", form.tsslStatus.Text);
        }

        [Fact]
        public void Navigation_BackAndForwardMoveTheWindowByFivePercent_FirstAndLastGoToTheEndsOfTheData()
        {
            frmDemoDisplay form = TiltXChosen();
            Click(form, "toolStripButton2_Click_1");
            DateTimePicker from = Priv.Get<DateTimePicker>(form, "dateTimePickerFrom");
            DateTimePicker to = Priv.Get<DateTimePicker>(form, "dateTimePickerTo");
            DateTime from0 = from.Value, to0 = to.Value;
            // The cast to uint drops fractions of a second from the window length before 5 % of it
            // is taken.
            TimeSpan step = TimeSpan.FromSeconds(0.05 * (uint)(to0 - from0).TotalSeconds);

            Click(form, "toolStripButton11_Click");   // <: the window and its curves move back, its length kept
            Assert.Equal(new[] { from0 - step, to0 - step }, new[] { from.Value, to.Value });
            Assert.True(PlottedValues(form).Max() < 98);   // the newest samples are now after the window
            Click(form, "toolStripButton17_Click");   // >
            Assert.Equal(new[] { from0, to0 }, new[] { from.Value, to.Value });
            Assert.Equal(98, PlottedValues(form).Max());

            // The earliest sample time, round-tripped through text to drop fractions of a second
            // as the stored DATETIME does; the picker holds local time, hence ToUniversalTime
            // below.
            DateTime first = DateTime.Parse(now.AddMinutes(-100).ToString("yyyy-MM-dd HH:mm:ss"));
            Click(form, "toolStripButton10_Click");
            Assert.Equal(first, from.Value.ToUniversalTime());
            Click(form, "toolStripButton18_Click");
            // The latest sample, i = 99, lies 99 minutes after the first.
            Assert.Equal(first.AddMinutes(99), to.Value.ToUniversalTime());
            Assert.Equal(98, PlottedValues(form).Max());
        }

        [Fact]
        public void StatusTab_LatestStatusListsEachAlertsNewestRow_AndShowLogsListsThatAlertsLog()
        {
            string hourAgo = now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), twoHoursAgo = now.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss");
            // Alert 7 has status 1 two hours ago and status 2 an hour ago; alert 8, on
            // 05-0A-05-0D, has status 0 an hour ago.
            TestAccountDb.Exec("INSERT INTO `" + User + "`.AlertStatus (idAlert,DeviceID,SiteID,Quantity,Status,AlertType,LastUpdateTime) VALUES " +
                "(7," + 0x050A050B + "," + 0x5A5B + ",2001,1,1,'" + twoHoursAgo + "'),(7," + 0x050A050B + "," + 0x5A5B + ",2001,2,1,'" + hourAgo + "')," +
                "(8," + 0x050A050D + "," + 0x5A5B + ",2001,0,3,'" + hourAgo + "')");
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            Assert.Contains(Priv.Get<TabPage>(form, "tabPageStatus"), Priv.Get<TabControl>(form, "tcMainPanel").TabPages.Cast<TabPage>());
            Assert.True(Priv.Get<Button>(form, "buttonUpdatestatus").Enabled);

            Click(form, "button1_Click_5");   // Latest Status
            var grid = Priv.Get<DataGridView>(form, "dataGridViewStatus");
            // Latest Status keeps the newest row of each alert: status 2 shows as "HIGH WARNING"
            // and status 0 as "Normal". The rows are sorted so that their display order does not
            // matter.
            Assert.Equal(new[] { "7 HIGH WARNING", "8 Normal" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells["idAlert"].Value + " " + r.Cells["Status"].Value).OrderBy(x => x));

            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => "7".Equals(Convert.ToString(r.Cells["idAlert"].Value))).Cells[0];
            Click(form, "buttonShowStatusLogs_Click");
            // Both log rows of alert 7, newest first: status 2, then status 1 as "VERY HIGH
            // ALERT".
            Assert.Equal(new[] { "7 HIGH WARNING", "7 VERY HIGH ALERT" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells["idAlert"].Value + " " + r.Cells["Status"].Value));
        }

        [Fact]
        public void QueryTab_RefreshListsTheRawRows_PacketLossRatio_AndClear()
        {
            frmDemoDisplay form = TiltXChosen();
            Assert.False(Priv.Get<ComboBox>(form, "cmbxCalculation").Visible);   // Admin only
            Click(form, "btnQueryRefresh_Click");
            var table = Priv.Get<DataGridView>(form, "dgvGeneralTable");
            Assert.Equal(99, Rows(table).Count);
            // The query shows raw values: the last row is i = 99, 100 × 99 = 9900.
            Assert.Equal("9900", table.Rows[98].Cells[1].Value.ToString());

            Priv.Get<ComboBox>(form, "cmbxCalculation").SelectedIndex = 0;
            // One SeqNo lost out of the 100 expected (0 to 99) gives 0.01, formatted with the
            // current culture as the label text is.
            Assert.Equal((1.0 / 100).ToString(), Priv.Get<Label>(form, "lblCalculationResult").Text);   // SeqNo 50 lost of 100

            Click(form, "btnQueryClear_Click");
            Assert.Equal(0, table.RowCount);
            Assert.Equal("Table cleared!", Priv.Get<Label>(form, "btnQueryReportText").Text);
        }

        [Fact]
        public void ADeviceWithNoDataInTheRange_GetsNoStreamAndNoSampleTimes()
        {
            frmDemoDisplay form = TiltXChosen();
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(Empty);
            uint did = AllClasses.DemoSensorList.Sensor[indx].Info.DID;
            // The empty device's table has no rows, so the fill returns false.
            Assert.False(MyDataBaseAccess.FillDataForOneDeviceFromDataBase(did, now.AddDays(-1), now, 2001));
            Assert.Empty(AllClasses.DemoSensorList.Sensor[indx].Data.GetStream(2001).Value);
            Assert.False(MyDataBaseAccess.FindTheDateTimeOfLatestSampleFromDataBase_in_UTC(AllClasses.DemoSensorList.Sensor[indx]).Valid);
            Assert.False(MyDataBaseAccess.FindTheDateTimeOfEarliestSampleFromDataBase_in_UTC(AllClasses.DemoSensorList.Sensor[indx]).Valid);
            // The Tilt A samples are older than this range.
            Assert.False(MyDataBaseAccess.FillDataForOneDeviceFromDataBase(0x050A050B, now.AddHours(1), now.AddHours(2), 2001));
        }

        [Fact]
        public void Plot_CorrectsForTheTemperatureBetweenItsSamples_AndSkipsTheOddAccelerometerDuplicates()
        {
            // Temperature every 10 minutes, rising 2 a sample; Tilt X corrected by 1 per degree. An accelerometer
            // stream whose odd sequence numbers are duplicates.
            var temperatures = new List<string>();
            // k = 0 to 9 at now − 100 + 10k minutes, with value 20 + 2k.
            for (int k = 0; k < 10; k++)
                temperatures.Add("('" + Time(now.AddMinutes(10 * k - 100)) + "'," + (20 + 2 * k) + "," + k + ",0)");
            // The TempCalib row corrects 2001 from 3002 with COF 1 and DOF 0. M3 = 3001 gives Tilt
            // A an accelerometer quantity, whose samples 10 to 40 carry SeqNo 1 to 4 from now − 4
            // to now − 1 minute.
            TestAccountDb.Exec("INSERT INTO `" + User + "`.TempCalib (DID,Time,DataFormat,COF,DOF,SRC_DF) VALUES ('" + Tilt + "',UTC_TIMESTAMP(),2001,1,0,3002);" +
                "UPDATE `" + User + "`.Info SET M3=3001 WHERE DID='" + Tilt + "';" +
                "INSERT INTO Data_5A5B.`Data.050A050B.5A5B.3002` VALUES " + string.Join(",", temperatures) + ";" +
                "CREATE TABLE Data_5A5B.`Data.050A050B.5A5B.3001` LIKE Data_5A5B.`Data.050A050B.5A5B.2001`;" +
                "INSERT INTO Data_5A5B.`Data.050A050B.5A5B.3001` VALUES ('" + Time(now.AddMinutes(-4)) + "',10,1,0),('" +
                Time(now.AddMinutes(-3)) + "',20,2,0),('" + Time(now.AddMinutes(-2)) + "',30,3,0),('" + Time(now.AddMinutes(-1)) + "',40,4,0)");
            TiltXChosen();
            AllClasses.DeviceClass tilt = AllClasses.DemoSensorList.Sensor[AllClasses.DemoSensorList.GetSensorIndxFromHexID(Tilt)];

            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromDataBase(tilt.Info.DID, now.AddDays(-1), now, 2001));
            AllClasses.QuantityDataStream tiltX = tilt.Data.GetStream(2001);
            // Sample i = 25 lies at now − 75 minutes with raw value 2500; the temperatures at −80
            // (24) and −70 (26) interpolate to 25, so the value becomes 2500 − 1 × 25.
            int at25 = tiltX.Time.IndexOf(DateTime.Parse(Time(now.AddMinutes(-75))));
            Assert.Equal(2500 - 25, tiltX.Value[at25]);   // halfway between the temperatures 24 and 26

            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromDataBase(tilt.Info.DID, now.AddDays(-1), now, 3001));
            // SeqNo 2 and 4 are kept; the odd SeqNo 1 and 3 are dropped.
            Assert.Equal(new[] { 20, 40 }, tilt.Data.GetStream(3001).Value);
            Assert.Equal(new[] { Time(now.AddMinutes(-3)), Time(now.AddMinutes(-1)) }, tilt.Data.GetStream(3001).Time.Select(Time));
        }

        [Fact]
        public void Displacement_FromAccelerometerStreamsOfUnequalLength_AndInfoOfADeviceWithNineQuantities()
        {
            const string Joint = "05-0A-05-0F";
            // Joint E has nine quantities M1 to M9, with COF9 = 0.5. Only the first three formats
            // get tables: 18002 and 18003 with three rows each, 18004 with two.
            TestAccountDb.Exec("INSERT INTO `" + User + "`.Info (DID,TTL,TYP,STT,SID,M1,M2,M3,M4,M5,M6,M7,M8,M9,COF9) VALUES ('" + Joint +
                "','Joint E','Tilt',1,'5A-5B',18002,18003,18004,18005,18007,2001,3002,1,3001,0.5);" +
                "CREATE TABLE Data_5A5B.`Data.050A050F.5A5B.18002` LIKE Data_5A5B.`Data.050A050B.5A5B.2001`;" +
                "CREATE TABLE Data_5A5B.`Data.050A050F.5A5B.18003` LIKE Data_5A5B.`Data.050A050B.5A5B.2001`;" +
                "CREATE TABLE Data_5A5B.`Data.050A050F.5A5B.18004` LIKE Data_5A5B.`Data.050A050B.5A5B.2001`;" +
                "INSERT INTO Data_5A5B.`Data.050A050F.5A5B.18002` VALUES ('" + Time(now.AddMinutes(-3)) + "',2048,1,0),('" + Time(now.AddMinutes(-2)) + "',2048,2,0),('" + Time(now.AddMinutes(-1)) + "',2048,3,0);" +
                "INSERT INTO Data_5A5B.`Data.050A050F.5A5B.18003` VALUES ('" + Time(now.AddMinutes(-3)) + "',2048,1,0),('" + Time(now.AddMinutes(-2)) + "',2048,2,0),('" + Time(now.AddMinutes(-1)) + "',2048,3,0);" +
                "INSERT INTO Data_5A5B.`Data.050A050F.5A5B.18004` VALUES ('" + Time(now.AddMinutes(-3)) + "',1024,1,0),('" + Time(now.AddMinutes(-2)) + "',1024,2,0)");
            TiltXChosen();
            uint joint = 0x050A050F;
            AllClasses.DeviceClass device = AllClasses.DemoSensorList.Sensor[AllClasses.DemoSensorList.GetSensorIndxFromDecID(joint)];

            // A Z row is missing: X and Z pair up where both have a row, and Y where X has a displacement.
            Assert.True(MyDataBaseAccess.FillDataForOneDeviceFromDataBase(joint, now.AddDays(-1), now, 18007));
            // Two values each, since 18004 has only two rows.
            Assert.Equal(2, device.Data.GetStream(18005).Value.Count);
            Assert.Equal(2, device.Data.GetStream(18007).Value.Count);

            MyDataBaseAccess.FillInfoForOneDeviceFromDataBase(joint);
            // Slot 8 holds M9 = 3001.
            Assert.Equal(3001u, device.Info.Sync_DataFormat[8]);
            Assert.Equal(0.5, device.Data.Stream[8].Coef);

            // The site loaders add the site's active devices after those already listed and fill the ones they add:
            // from the Info table's ten slots, and from the distinct formats of the Data table.
            int listed = AllClasses.DemoSensorList.Sensor.Count;
            MyDataBaseAccess.QueryTheSensorQuantityFromInfoTable("5A-5B");
            // The three active devices of 5A-5B are added again (Strain B is inactive), with Joint
            // E as the third.
            Assert.Equal(listed + 3, AllClasses.DemoSensorList.Sensor.Count);
            // The tenth slot is 0 because the Info row sets no tenth quantity.
            Assert.Equal(new uint[] { 18002, 18003, 18004, 18005, 18007, 2001, 3002, 1, 3001, 0 }, AllClasses.DemoSensorList.Sensor[listed + 2].Info.Sync_DataFormat);
            // Two rows for Joint E go into brimedex.Data, format 18003 first, then 18002.
            TestAccountDb.Exec("INSERT INTO brimedex.Data VALUES (" + 0x5A5B + "," + joint + ",1,UTC_TIMESTAMP(),18003,5),(" + 0x5A5B + "," + joint + ",2,UTC_TIMESTAMP(),18002,5)");
            // finally removes these rows even if the loader throws, since Dispose drops only
            // Data_5A5B and the account database.
            try
            {
                MyDataBaseAccess.QueryTheSensorQuantityFromData("5A-5B");
            }
            finally
            {
                TestAccountDb.Exec("DELETE FROM brimedex.Data WHERE DeviceID=" + joint);
            }
            // The Data-table loader appends three more devices.
            Assert.Equal(listed + 6, AllClasses.DemoSensorList.Sensor.Count);
            // Joint E's formats come from the Data rows alone, 18002 before 18003 despite the
            // insertion order, with all other slots zero.
            Assert.Equal(new uint[] { 18002, 18003, 0, 0, 0, 0, 0, 0, 0, 0 }, AllClasses.DemoSensorList.Sensor[listed + 5].Info.Sync_DataFormat);
        }

        [Fact]
        public void AlertThatTheServerRefuses_IsReportedInTheStatusBar()
        {
            frmDemoDisplay form = SignedIn();
            // An e-mail address longer than its column, and a delete on a table that is gone.
            MyDataBaseAccess.AddAlert2InServer("(Email1) VALUES ('" + new string('a', 101) + "@example.org')");
            Assert.Contains("Email1", form.tsslStatus.Text);
            // With the Alert table gone, the delete below fails.
            TestAccountDb.Exec("DROP TABLE `" + User + "`.Alert");
            MyDataBaseAccess.DeleteAlertInserver(new AllClasses.DeviceStausSummary { DeviceID = 0x050A050B, SiteID = 0x5A5B, Quantity = 2001 });
            Assert.Contains("Alert", form.tsslStatus.Text);
        }

        [Fact]
        public void ExportSensorList_WritesANewXmlFile_AndAppendAddsAnotherSite()
        {
            // A unique temporary path, so that runs never share a file.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N") + ".xml");
            frmDemoDisplay form = SignedIn();
            Priv.Get<RadioButton>(form, "rbServer").Checked = true;
            Priv.Pump(100);
            // The file dialog that the menu item opens receives this path.
            fileToChoose = file;
            Click(form, "newToolStripMenuItem_Click");
            var ds = new System.Data.DataSet();
            ds.ReadXml(file);
            // The two active devices of 5A-5B.
            Assert.Equal(new[] { Tilt, Empty }, ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["DID"].ToString()));

            Priv.Get<ComboBox>(form, "cmbxSiteID").SelectedIndex = 1;
            Priv.Pump(100);
            Click(form, "appendToolStripMenuItem_Click");
            ds = new System.Data.DataSet();
            ds.ReadXml(file);
            // After the append, the other site's device comes first, followed by the rows already
            // in the file.
            Assert.Equal(new[] { "05-0A-05-0E", Tilt, Empty }, ds.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["DID"].ToString()));
            System.IO.File.Delete(file);
        }

        [Fact]
        public void SourceServer_OpensTheServerSettings_AndSignsOut()
        {
            frmDemoDisplay form = SignedIn();
            Click(form, "ServerToolStripMenuItem_Click");
            // The settings window stays open, and opening it has signed the account out.
            Assert.Contains(Application.OpenForms.All(), f => f is NSLoginConfig.frmLoginConfig && f.Visible);
            Assert.Equal("Sign In", Priv.Get<Label>(form, "lblSignInOut").Text);
            Assert.Equal("", frmDemoDisplay.Constants.Account.USERNAME);
            Assert.False(Priv.Get<RadioButton>(form, "rbServer").Enabled);
        }
    }

    static class FormsExtensions
    {
        public static IEnumerable<Form> All(this FormCollection forms)
        {
            // Callers close or dispose forms while looping, so the collection is copied into a new
            // list before they walk it.
            var list = new List<Form>();
            foreach (Form f in forms)
                list.Add(f);
            return list;
        }
    }
}
