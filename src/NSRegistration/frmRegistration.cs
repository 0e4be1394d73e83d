/*
 * Adds a device row to the Info table in the signed-in account's schema. On load, the site list is
 * filled from the account's allowed sites in list order. Register validates the device ID, the
 * chosen site and the grid rows through ReadQuantities before opening its own connection. It then
 * refuses a device ID already in the table and inserts one row whose per-format columns are
 * numbered 1..n for the n filled grid rows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BrimeDex;
using MySql.Data.MySqlClient;
using NSAccounts;
using NSDataBaseAccess;

namespace NSRegistration
{
    /// <summary>
    /// Registers a device on one of the account's sites: adds its row to the account's Info table
    /// with its name, type and the data formats it sends, with their calibration.
    /// </summary>
    public class frmRegistration : Form
    {
        public static class Constants
        {
            /// <summary>
            /// Bounds the numbered column groups: data formats M1..M10, coefficients COF1..COF10
            /// and offsets DOF1..DOF10.
            /// </summary>
            public const int MaxQuantitySlots = 10;
            public const uint DefaultFirmwareVersion = 2;
            /// <summary>Hex device ID as the Info table keeps it, e.g. 01-02-03-04.</summary>
            public const string DeviceIDPattern = "^[0-9A-F]{2}(-[0-9A-F]{2}){3}$";
        }

        /// <summary>
        /// Fixed at construction. Its USERNAME names the schema used by InfoTable, and its
        /// AllowedSiteIDs list feeds the site list.
        /// </summary>
        private frmAccounts.Account_C Account;

        private Label lblSite;
        private ComboBox cmbxSite;
        private Label lblDeviceID;
        private TextBox txtDeviceID;
        private Label lblName;
        private TextBox txtName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblType;
        private TextBox txtType;
        private Label lblFirmware;
        private NumericUpDown udFirmware;
        private Label lblQuantities;
        private DataGridView dgvQuantities;
        private DataGridViewTextBoxColumn colDataFormat;
        private DataGridViewTextBoxColumn colCoef;
        private DataGridViewTextBoxColumn colOffset;
        private Button btnRegister;
        private Button btnClose;
        private Label lblStatus;

        public frmRegistration(frmAccounts.Account_C account)
        {
            // A null account becomes an empty one, so Load finds no sites and disables Register.
            Account = account ?? new frmAccounts.Account_C();
            InitializeComponent();
        }

        /// <summary>
        /// Label/editor rows are placed at y = 15 + 26i. The device ID box holds at most 11
        /// characters, the length of 01-02-03-04.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSite = new System.Windows.Forms.Label();
            this.cmbxSite = new System.Windows.Forms.ComboBox();
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.txtDeviceID = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.udFirmware = new System.Windows.Forms.NumericUpDown();
            this.lblQuantities = new System.Windows.Forms.Label();
            this.dgvQuantities = new System.Windows.Forms.DataGridView();
            this.colDataFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udFirmware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQuantities)).BeginInit();
            this.SuspendLayout();

            Label[] labels = { lblSite, lblDeviceID, lblName, lblDescription, lblType, lblFirmware };
            string[] texts = { "Site:", "Device ID:", "Name:", "Description:", "Type:", "Firmware:" };
            Control[] editors = { cmbxSite, txtDeviceID, txtName, txtDescription, txtType, udFirmware };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(12, 15 + 26 * i);
                labels[i].Text = texts[i];
                editors[i].Location = new System.Drawing.Point(96, 12 + 26 * i);
                editors[i].Size = new System.Drawing.Size(260, 20);
                editors[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(editors[i]);
            }
            this.cmbxSite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtDeviceID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtDeviceID.MaxLength = 11;
            this.udFirmware.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.udFirmware.Value = new decimal(new int[] { (int)Constants.DefaultFirmwareVersion, 0, 0, 0 });
            //
            // lblQuantities
            //
            this.lblQuantities.AutoSize = true;
            this.lblQuantities.Location = new System.Drawing.Point(12, 172);
            this.lblQuantities.Text = "Data formats (up to 10) with their calibration:";
            //
            // dgvQuantities
            //
            this.dgvQuantities.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colDataFormat, this.colCoef, this.colOffset });
            this.dgvQuantities.Location = new System.Drawing.Point(12, 192);
            this.dgvQuantities.Name = "dgvQuantities";
            this.dgvQuantities.Size = new System.Drawing.Size(344, 180);
            this.dgvQuantities.TabIndex = 10;
            this.colDataFormat.HeaderText = "Data format";
            this.colDataFormat.Name = "colDataFormat";
            this.colCoef.HeaderText = "Coefficient";
            this.colCoef.Name = "colCoef";
            this.colOffset.HeaderText = "Offset";
            this.colOffset.Name = "colOffset";
            //
            // btnRegister
            //
            this.btnRegister.Location = new System.Drawing.Point(200, 382);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 11;
            this.btnRegister.Text = "Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(281, 382);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // lblStatus
            //
            this.lblStatus.Location = new System.Drawing.Point(12, 412);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(344, 34);
            //
            // frmRegistration
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(370, 452);
            this.Controls.Add(this.lblQuantities);
            this.Controls.Add(this.dgvQuantities);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Registration";
            this.Load += new System.EventHandler(this.frmRegistration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udFirmware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQuantities)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Item i of the site list is AllowedSiteIDs[i]. btnRegister_Click depends on this to map
        /// the selected index back to a site, and DropDownList stops typed entries from breaking
        /// the mapping.
        /// </summary>
        private void frmRegistration_Load(object sender, EventArgs e)
        {
            cmbxSite.Items.Clear();
            foreach (MyDataBaseAccess.SiteInfo site in Account.AllowedSiteIDs)
                cmbxSite.Items.Add(site.SiteID + " " + site.SiteName);
            if (cmbxSite.Items.Count > 0)
            {
                cmbxSite.SelectedIndex = 0;
            }
            else
            {
                lblStatus.Text = "Sign in with an account that has a site first.";
                btnRegister.Enabled = false;
            }
        }

        private string InfoTable()
        {
            // The schema name is quoted and written into the SQL text, because an identifier
            // cannot be passed as a parameter.
            return MyDataBaseAccess.QuoteMySqlIdentifier(Account.USERNAME) + ".Info";
        }

        /// <summary>
        /// One grid row. It becomes the M, COF and DOF values of its numbered column group.
        /// </summary>
        private class QuantitySlot
        {
            public uint DataFormat;
            public double Coef;
            public double Offset;
        }

        /// <summary>The filled grid rows; an empty coefficient is 1 and an empty offset 0.</summary>
        private bool ReadQuantities(out List<QuantitySlot> slots)
        {
            // Stops at the first bad row with a status message and returns false. Rows with an
            // empty data format are skipped, even if a coefficient is filled in.
            slots = new List<QuantitySlot>();
            foreach (DataGridViewRow row in dgvQuantities.Rows)
            {
                if (row.IsNewRow)
                    continue;
                // Convert.ToString turns an untouched null cell into an empty string.
                string df = Convert.ToString(row.Cells[colDataFormat.Name].Value).Trim();
                if (df.Length == 0)
                    continue;
                QuantitySlot q = new QuantitySlot();
                string coef = Convert.ToString(row.Cells[colCoef.Name].Value).Trim();
                string offset = Convert.ToString(row.Cells[colOffset.Name].Value).Trim();
                // Zero is refused, and negative or non-numeric text fails the parse.
                if (!uint.TryParse(df, out q.DataFormat) || q.DataFormat == 0)
                {
                    lblStatus.Text = "'" + df + "' is not a data format number.";
                    return false;
                }
                if (coef.Length == 0)
                    q.Coef = 1;
                else if (!double.TryParse(coef, NumberStyles.Float, CultureInfo.InvariantCulture, out q.Coef))
                {
                    lblStatus.Text = "The coefficient of data format " + df + " must be a number.";
                    return false;
                }
                if (offset.Length == 0)
                    q.Offset = 0;
                else if (!double.TryParse(offset, NumberStyles.Float, CultureInfo.InvariantCulture, out q.Offset))
                {
                    lblStatus.Text = "The offset of data format " + df + " must be a number.";
                    return false;
                }
                slots.Add(q);
            }
            // The count is checked only after every row has parsed, so a bad row is reported
            // first. Eleven valid rows are refused here.
            if (slots.Count > Constants.MaxQuantitySlots)
            {
                lblStatus.Text = "At most " + Constants.MaxQuantitySlots + " data formats.";
                return false;
            }
            return true;
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited so that ReadQuantities sees its value.
            dgvQuantities.EndEdit();
            string DeviceID = txtDeviceID.Text.Trim().ToUpperInvariant();
            // Each of the four parts needs exactly two hex digits, so "1-2-3-4" is refused.
            if (!Regex.IsMatch(DeviceID, Constants.DeviceIDPattern))
            {
                lblStatus.Text = "The device ID must look like 01-02-03-04.";
                return;
            }
            if (cmbxSite.SelectedIndex < 0)
            {
                lblStatus.Text = "Select a site.";
                return;
            }
            List<QuantitySlot> slots;
            if (!ReadQuantities(out slots))
                return;
            // Relies on the list order set in Load.
            MyDataBaseAccess.SiteInfo Site = Account.AllowedSiteIDs[cmbxSite.SelectedIndex];

            try
            {
                // Uses its own connection, disposed by the using block even on the early return
                // below, instead of the shared one in MyDataBaseAccess.Variables.
                using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
                {
                    conn.Open();
                    using (MySqlCommand check = new MySqlCommand("select count(*) from " + InfoTable() + " where STRCMP(DID,@DID)=0", conn))
                    {
                        check.Parameters.AddWithValue("@DID", DeviceID);
                        // STRCMP gives 0 when the two strings compare equal, so any count above 0
                        // means the ID is already present.
                        if (Convert.ToInt64(check.ExecuteScalar()) > 0)
                        {
                            lblStatus.Text = "Device " + DeviceID + " is already registered.";
                            return;
                        }
                    }

                    // STT is always stored as 1.
                    string columns = "DID, TTL, DES, TYP, STT, SID, FirmVer";
                    string values = "@DID, @TTL, @DES, @TYP, 1, @SID, @FirmVer";
                    // With 2 slots, the columns end with "M1, COF1, DOF1, M2, COF2, DOF2". Any
                    // slot columns not listed take the table's defaults.
                    for (int k = 1; k <= slots.Count; k++)
                    {
                        columns += ", M" + k + ", COF" + k + ", DOF" + k;
                        values += ", @M" + k + ", @COF" + k + ", @DOF" + k;
                    }
                    using (MySqlCommand cmd = new MySqlCommand("insert into " + InfoTable() + " (" + columns + ") values (" + values + ")", conn))
                    {
                        cmd.Parameters.AddWithValue("@DID", DeviceID);
                        cmd.Parameters.AddWithValue("@TTL", txtName.Text.Trim());
                        cmd.Parameters.AddWithValue("@DES", txtDescription.Text.Trim());
                        cmd.Parameters.AddWithValue("@TYP", txtType.Text.Trim());
                        cmd.Parameters.AddWithValue("@SID", Site.SiteID);
                        // The cast is within range because udFirmware is limited to 0..255.
                        cmd.Parameters.AddWithValue("@FirmVer", (uint)udFirmware.Value);
                        for (int k = 1; k <= slots.Count; k++)
                        {
                            cmd.Parameters.AddWithValue("@M" + k, slots[k - 1].DataFormat);
                            cmd.Parameters.AddWithValue("@COF" + k, slots[k - 1].Coef);
                            cmd.Parameters.AddWithValue("@DOF" + k, slots[k - 1].Offset);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                lblStatus.Text = "Device " + DeviceID + " registered on site " + Site.SiteID + ".";
                // Only the device ID is cleared, so the next device can be registered with the
                // same name, type and formats.
                txtDeviceID.Clear();
            }
            catch (Exception ex)
            {
                // The error is shown and logged. The form stays open with all entries kept.
                lblStatus.Text = "Not registered: " + ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmRegistration.cs@btnRegister_Click");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
