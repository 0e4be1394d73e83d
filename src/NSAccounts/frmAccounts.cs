/*
 * Manages rows of an Accounts table kept in a MySQL schema named after the signed-in user. Load
 * decides administrator rights, fills the site combo from the account held by the login form and
 * calls LoadAccounts to fill the grid. Selecting a row copies its three e-mails into the text
 * boxes, and Save e-mails writes them back for that row's user and site. Add account inserts a
 * row, then gives the new user a schema with the signed-in schema's table layouts and inserts the
 * row there. Each database action opens its own connection; errors go to the status label and the
 * local error log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using BrimeDex;
using MySql.Data.MySqlClient;
using NSDataBaseAccess;

namespace NSAccounts
{
    /// <summary>
    /// Accounts of the signed-in account's database (`&lt;user&gt;`.Accounts): lists them, adds an
    /// account for one of the sites and changes the e-mail addresses of a row. Administrators see
    /// and add every account; other users see and edit only their own rows.
    /// </summary>
    public class frmAccounts : Form
    {
        /// <summary>A signed-in account: its credentials and the sites it may see.</summary>
        public class Account_C
        {
            public string USERNAME;
            public string PASSWORD;
            public List<MyDataBaseAccess.SiteInfo> AllowedSiteIDs;

            public Account_C()
            {
                USERNAME = "";
                PASSWORD = "";
                AllowedSiteIDs = new List<MyDataBaseAccess.SiteInfo>();
            }
        }

        public static class Constants
        {
            /// <summary>
            /// These strings are both the entries of the type combo and the AccountType values
            /// written to rows; the check on Load compares them with ordinal, case-sensitive
            /// equality.
            /// </summary>
            public const string AdministratorAccountType = "Administrator";
            public const string UserAccountType = "User";
        }

        /// <summary>
        /// Used as the schema name and, for non-administrators, as the filter on the UserName and
        /// Password columns.
        /// </summary>
        private string UserName;
        private string Password;
        /// <summary>
        /// Set on Load; it decides whether the grid shows all rows and whether the add-account
        /// group is enabled.
        /// </summary>
        private bool IsAdministrator;

        private DataGridView dgvAccounts;
        private GroupBox gbEmails;
        private Label lblEmail1;
        private Label lblEmail2;
        private Label lblEmail3;
        private TextBox txtEmail1;
        private TextBox txtEmail2;
        private TextBox txtEmail3;
        private Button btnSaveEmails;
        private GroupBox gbAddAccount;
        private Label lblNewUserName;
        private TextBox txtNewUserName;
        private Label lblNewPassword;
        private TextBox txtNewPassword;
        private Label lblNewSite;
        private ComboBox cmbxNewSite;
        private Label lblNewAccountType;
        private ComboBox cmbxNewAccountType;
        private Button btnAddAccount;
        private Button btnClose;
        private Label lblStatus;

        public frmAccounts(string username, string password)
        {
            // Null becomes empty so that Load can detect a missing sign-in by checking Length.
            UserName = username ?? "";
            Password = password ?? "";
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dgvAccounts = new System.Windows.Forms.DataGridView();
            this.gbEmails = new System.Windows.Forms.GroupBox();
            this.lblEmail1 = new System.Windows.Forms.Label();
            this.lblEmail2 = new System.Windows.Forms.Label();
            this.lblEmail3 = new System.Windows.Forms.Label();
            this.txtEmail1 = new System.Windows.Forms.TextBox();
            this.txtEmail2 = new System.Windows.Forms.TextBox();
            this.txtEmail3 = new System.Windows.Forms.TextBox();
            this.btnSaveEmails = new System.Windows.Forms.Button();
            this.gbAddAccount = new System.Windows.Forms.GroupBox();
            this.lblNewUserName = new System.Windows.Forms.Label();
            this.txtNewUserName = new System.Windows.Forms.TextBox();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.txtNewPassword = new System.Windows.Forms.TextBox();
            this.lblNewSite = new System.Windows.Forms.Label();
            this.cmbxNewSite = new System.Windows.Forms.ComboBox();
            this.lblNewAccountType = new System.Windows.Forms.Label();
            this.cmbxNewAccountType = new System.Windows.Forms.ComboBox();
            this.btnAddAccount = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.gbEmails.SuspendLayout();
            this.gbAddAccount.SuspendLayout();
            this.SuspendLayout();
            //
            // dgvAccounts
            //
            this.dgvAccounts.AllowUserToAddRows = false;
            this.dgvAccounts.AllowUserToDeleteRows = false;
            this.dgvAccounts.Location = new System.Drawing.Point(12, 12);
            this.dgvAccounts.MultiSelect = false;
            this.dgvAccounts.Name = "dgvAccounts";
            this.dgvAccounts.ReadOnly = true;
            this.dgvAccounts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAccounts.Size = new System.Drawing.Size(660, 220);
            this.dgvAccounts.SelectionChanged += new System.EventHandler(this.dgvAccounts_SelectionChanged);
            //
            // gbEmails
            //
            this.gbEmails.Controls.Add(this.lblEmail1);
            this.gbEmails.Controls.Add(this.txtEmail1);
            this.gbEmails.Controls.Add(this.lblEmail2);
            this.gbEmails.Controls.Add(this.txtEmail2);
            this.gbEmails.Controls.Add(this.lblEmail3);
            this.gbEmails.Controls.Add(this.txtEmail3);
            this.gbEmails.Controls.Add(this.btnSaveEmails);
            this.gbEmails.Location = new System.Drawing.Point(12, 240);
            this.gbEmails.Name = "gbEmails";
            this.gbEmails.Size = new System.Drawing.Size(326, 140);
            this.gbEmails.Text = "E-mails of the selected account";
            //
            // lblEmail1
            //
            this.lblEmail1.AutoSize = true;
            this.lblEmail1.Location = new System.Drawing.Point(8, 24);
            this.lblEmail1.Text = "E-mail 1:";
            //
            // txtEmail1
            //
            this.txtEmail1.Location = new System.Drawing.Point(72, 21);
            this.txtEmail1.Size = new System.Drawing.Size(240, 20);
            //
            // lblEmail2
            //
            this.lblEmail2.AutoSize = true;
            this.lblEmail2.Location = new System.Drawing.Point(8, 50);
            this.lblEmail2.Text = "E-mail 2:";
            //
            // txtEmail2
            //
            this.txtEmail2.Location = new System.Drawing.Point(72, 47);
            this.txtEmail2.Size = new System.Drawing.Size(240, 20);
            //
            // lblEmail3
            //
            this.lblEmail3.AutoSize = true;
            this.lblEmail3.Location = new System.Drawing.Point(8, 76);
            this.lblEmail3.Text = "E-mail 3:";
            //
            // txtEmail3
            //
            this.txtEmail3.Location = new System.Drawing.Point(72, 73);
            this.txtEmail3.Size = new System.Drawing.Size(240, 20);
            //
            // btnSaveEmails
            //
            this.btnSaveEmails.Location = new System.Drawing.Point(212, 103);
            this.btnSaveEmails.Size = new System.Drawing.Size(100, 23);
            this.btnSaveEmails.Text = "Save e-mails";
            this.btnSaveEmails.Click += new System.EventHandler(this.btnSaveEmails_Click);
            //
            // gbAddAccount
            //
            this.gbAddAccount.Controls.Add(this.lblNewUserName);
            this.gbAddAccount.Controls.Add(this.txtNewUserName);
            this.gbAddAccount.Controls.Add(this.lblNewPassword);
            this.gbAddAccount.Controls.Add(this.txtNewPassword);
            this.gbAddAccount.Controls.Add(this.lblNewSite);
            this.gbAddAccount.Controls.Add(this.cmbxNewSite);
            this.gbAddAccount.Controls.Add(this.lblNewAccountType);
            this.gbAddAccount.Controls.Add(this.cmbxNewAccountType);
            this.gbAddAccount.Controls.Add(this.btnAddAccount);
            this.gbAddAccount.Location = new System.Drawing.Point(346, 240);
            this.gbAddAccount.Name = "gbAddAccount";
            this.gbAddAccount.Size = new System.Drawing.Size(326, 140);
            this.gbAddAccount.Text = "Sign up a new account";
            //
            // lblNewUserName
            //
            this.lblNewUserName.AutoSize = true;
            this.lblNewUserName.Location = new System.Drawing.Point(8, 24);
            this.lblNewUserName.Text = "User name:";
            //
            // txtNewUserName
            //
            this.txtNewUserName.Location = new System.Drawing.Point(96, 21);
            this.txtNewUserName.Size = new System.Drawing.Size(216, 20);
            //
            // lblNewPassword
            //
            this.lblNewPassword.AutoSize = true;
            this.lblNewPassword.Location = new System.Drawing.Point(8, 50);
            this.lblNewPassword.Text = "Password:";
            //
            // txtNewPassword
            //
            this.txtNewPassword.Location = new System.Drawing.Point(96, 47);
            this.txtNewPassword.Size = new System.Drawing.Size(216, 20);
            this.txtNewPassword.UseSystemPasswordChar = true;
            //
            // lblNewSite
            //
            this.lblNewSite.AutoSize = true;
            this.lblNewSite.Location = new System.Drawing.Point(8, 76);
            this.lblNewSite.Text = "Site:";
            //
            // cmbxNewSite
            //
            this.cmbxNewSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxNewSite.Location = new System.Drawing.Point(96, 73);
            this.cmbxNewSite.Size = new System.Drawing.Size(216, 21);
            //
            // lblNewAccountType
            //
            this.lblNewAccountType.AutoSize = true;
            this.lblNewAccountType.Location = new System.Drawing.Point(8, 106);
            this.lblNewAccountType.Text = "Type:";
            //
            // cmbxNewAccountType
            //
            this.cmbxNewAccountType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxNewAccountType.Items.AddRange(new object[] { Constants.UserAccountType, Constants.AdministratorAccountType });
            this.cmbxNewAccountType.Location = new System.Drawing.Point(96, 103);
            this.cmbxNewAccountType.Size = new System.Drawing.Size(110, 21);
            this.cmbxNewAccountType.SelectedIndex = 0;
            //
            // btnAddAccount
            //
            this.btnAddAccount.Location = new System.Drawing.Point(212, 102);
            this.btnAddAccount.Size = new System.Drawing.Size(100, 23);
            this.btnAddAccount.Text = "Add account";
            this.btnAddAccount.Click += new System.EventHandler(this.btnAddAccount_Click);
            //
            // btnClose
            //
            this.btnClose.Location = new System.Drawing.Point(597, 390);
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // lblStatus
            //
            this.lblStatus.Location = new System.Drawing.Point(12, 394);
            this.lblStatus.Size = new System.Drawing.Size(490, 20);
            //
            // frmAccounts
            //
            this.ClientSize = new System.Drawing.Size(684, 424);
            this.Controls.Add(this.dgvAccounts);
            this.Controls.Add(this.gbEmails);
            this.Controls.Add(this.gbAddAccount);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmAccounts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Accounts";
            this.Load += new System.EventHandler(this.frmAccounts_Load);
            this.gbEmails.ResumeLayout(false);
            this.gbEmails.PerformLayout();
            this.gbAddAccount.ResumeLayout(false);
            this.gbAddAccount.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>`schema`.Accounts, the schema being the signed-in user name.</summary>
        private string AccountsTable()
        {
            return MyDataBaseAccess.QuoteMySqlIdentifier(UserName) + ".Accounts";
        }

        private void frmAccounts_Load(object sender, EventArgs e)
        {
            // With no user name there is no schema to query, so both edit groups are disabled and
            // the grid stays empty.
            if (UserName.Length == 0)
            {
                lblStatus.Text = "Sign in first.";
                gbEmails.Enabled = false;
                gbAddAccount.Enabled = false;
                return;
            }

            // There are two ways to count as administrator. One is the user name Admin in any
            // letter case; the other is any allowed site whose account type is exactly
            // Administrator.
            IsAdministrator = UserName.Equals("Admin", StringComparison.OrdinalIgnoreCase);
            frmAccounts.Account_C Signed = NSLogin.frmLogin.Variables.Account;
            cmbxNewSite.Items.Clear();
            if (Signed != null)
            {
                // One item is added per site, in list order, so combo index i means
                // AllowedSiteIDs[i]. btnAddAccount_Click relies on this mapping.
                foreach (MyDataBaseAccess.SiteInfo site in Signed.AllowedSiteIDs)
                {
                    if (site.AccountType == Constants.AdministratorAccountType)
                        IsAdministrator = true;
                    cmbxNewSite.Items.Add(site.SiteID + " " + site.SiteName);
                }
            }
            // Without a signed-in account the site list stays empty, so adding stops at the Select
            // a site check.
            if (cmbxNewSite.Items.Count > 0)
                cmbxNewSite.SelectedIndex = 0;

            gbAddAccount.Enabled = IsAdministrator;
            LoadAccounts();
        }

        private void LoadAccounts()
        {
            try
            {
                using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
                {
                    conn.Open();
                    string query = "select UserName, SID, SIDName, AccountType, Email1, Email2, Email3, Enable from " + AccountsTable();
                    // Non-administrators get only the rows whose user name and password both match
                    // theirs; STRCMP returns 0 when the two strings are equal.
                    if (!IsAdministrator)
                        query += " where STRCMP(UserName,@UserName)=0 and STRCMP(Password,@Password)=0";
                    query += " order by UserName, SID";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        if (!IsAdministrator)
                        {
                            cmd.Parameters.AddWithValue("@UserName", UserName);
                            cmd.Parameters.AddWithValue("@Password", Password);
                        }
                        DataTable table = new DataTable();
                        using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                        {
                            adapter.Fill(table);
                        }
                        // Assigning a new table replaces the grid's columns and rows. CellText
                        // looks cells up by the column names in this select.
                        dgvAccounts.DataSource = table;
                    }
                }
                // AllowUserToAddRows is off, so Rows.Count holds only data rows; for example, 4
                // fetched rows give "4 account row(s)."
                lblStatus.Text = dgvAccounts.Rows.Count + " account row(s).";
            }
            catch (Exception ex)
            {
                // Any failure, in connecting or in the query, leaves the earlier grid contents in
                // place and shows the message.
                lblStatus.Text = ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmAccounts.cs@LoadAccounts");
            }
        }

        private DataGridViewRow SelectedRow()
        {
            // A full-row selection is preferred; otherwise the row of the current cell is used,
            // and null is returned when neither exists.
            if (dgvAccounts.SelectedRows.Count > 0)
                return dgvAccounts.SelectedRows[0];
            if (dgvAccounts.CurrentRow != null)
                return dgvAccounts.CurrentRow;
            return null;
        }

        private static string CellText(DataGridViewRow row, string column)
        {
            object value = row.Cells[column].Value;
            // Database NULL and an empty cell both map to an empty string, so the text boxes never
            // receive null.
            return (value == null || value == DBNull.Value) ? "" : value.ToString();
        }

        private void dgvAccounts_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = SelectedRow();
            if (row == null)
                return;
            txtEmail1.Text = CellText(row, "Email1");
            txtEmail2.Text = CellText(row, "Email2");
            txtEmail3.Text = CellText(row, "Email3");
        }

        private void btnSaveEmails_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = SelectedRow();
            if (row == null)
            {
                lblStatus.Text = "Select an account row first.";
                return;
            }
            // The key values come from the grid row, not from the signed-in user, so an
            // administrator edits the chosen user's row.
            string RowUser = CellText(row, "UserName");
            string RowSite = CellText(row, "SID");
            try
            {
                using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
                {
                    conn.Open();
                    // Updates every row with that user and site. The text is stored trimmed, so a
                    // blank box stores an empty string.
                    string query = "update " + AccountsTable() + " set Email1=@Email1, Email2=@Email2, Email3=@Email3 where STRCMP(UserName,@UserName)=0 and STRCMP(SID,@SID)=0";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@Email1", txtEmail1.Text.Trim());
                        cmd.Parameters.AddWithValue("@Email2", txtEmail2.Text.Trim());
                        cmd.Parameters.AddWithValue("@Email3", txtEmail3.Text.Trim());
                        cmd.Parameters.AddWithValue("@UserName", RowUser);
                        cmd.Parameters.AddWithValue("@SID", RowSite);
                        cmd.ExecuteNonQuery();
                    }
                }
                // The status is set after the reload so that the saved message replaces the row
                // count written by LoadAccounts.
                LoadAccounts();
                lblStatus.Text = "E-mails of " + RowUser + " for site " + RowSite + " saved.";
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmAccounts.cs@btnSaveEmails_Click");
            }
        }

        private void btnAddAccount_Click(object sender, EventArgs e)
        {
            string NewUser = txtNewUserName.Text.Trim();
            string NewPassword = txtNewPassword.Text;
            // The user name is trimmed, but the password is kept exactly as typed.
            if (NewUser.Length == 0 || NewPassword.Length == 0)
            {
                lblStatus.Text = "Enter a user name and a password.";
                return;
            }
            if (cmbxNewSite.SelectedIndex < 0)
            {
                lblStatus.Text = "Select a site.";
                return;
            }
            // Maps the combo index back to the site list that Load used to build the combo.
            MyDataBaseAccess.SiteInfo Site = NSLogin.frmLogin.Variables.Account.AllowedSiteIDs[cmbxNewSite.SelectedIndex];

            try
            {
                using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
                {
                    conn.Open();
                    // Refuses a second row for the same user and site. For example, if user A
                    // already has site 5, adding A for site 5 stops here, while A for site 6 goes
                    // on.
                    using (MySqlCommand check = new MySqlCommand("select count(*) from " + AccountsTable() + " where STRCMP(UserName,@UserName)=0 and STRCMP(SID,@SID)=0", conn))
                    {
                        check.Parameters.AddWithValue("@UserName", NewUser);
                        check.Parameters.AddWithValue("@SID", Site.SiteID);
                        if (Convert.ToInt64(check.ExecuteScalar()) > 0)
                        {
                            lblStatus.Text = "This user already has an account for site " + Site.SiteID + ".";
                            return;
                        }
                    }

                    // The new row starts enabled (Enable 1) with the account type chosen in the
                    // combo.
                    string query = "insert into " + AccountsTable() + " (UserName, Password, SID, SIDName, AccountType, Email1, Email2, Email3, Enable) values (@UserName, @Password, @SID, @SIDName, @AccountType, @Email1, @Email2, @Email3, 1)";
                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@UserName", NewUser);
                        cmd.Parameters.AddWithValue("@Password", NewPassword);
                        cmd.Parameters.AddWithValue("@SID", Site.SiteID);
                        cmd.Parameters.AddWithValue("@SIDName", Site.SiteName ?? "");
                        cmd.Parameters.AddWithValue("@AccountType", cmbxNewAccountType.Text);
                        // The e-mails of the new row are set afterwards with Save e-mails.
                        cmd.Parameters.AddWithValue("@Email1", "");
                        cmd.Parameters.AddWithValue("@Email2", "");
                        cmd.Parameters.AddWithValue("@Email3", "");
                        cmd.ExecuteNonQuery();

                        // The sign-in reads the account from the database named after the user: the new user gets
                        // one with the account tables of the signed-in user's, and the new row in its Accounts.
                        string NewSchema = MyDataBaseAccess.QuoteMySqlIdentifier(NewUser);
                        List<string> Tables = new List<string>();
                        // Lists the signed-in schema's base tables only, so views are not copied.
                        using (MySqlCommand list = new MySqlCommand("select table_name from information_schema.tables where table_schema=@Schema and table_type='BASE TABLE'", conn))
                        {
                            list.Parameters.AddWithValue("@Schema", UserName);
                            using (MySqlDataReader reader = list.ExecuteReader())
                                while (reader.Read())
                                    Tables.Add(MyDataBaseAccess.QuoteMySqlIdentifier(reader.GetString(0)));
                        }
                        new MySqlCommand("create database if not exists " + NewSchema, conn).ExecuteNonQuery();
                        foreach (string Table in Tables)
                            new MySqlCommand("create table if not exists " + NewSchema + "." + Table + " like " + MyDataBaseAccess.QuoteMySqlIdentifier(UserName) + "." + Table, conn).ExecuteNonQuery();
                        // Points the same insert, with the same parameters, at the new schema's
                        // Accounts table.
                        cmd.CommandText = query.Replace(AccountsTable(), NewSchema + ".Accounts");
                        // When the new user's quoted name equals the signed-in user's, both
                        // targets are the same table. The text does not change, so the row is not
                        // inserted twice.
                        if (cmd.CommandText != query)
                            cmd.ExecuteNonQuery();
                    }
                }
                // The inputs are cleared only after every step succeeds, so after a failure they
                // stay filled for another try.
                txtNewUserName.Clear();
                txtNewPassword.Clear();
                LoadAccounts();
                lblStatus.Text = "Account " + NewUser + " added for site " + Site.SiteID + ".";
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmAccounts.cs@btnAddAccount_Click");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
