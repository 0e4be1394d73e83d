/*
 * Opens the Device Properties, Accounts, Registration, alert and remote configuration dialogs and
 * calls their handlers by name. Results are checked in a MySQL database named dialogs_t, reached
 * through TestAccountDb. The constructor seeds that database with one administrator account and
 * one device with two quantities on site AA-BB. It also replaces the static sign-in account with
 * one allowed on that site. Every dialog opened through Open is kept in a list so Dispose can
 * dispose it; after that, the saved account is put back and the database is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NSAccounts;
using NSDataBaseAccess;
using NSDemoDisplay;
using NSDeviceProperties;
using NSLogin;
using NSRegistration;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// The dialogs of the Device, Accounts and Help menus, each through its own handlers, signed in
    /// to a throw-away account database (as frmLogin leaves the account after Sign In).
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Serves as the database name, the seeded user name and the prefix of the second account
        /// made in the sign-up test.
        /// </summary>
        const string Db = "dialogs_t";
        readonly TestAccountDb account;
        /// <summary>
        /// The static sign-in account that was in place before the test, restored by Dispose.
        /// </summary>
        readonly frmAccounts.Account_C saved;
        readonly List<Form> forms = new List<Form>();

        public DialogTests()
        {
            account = new TestAccountDb(Db);
            // Device 0A-0B-0C-0D has formats 2001 and 3002 in slots M1 and M2, with coefficients
            // 0.01 and 1 and zero offsets. The properties grid shows these as its two rows.
            TestAccountDb.Exec("USE `" + Db + "`; " +
                "INSERT INTO Accounts (UserName, Password, SID, SIDName, AccountType) VALUES ('" + Db + "', 'pw', 'AA-BB', 'North', 'Administrator');" +
                "INSERT INTO Info (DID, TTL, DES, TYP, STT, SID, FirmVer, M1, COF1, DOF1, M2, COF2, DOF2) " +
                "VALUES ('0A-0B-0C-0D', 'Tilt one', 'pier', 'Tilt', 1, 'AA-BB', 2, 2001, 0.01, 0, 3002, 1, 0);");
            saved = frmLogin.Variables.Account;
            var signed = new frmAccounts.Account_C { USERNAME = Db, PASSWORD = "pw" };
            // The account lists only site AA-BB, so every dialog that is given this account sees
            // that one site.
            signed.AllowedSiteIDs.Add(new MyDataBaseAccess.SiteInfo { SiteID = "AA-BB", SiteName = "North", AccountType = "Administrator" });
            frmLogin.Variables.Account = signed;
        }

        public void Dispose()
        {
            foreach (Form f in forms)
                f.Dispose();
            frmLogin.Variables.Account = saved;
            account.Dispose();
        }

        /// <summary>
        /// Shows the form and pumps, so its Load handler has run before the test reads controls.
        /// The form is remembered so Dispose can dispose it.
        /// </summary>
        T Open<T>(T form) where T : Form
        {
            forms.Add(form);
            form.Show();
            Priv.Pump(100);
            return form;
        }

        /// <summary>
        /// Unlike the chart tests, this passes the form itself as the sender.
        /// </summary>
        static void Click(Form form, string handler)
        {
            Priv.Call(form, handler, form, EventArgs.Empty);
        }

        static string Text(Form form, string control)
        {
            object c = Priv.Get<object>(form, control);
            // Some status labels are tool strip items, which are not controls, so both kinds are
            // read here.
            return c is ToolStripItem ? ((ToolStripItem)c).Text : ((Control)c).Text;
        }

        static void Type(Form form, string control, string text)
        {
            Priv.Get<Control>(form, control).Text = text;
        }

        frmDeviceProperties OpenDeviceProperties()
        {
            // The remote source is selected before the dialog is built, so the test runs in the
            // remote session, with the device and site given in the argument.
            frmDemoDisplay.Variables.SelectedDataSource = frmDemoDisplay.Constants.REMOTE_DATA_SOURCE;
            var arg = new frmDeviceProperties.DevicePropertiesInputArg
            {
                USERNAME = Db, DeviceID_hex = "0A-0B-0C-0D", SiteID_hex = "AA-BB", OnlineMode = true, OnlineModeEnable = true,
                From = DateTime.Now.AddDays(-1), To = DateTime.Now
            };
            return Open(new frmDeviceProperties(arg));
        }

        [Fact]
        public void DeviceProperties_ShowsTheServerRowAndSavesNameAndCalibrationAnsweringYes()
        {
            var form = OpenDeviceProperties();
            Assert.Equal("Tilt one", Text(form, "txtName"));
            DataGridView grid = Priv.Get<DataGridView>(form, "dgvQuantities");
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("2001", grid.Rows[0].Cells["colDataFormat"].Value);

            Type(form, "txtName", "Tilt renamed");
            // The first row is data format 2001, so its coefficient is stored as COF1.
            grid.Rows[0].Cells["colCoef"].Value = "0.5";
            Click(form, "btnSave_Click");

            Assert.Equal(DialogResult.Yes, form.DialogResult);
            Assert.Equal("Tilt renamed", TestAccountDb.Scalar("SELECT TTL FROM `" + Db + "`.Info WHERE DID='0A-0B-0C-0D'"));
            Assert.Equal(0.5, Convert.ToDouble(TestAccountDb.Scalar("SELECT COF1 FROM `" + Db + "`.Info WHERE DID='0A-0B-0C-0D'")));
        }

        [Fact]
        public void DeviceProperties_ANonNumericCoefficientOrAMissingRowSavesNothing()
        {
            var form = OpenDeviceProperties();
            // A non-numeric offset on the second row must block the whole save, the name change
            // included, and be reported in the status label.
            Priv.Get<DataGridView>(form, "dgvQuantities").Rows[1].Cells["colOffset"].Value = "abc";
            Type(form, "txtName", "never");
            Click(form, "btnSave_Click");
            Assert.NotEqual(DialogResult.Yes, form.DialogResult);
            Assert.Contains("must be numbers", Text(form, "lblStatus"));

            // With the Info row deleted the dialog has nothing to update, and the save reports
            // that instead.
            TestAccountDb.Exec("DELETE FROM `" + Db + "`.Info");
            form = OpenDeviceProperties();
            Click(form, "btnSave_Click");
            Assert.NotEqual(DialogResult.Yes, form.DialogResult);
            Assert.Contains("no Info row", Text(form, "lblStatus"));
        }

        [Fact]
        public void DeviceProperties_InALocalSessionSavesToItsInfoTable()
        {
            // A GUID in the file name gives each run its own local database file.
            string file = Path.Combine(Path.GetTempPath(), "dialogs_" + Guid.NewGuid().ToString("N") + ".sdf");
            string before = MyDataBaseAccess.Variables.Local_DB_Connection_String;
            // The static local connection string points at this file and is put back in finally.
            MyDataBaseAccess.Variables.Local_DB_Connection_String = "Data Source=" + file + ";";
            try
            {
                File.WriteAllBytes(file, new byte[0]);
                var conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
                conn.Open();
                // The tables come from the repository's LocalSession.sql script, and the Info row
                // is appended to the same command after a semicolon.
                new SqlCeCommand(File.ReadAllText(Path.Combine(TestAccountDb.RepoRoot(), "src", "Database", "LocalSession.sql")) +
                    "; INSERT INTO Info (DID, TTL, STT, SID, FirmVer, M1, COF1, DOF1) VALUES ('0A-0B-0C-0D', 'Local one', 1, 'AA-BB', 2, 2001, 0.01, 0);", conn).ExecuteNonQuery();
                conn.Close();
                frmDemoDisplay.Variables.SelectedDataSource = frmDemoDisplay.Constants.LOCAL_DATA_SOURCE;
                var form = Open(new frmDeviceProperties(new frmDeviceProperties.DevicePropertiesInputArg { DeviceID_hex = "0A-0B-0C-0D", OnlineMode = true }));
                Assert.Equal("Local one", Text(form, "txtName"));
                Type(form, "txtName", "Local renamed");
                Click(form, "btnSave_Click");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                conn.Open();
                object name = new SqlCeCommand("SELECT TTL FROM Info WHERE DID = '0A-0B-0C-0D'", conn).ExecuteScalar();
                conn.Close();
                Assert.Equal("Local renamed", name);
            }
            finally
            {
                MyDataBaseAccess.Variables.Local_DB_Connection_String = before;
                File.Delete(file);
            }
        }

        [Fact]
        public void Accounts_SignUpMakesAnAccountThatSignsIn_AndSavesTheEmailsButNeedsNameAndPassword()
        {
            const string NewUser = Db + "_new";
            var form = Open(new frmAccounts(Db, "pw"));
            // With both fields empty the add is refused with a prompt.
            Click(form, "btnAddAccount_Click");
            Assert.Equal("Enter a user name and a password.", Text(form, "lblStatus"));

            Type(form, "txtNewUserName", NewUser);
            Type(form, "txtNewPassword", "secret");
            try
            {
                Click(form, "btnAddAccount_Click");
                Assert.Equal("secret", TestAccountDb.Scalar("SELECT Password FROM `" + Db + "`.Accounts WHERE UserName='" + NewUser + "' AND SID='AA-BB'"));
                // Adding the same user a second time must not create a second row.
                Click(form, "btnAddAccount_Click");
                Assert.Equal(1L, Convert.ToInt64(TestAccountDb.Scalar("SELECT count(*) FROM `" + Db + "`.Accounts WHERE UserName='" + NewUser + "'")));

                // The new user signs in: the sign-in reads the user's own database.
                var login = Open(new frmLogin());
                Type(login, "txtUserName", NewUser);
                Type(login, "txtPassword", "secret");
                Click(login, "btnSignIn_Click");
                Assert.Equal(DialogResult.OK, login.DialogResult);
                // The new account's only site is AA-BB, the site it was created on.
                Assert.Equal(new[] { "AA-BB" }, frmLogin.Variables.Account.AllowedSiteIDs.ConvertAll(site => site.SiteID));
                Assert.Equal(0L, Convert.ToInt64(TestAccountDb.Scalar("SELECT count(*) FROM `" + NewUser + "`.Info")));   // its sensor list is empty
            }
            finally
            {
                // The new user's own database is dropped even if an assertion failed.
                TestAccountDb.Exec("DROP DATABASE IF EXISTS `" + NewUser + "`");
            }

            DataGridView grid = Priv.Get<DataGridView>(form, "dgvAccounts");
            // The grid holds the seeded account and the new one; the new one's Accounts row
            // remains after its database is dropped.
            Assert.Equal(2, grid.Rows.Count);
            // Row 0 is the seeded account, which the email query checks.
            grid.CurrentCell = grid.Rows[0].Cells["UserName"];
            Type(form, "txtEmail2", "ops@example.org");
            Click(form, "btnSaveEmails_Click");
            Assert.Equal("ops@example.org", TestAccountDb.Scalar("SELECT Email2 FROM `" + Db + "`.Accounts WHERE UserName='" + Db + "'"));
        }

        [Fact]
        public void Registration_AddsTheDeviceOnceWithItsDataFormatsAndRejectsABadID()
        {
            var form = Open(new frmRegistration(frmLogin.Variables.Account));
            // An ID with only two groups is rejected for its format.
            Type(form, "txtDeviceID", "12-34");
            Click(form, "btnRegister_Click");
            Assert.Contains("must look like", Text(form, "lblStatus"));

            // Lowercase hex is accepted; the query expects it stored in upper case.
            Type(form, "txtDeviceID", "01-02-0a-0b");
            Type(form, "txtName", "Strain 9");
            DataGridView grid = Priv.Get<DataGridView>(form, "dgvQuantities");
            // One quantity row, with data format 1 and coefficient 2, which are stored as M1 and
            // COF1.
            grid.Rows.Add("1", "2", "");
            Click(form, "btnRegister_Click");
            Assert.Equal("Strain 9", TestAccountDb.Scalar("SELECT TTL FROM `" + Db + "`.Info WHERE DID='01-02-0A-0B' AND SID='AA-BB' AND M1=1 AND COF1=2"));

            // The seeded device's ID is refused because it is already registered.
            Type(form, "txtDeviceID", "0A-0B-0C-0D");
            Click(form, "btnRegister_Click");
            Assert.Contains("already registered", Text(form, "lblStatus"));
        }

        [Fact]
        public void AlertGeneration_AddsADefinitionTheManagementListsAndDeletes()
        {
            var gen = Open(new frmAlertGeneration("AA-BB"));
            Priv.Get<ComboBox>(gen, "cmbxDeviceID1").Text = "0A-0B-0C-0D";
            // The combo text starts with the data format, and only 2001 is stored as Quantity1.
            Priv.Get<ComboBox>(gen, "cmbxQuantity1").Text = "2001 Tilt X";
            // The threshold boxes are held in a dictionary keyed by column name, and ALARM_HH_1 is
            // stored as typed.
            Priv.Get<Dictionary<string, TextBox>>(gen, "TextFields")["ALARM_HH_1"].Text = "5";
            Click(gen, "btnOK_Click");
            Assert.Equal(DialogResult.OK, gen.DialogResult);
            Assert.Equal("5", TestAccountDb.Scalar("SELECT ALARM_HH_1 FROM `" + Db + "`.AlertGen WHERE DeviceID1='0A-0B-0C-0D' AND Quantity1='2001'"));

            var mgmt = Open(new frmAlertMgmt());
            DataGridView grid = Priv.Get<DataGridView>(mgmt, "dgvAlerts");
            Assert.Equal(1, grid.Rows.Count);
            var alerts = Priv.Get<List<frmAlertGeneration.AlertGenerationParameters>>(mgmt, "Alerts");
            // DeleteAlertDefinition is static on frmAlertMgmt and removes the stored row, so the
            // table ends up empty.
            Priv.Call(typeof(frmAlertMgmt), "DeleteAlertDefinition", alerts[0]);
            Assert.Equal(0L, Convert.ToInt64(TestAccountDb.Scalar("SELECT count(*) FROM `" + Db + "`.AlertGen")));
        }

        [Fact]
        public void AlertGeneration_CancelStoresNothing()
        {
            var gen = Open(new frmAlertGeneration("AA-BB"));
            Priv.Get<ComboBox>(gen, "cmbxDeviceID1").Text = "0A-0B-0C-0D";
            // Cancel writes nothing, even with a device already chosen.
            Click(gen, "btnCancel_Click");
            Assert.Equal(DialogResult.Cancel, gen.DialogResult);
            Assert.Equal(0L, Convert.ToInt64(TestAccountDb.Scalar("SELECT count(*) FROM `" + Db + "`.AlertGen")));
        }

        [Fact]
        public void RemoteConfig_ListsEachQuantityOfTheSitesDevicesWithTheServersLatestInterval()
        {
            // Two status rows for the same device and quantity; the interval of the row with the
            // later update time, 10 minutes, is the one that must be listed.
            TestAccountDb.Exec("INSERT INTO `" + Db + "`.Status (DeviceID, SiteID, Quantity, `Interval`, LastUpdateDateTime) VALUES " +
                "(168496141, 43707, 2001, '1 hour', '2026-01-01 00:00:00'), (168496141, 43707, 2001, '10 minutes', '2026-01-02 00:00:00')");
            var form = Open(new RemoteConfig("AA-BB"));
            DataGridView grid = Priv.Get<DataGridView>(form, "dgvDevices");
            // The grid's new-row placeholder is left out of the count when it has one.
            Assert.Equal(2, grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0));
            Assert.Equal("0A-0B-0C-0D", grid.Rows[0].Cells[0].Value);
            Assert.Equal("10 minutes", grid.Rows[0].Cells["Interval"].Value);
            // The device's second format has no status rows, so its interval shows empty.
            Assert.Equal("", grid.Rows[1].Cells["Interval"].Value);
            // There are two quantity rows but only one device.
            Assert.Equal("1 device(s)", Text(form, "tsslStatus"));
        }
    }
}
