/*
 * Edits the server settings file. On load, the fields are filled from frmLogin.ReadConfiguration
 * and the file path is shown. Save rejects a bad port, builds a new configuration from the fields
 * and creates the folder if needed. It then writes the JSON made by BuildConfigText, which keeps
 * any entries of the old file that this form does not edit. The dialog returns OK only after a
 * successful write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using BrimeDex;
using NSMyFileOperation;

namespace NSLoginConfig
{
    /// <summary>
    /// Shows and changes the server settings kept in Config\config.json.
    /// </summary>
    public class frmLoginConfig : Form
    {
        public static class Constants
        {
            public const string RainFlowServiceEntry = "RainFlowServiceURI";
        }

        private Label lblServerURI;
        private TextBox txtServerURI;
        private Label lblServerPort;
        private TextBox txtServerPort;
        private Label lblServerUsername;
        private TextBox txtServerUsername;
        private Label lblServerPassword;
        private TextBox txtServerPassword;
        private Label lblTableType;
        private NumericUpDown udTableType;
        private Label lblMaxPointsDisplayed;
        private NumericUpDown udMaxPointsDisplayed;
        private Label lblFile;
        private Button btnSave;
        private Button btnCancel;

        public frmLoginConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The label/editor pairs are placed by a loop. Row i puts its label at y = 15 + 28i and
        /// its editor at y = 12 + 28i, so the sixth row's label sits at y = 155. TabIndex = i makes
        /// tab order follow the rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServerURI = new System.Windows.Forms.Label();
            this.txtServerURI = new System.Windows.Forms.TextBox();
            this.lblServerPort = new System.Windows.Forms.Label();
            this.txtServerPort = new System.Windows.Forms.TextBox();
            this.lblServerUsername = new System.Windows.Forms.Label();
            this.txtServerUsername = new System.Windows.Forms.TextBox();
            this.lblServerPassword = new System.Windows.Forms.Label();
            this.txtServerPassword = new System.Windows.Forms.TextBox();
            this.lblTableType = new System.Windows.Forms.Label();
            this.udTableType = new System.Windows.Forms.NumericUpDown();
            this.lblMaxPointsDisplayed = new System.Windows.Forms.Label();
            this.udMaxPointsDisplayed = new System.Windows.Forms.NumericUpDown();
            this.lblFile = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.udTableType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMaxPointsDisplayed)).BeginInit();
            this.SuspendLayout();

            Label[] labels = { lblServerURI, lblServerPort, lblServerUsername, lblServerPassword, lblTableType, lblMaxPointsDisplayed };
            string[] texts = { "Server:", "Port:", "User name:", "Password:", "Table type:", "Max points displayed:" };
            Control[] editors = { txtServerURI, txtServerPort, txtServerUsername, txtServerPassword, udTableType, udMaxPointsDisplayed };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(12, 15 + 28 * i);
                labels[i].Text = texts[i];
                editors[i].Location = new System.Drawing.Point(140, 12 + 28 * i);
                editors[i].Size = new System.Drawing.Size(220, 20);
                editors[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(editors[i]);
            }
            this.txtServerPassword.UseSystemPasswordChar = true;
            this.udTableType.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.udMaxPointsDisplayed.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
            //
            // lblFile
            //
            this.lblFile.Location = new System.Drawing.Point(12, 184);
            this.lblFile.Size = new System.Drawing.Size(348, 30);
            //
            // btnSave
            //
            this.btnSave.Location = new System.Drawing.Point(204, 220);
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(285, 220);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // frmLoginConfig
            //
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(374, 254);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoginConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Server Settings";
            this.Load += new System.EventHandler(this.frmLoginConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udTableType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMaxPointsDisplayed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmLoginConfig_Load(object sender, EventArgs e)
        {
            BrimeDexConfiguration config = NSLogin.frmLogin.ReadConfiguration();
            // The path is shown even when the file is missing, so the user sees where Save will
            // write it.
            lblFile.Text = new BrimeDexConfiguration().configurationFileFullPath;
            if (config == null)
            {
                lblFile.Text += " (not found; Save creates it)";
                return;
            }
            txtServerURI.Text = config.ServerURI;
            txtServerPort.Text = config.ServerPort;
            txtServerUsername.Text = config.ServerUsername;
            txtServerPassword.Text = config.ServerPassword;
            // Clamping is needed because NumericUpDown.Value throws outside Minimum..Maximum. For
            // example, a TableType of 250 shows as 100, and a negative one as 0.
            udTableType.Value = Math.Max(udTableType.Minimum, Math.Min(udTableType.Maximum, config.TableType));
            udMaxPointsDisplayed.Value = Math.Max(udMaxPointsDisplayed.Minimum, Math.Min(udMaxPointsDisplayed.Maximum, config.MaxPointsDisplayed));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            uint port;
            // Accepts only 1 to 65535. "0", "70000", "-1" and non-numeric text are refused before
            // anything is written.
            if (!uint.TryParse(txtServerPort.Text.Trim(), out port) || port == 0 || port > 65535)
            {
                MessageBox.Show(this, "The port must be a number between 1 and 65535.", "Server Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            BrimeDexConfiguration config = new BrimeDexConfiguration();
            config.ServerURI = txtServerURI.Text.Trim();
            // Stores the parsed number, so " 03306 " is saved as "3306".
            config.ServerPort = port.ToString();
            config.ServerUsername = txtServerUsername.Text.Trim();
            // The password is not trimmed, matching how the sign-in dialog treats the password.
            config.ServerPassword = txtServerPassword.Text;
            config.TableType = (int)udTableType.Value;
            config.MaxPointsDisplayed = (int)udMaxPointsDisplayed.Value;

            try
            {
                string path = config.configurationFileFullPath;
                // The path is written with '\' separators, so its folder is cut at the last
                // separator of either kind.
                string folder = path.Substring(0, Math.Max(0, path.LastIndexOfAny(new char[] { '\\', '/' })));
                // With no separator, Math.Max(0, -1) gives an empty folder and nothing is created.
                // CreateDirectory also creates any missing parent folders.
                if (folder.Length > 0 && !Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                MyFileOperation fo = new MyFileOperation();
                // A non-zero result counts as failure. The dialog then stays open with the entered
                // values.
                if (fo.WriteToConfigFile(path, BuildConfigText(path, config)) != 0)
                {
                    MessageBox.Show(this, "Could not write " + path, "Server Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Exceptions, for example from creating the folder, are shown and logged, and the
                // dialog stays open.
                MessageBox.Show(this, ex.Message, "Server Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmLoginConfig.cs@btnSave_Click");
            }
        }

        /// <summary>
        /// The new file text: the edited settings, plus any other entries the old file held.
        /// </summary>
        private string BuildConfigText(string path, BrimeDexConfiguration config)
        {
            // The dictionary holds the entries written first and also serves as the set of keys to
            // skip when the old entries are copied.
            Dictionary<string, object> values = new Dictionary<string, object>();
            values["ServerURI"] = config.ServerURI;
            values["ServerPort"] = config.ServerPort;
            values["ServerUsername"] = config.ServerUsername;
            values["ServerPassword"] = config.ServerPassword;
            values["TableType"] = config.TableType;
            values["MaxPointsDisplayed"] = config.MaxPointsDisplayed;

            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                {
                    writer.WriteStartObject();
                    foreach (KeyValuePair<string, object> kv in values)
                    {
                        // Only TableType and MaxPointsDisplayed are ints. Every other value is
                        // written as a JSON string.
                        if (kv.Value is int)
                            writer.WriteNumber(kv.Key, (int)kv.Value);
                        else
                            writer.WriteString(kv.Key, (string)kv.Value);
                    }
                    // Old entries are copied after the edited ones, and only when their key is
                    // new. For example, ServerDatabase, which frmLogin reads but this form does
                    // not edit, survives a save unchanged.
                    if (File.Exists(path))
                    {
                        try
                        {
                            MyFileOperation fo = new MyFileOperation();
                            JsonElement root = fo.GetConfigRootElementFromJSON(File.ReadAllText(path));
                            foreach (JsonProperty p in root.EnumerateObject())
                            {
                                if (!values.ContainsKey(p.Name))
                                    p.WriteTo(writer);
                            }
                        }
                        catch (JsonException)
                        {
                            // An unreadable old file is simply replaced.
                        }
                    }
                    writer.WriteEndObject();
                }
                // The text is taken after the writer's using block ends, because disposing the
                // writer flushes its buffered bytes into the stream.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
