/*
 * Runs the sign-in dialog and also provides the static helpers that other forms use to read the
 * server settings. On load, the dialog reads the settings and shows the server. Sign In puts a
 * candidate account with the typed name and password into Variables.Account before the site query
 * runs. It keeps the returned account only if that account lists at least one site; otherwise it
 * resets to an empty account. TryReadConfigRoot parses the settings file, GetString reads one
 * entry as text with a default, ReadConfiguration fills a BrimeDexConfiguration from those
 * entries, and CreateConnectionString builds the MySQL connection string from them.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Windows.Forms;
using BrimeDex;
using MySql.Data.MySqlClient;
using NSAccounts;
using NSDataBaseAccess;
using NSMyFileOperation;

namespace NSLogin
{
    /// <summary>
    /// Sign-in dialog: checks the user name and password against the account's Accounts table and
    /// keeps the signed-in account in Variables.Account. OK = signed in, No = cancelled.
    /// </summary>
    public class frmLogin : Form
    {
        /// <summary>
        /// Process-wide state: every sign-in attempt overwrites Account, leaving either the found
        /// account or an empty one.
        /// </summary>
        public static class Variables
        {
            /// <summary>The signed-in account; its USERNAME is also the name of its MySQL schema.</summary>
            public static frmAccounts.Account_C Account = new frmAccounts.Account_C();
        }

        public static class Constants
        {
            /// <summary>
            /// Name of the settings entry that ReadConfigEntry looks up for the default database;
            /// BrimeDexConfiguration has no field for it.
            /// </summary>
            public const string ServerDatabaseEntry = "ServerDatabase";
            /// <summary>
            /// Kept as text because ServerPort is a string. It is used both when the entry is
            /// missing and when it does not parse as a number.
            /// </summary>
            public const string DefaultServerPort = "3306";
        }

        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnSignIn;
        private Button btnCancel;
        private Label lblServer;
        private Label lblStatus;

        public frmLogin()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSignIn = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // lblUserName
            //
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 18);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User name:";
            //
            // txtUserName
            //
            this.txtUserName.Location = new System.Drawing.Point(96, 15);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(180, 20);
            this.txtUserName.TabIndex = 0;
            //
            // lblPassword
            //
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 48);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password:";
            //
            // txtPassword
            //
            this.txtPassword.Location = new System.Drawing.Point(96, 45);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(180, 20);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // lblServer
            //
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 78);
            this.lblServer.Name = "lblServer";
            this.lblServer.Text = "Server:";
            //
            // btnSignIn
            //
            this.btnSignIn.Location = new System.Drawing.Point(120, 126);
            this.btnSignIn.Name = "btnSignIn";
            this.btnSignIn.Size = new System.Drawing.Size(75, 23);
            this.btnSignIn.TabIndex = 2;
            this.btnSignIn.Text = "Sign In";
            this.btnSignIn.Click += new System.EventHandler(this.btnSignIn_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(201, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            //
            // lblStatus
            //
            this.lblStatus.Location = new System.Drawing.Point(12, 98);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(264, 26);
            this.lblStatus.ForeColor = System.Drawing.Color.Red;
            //
            // frmLogin
            //
            this.AcceptButton = this.btnSignIn;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 160);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSignIn);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sign In";
            this.Load += new System.EventHandler(this.frmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// ReadConfiguration gives null for a missing file, an unreadable file or a root that is
        /// not a JSON object, so the label then tells the user to enter settings.
        /// </summary>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            BrimeDexConfiguration config = ReadConfiguration();
            if (config != null)
                lblServer.Text = "Server: " + config.ServerURI + ":" + config.ServerPort;
            else
                lblServer.Text = "Server: no configuration file (Source > Server).";
        }

        private void btnSignIn_Click(object sender, EventArgs e)
        {
            // Only the user name is trimmed, so spaces typed around a password remain part of it.
            string UserName = txtUserName.Text.Trim();
            string Password = txtPassword.Text;
            // An empty name returns before any database call, so the cursor and the connection are
            // never touched.
            if (UserName.Length == 0)
            {
                lblStatus.Text = "Enter a user name.";
                return;
            }

            // The finally block restores the cursor on every path, including the return after a
            // successful sign-in.
            Cursor = Cursors.WaitCursor;
            try
            {
                // The account's schema is named after the user, and the site query reads that
                // name from Variables.Account.
                frmAccounts.Account_C Candidate = new frmAccounts.Account_C();
                Candidate.USERNAME = UserName;
                Candidate.PASSWORD = Password;
                Variables.Account = Candidate;

                // A correct password on an account with no sites is refused with the same message
                // as a wrong password.
                frmAccounts.Account_C Account = MyDataBaseAccess.FindTheListOfSiteAllowedForThisUser(UserName, Password);
                if (Account.AllowedSiteIDs.Count > 0)
                {
                    Variables.Account = Account;
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                }

                // Resetting stops the rejected candidate, with its typed password, from staying in
                // Variables.Account.
                Variables.Account = new frmAccounts.Account_C();
                lblStatus.Text = "Wrong user name or password, or no site enabled.";
            }
            catch (Exception ex)
            {
                Variables.Account = new frmAccounts.Account_C();
                lblStatus.Text = "Sign-in failed: " + ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmLogin.cs@btnSignIn_Click");
            }
            finally
            {
                Cursor = Cursors.Default;
                // Closes the shared reader and connection in MyDataBaseAccess.Variables whether
                // the query returned or threw. The reader is checked for IsClosed first.
                if (MyDataBaseAccess.Variables.reader != null && !MyDataBaseAccess.Variables.reader.IsClosed)
                    MyDataBaseAccess.Variables.reader.Close();
                if (MyDataBaseAccess.Variables.conn != null)
                    MyDataBaseAccess.Variables.conn.Close();
            }
        }

        /// <summary>
        /// MySQL connection string from the server settings in Config\config.json.
        /// </summary>
        public static string CreateConnectionString()
        {
            // Unlike the form load, a missing settings file is an error here. The exception
            // carries the expected path.
            BrimeDexConfiguration config = ReadConfiguration();
            if (config == null)
                throw new FileNotFoundException("The server settings file was not found (Source > Server).", new BrimeDexConfiguration().configurationFileFullPath);

            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = config.ServerURI;
            uint Port;
            // A value that is not a number falls back to 3306, for example "33o6" or "3306.0"
            // (GetString keeps a JSON number as it is written).
            if (!uint.TryParse(config.ServerPort, out Port))
                Port = uint.Parse(Constants.DefaultServerPort);
            builder.Port = Port;
            builder.UserID = config.ServerUsername;
            builder.Password = config.ServerPassword;
            // The unqualified Data table lives in the default database.
            string Database = ReadConfigEntry(Constants.ServerDatabaseEntry, "");
            if (Database.Length > 0)
                builder.Database = Database;
            builder.ConnectionTimeout = MyDataBaseAccess.Constants.MySqlConnectionTimeOut;
            builder.DefaultCommandTimeout = MyDataBaseAccess.Constants.MySqlCommandExecTimeOut;
            // Every connection starts a new session, as CreateMySqlConnection means it to: a pooled
            // one would keep the session settings of its last user (e.g. SQL_SAFE_UPDATES).
            builder.ConnectionReset = true;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Reads Config\config.json into a BrimeDexConfiguration; null when the file is missing or
        /// unreadable.
        /// </summary>
        public static BrimeDexConfiguration ReadConfiguration()
        {
            // The new instance supplies configurationFileFullPath and is then filled entry by
            // entry.
            BrimeDexConfiguration config = new BrimeDexConfiguration();
            JsonElement root;
            if (!TryReadConfigRoot(config.configurationFileFullPath, out root))
                return null;

            // Each missing key gets its default instead of failing, so a file holding only {}
            // still gives a configuration.
            config.ServerURI = GetString(root, "ServerURI", "");
            config.ServerPort = GetString(root, "ServerPort", Constants.DefaultServerPort);
            config.ServerUsername = GetString(root, "ServerUsername", "");
            config.ServerPassword = GetString(root, "ServerPassword", "");
            int n;
            // Accepts a JSON number or a quoted number. For example, 5000 becomes 5000, while 5e3,
            // 12.5 or true fail int.TryParse and become 0.
            config.TableType = int.TryParse(GetString(root, "TableType", "0"), out n) ? n : 0;
            config.MaxPointsDisplayed = int.TryParse(GetString(root, "MaxPointsDisplayed", "0"), out n) ? n : 0;
            return config;
        }

        /// <summary>
        /// One entry of Config\config.json that BrimeDexConfiguration does not hold, as text.
        /// </summary>
        public static string ReadConfigEntry(string name, string defaultValue)
        {
            JsonElement root;
            // Reads and parses the whole file again on each call.
            if (!TryReadConfigRoot(new BrimeDexConfiguration().configurationFileFullPath, out root))
                return defaultValue;
            return GetString(root, name, defaultValue);
        }

        private static bool TryReadConfigRoot(string path, out JsonElement root)
        {
            // The out parameter must be assigned before the early returns. A default JsonElement
            // has ValueKind Undefined.
            root = default(JsonElement);
            try
            {
                if (!File.Exists(path))
                    return false;
                MyFileOperation fo = new MyFileOperation();
                root = fo.GetConfigRootElementFromJSON(File.ReadAllText(path));
                // Requiring an object matters because GetString's TryGetProperty throws on any
                // other kind of root, such as an array.
                return root.ValueKind == JsonValueKind.Object;
            }
            catch (Exception ex)
            {
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmLogin.cs@TryReadConfigRoot");
                return false;
            }
        }

        /// <summary>
        /// Property names are matched case-sensitively. A JSON null, object or array gives the
        /// default, just like a missing key.
        /// </summary>
        private static string GetString(JsonElement root, string name, string defaultValue)
        {
            JsonElement value;
            if (!root.TryGetProperty(name, out value))
                return defaultValue;
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Number:
                case JsonValueKind.True:
                case JsonValueKind.False:
                    // Numbers and booleans come back as raw JSON text, such as "3306" or "true".
                    return value.GetRawText();
                default:
                    return defaultValue;
            }
        }
    }
}
