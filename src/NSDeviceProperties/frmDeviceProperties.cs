/*
 * Shows and edits one device's name, description, status and per-quantity calibration. On load,
 * the form fills from the in-memory sensor list first. It then overwrites those values with the
 * Info row from the server schema or the local database, whichever source the display has chosen.
 * Save parses the grid into edits and runs one UPDATE on that same source. It then copies the
 * values onto the in-memory device, so memory changes only after the database write succeeds. The
 * Source and InfoRowFound fields set during load decide what Save does, and Upload passes the
 * device's DID with the Arg time range to MyDataBaseAccess.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Windows.Forms;
using BrimeDex;
using MySql.Data.MySqlClient;
using NSAllClasses;
using NSDataBaseAccess;
using NSDemoDisplay;

namespace NSDeviceProperties
{
    /// <summary>
    /// Properties of one device: name, description, status and the calibration of its quantities,
    /// read from and saved to the Info table of the current source (the account's server schema
    /// or the local session). Answers DialogResult.Yes when something was saved. It also uploads
    /// the device's local data of the chosen time range to the server.
    /// </summary>
    public class frmDeviceProperties : Form
    {
        /// <summary>
        /// Filled by the caller before the form is shown; From and To bound the upload range and
        /// are displayed converted to local time.
        /// </summary>
        public class DevicePropertiesInputArg
        {
            public string USERNAME;
            public string PASSWORD;
            public string DeviceID_hex;
            public string SiteID_hex;
            /// <summary>True when the server can be used (signed in).</summary>
            public bool OnlineModeEnable;
            /// <summary>True when the shown data comes from a database (server or local session).</summary>
            public bool OnlineMode;
            public DateTime From;
            public DateTime To;
        }

        public static class Constants
        {
            /// <summary>
            /// The Info row holds M1..M10, COF1..COF10 and DOF1..DOF10, so slot numbers outside
            /// 1..10 are left out of every UPDATE.
            /// </summary>
            public const int MaxQuantitySlots = 10;
            /// <summary>
            /// Values for the Source field; SOURCE_MEMORY means no database is read or written and
            /// Save only changes the in-memory device.
            /// </summary>
            public const int SOURCE_MEMORY = 0;
            public const int SOURCE_SERVER = 1;
            public const int SOURCE_LOCAL = 2;
        }

        private DevicePropertiesInputArg Arg;
        /// <summary>
        /// Chosen once in the Load handler; Save and the enabling of the upload box both depend on
        /// it.
        /// </summary>
        private int Source;
        /// <summary>
        /// Set by ShowInfoRow; Save to a database refuses while it is false, because an UPDATE
        /// matching no DID row would affect zero rows and report nothing.
        /// </summary>
        private bool InfoRowFound = false;

        private Label lblDeviceID;
        private TextBox txtDeviceID;
        private Label lblSiteID;
        private TextBox txtSiteID;
        private Label lblName;
        private TextBox txtName;
        private Label lblDescription;
        private TextBox txtDescription;
        private Label lblType;
        private TextBox txtType;
        private Label lblFirmware;
        private TextBox txtFirmware;
        private CheckBox chkActive;
        private Label lblSource;
        private DataGridView dgvQuantities;
        private DataGridViewTextBoxColumn colSlot;
        private DataGridViewTextBoxColumn colDataFormat;
        private DataGridViewTextBoxColumn colQuantity;
        private DataGridViewTextBoxColumn colUnit;
        private DataGridViewTextBoxColumn colCoef;
        private DataGridViewTextBoxColumn colOffset;
        private GroupBox gbUpload;
        private Label lblUploadRange;
        private Button btnUpload;
        private Button btnSave;
        private Button btnClose;
        private Label lblStatus;

        public frmDeviceProperties(DevicePropertiesInputArg arg)
        {
            // A null argument becomes an empty one, so later reads of Arg fields do not throw;
            // with an empty DeviceID_hex, SensorIndex returns -1 and memory is skipped.
            Arg = arg ?? new DevicePropertiesInputArg();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.txtDeviceID = new System.Windows.Forms.TextBox();
            this.lblSiteID = new System.Windows.Forms.Label();
            this.txtSiteID = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.txtFirmware = new System.Windows.Forms.TextBox();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.lblSource = new System.Windows.Forms.Label();
            this.dgvQuantities = new System.Windows.Forms.DataGridView();
            this.colSlot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDataFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbUpload = new System.Windows.Forms.GroupBox();
            this.lblUploadRange = new System.Windows.Forms.Label();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQuantities)).BeginInit();
            this.gbUpload.SuspendLayout();
            this.SuspendLayout();

            Label[] labels = { lblDeviceID, lblSiteID, lblName, lblDescription, lblType, lblFirmware };
            string[] texts = { "Device ID:", "Site ID:", "Name:", "Description:", "Type:", "Firmware:" };
            TextBox[] boxes = { txtDeviceID, txtSiteID, txtName, txtDescription, txtType, txtFirmware };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new System.Drawing.Point(12, 15 + 26 * i);
                labels[i].Text = texts[i];
                boxes[i].Location = new System.Drawing.Point(96, 12 + 26 * i);
                boxes[i].Size = new System.Drawing.Size(260, 20);
                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
            }
            this.txtDeviceID.ReadOnly = true;
            this.txtSiteID.ReadOnly = true;
            this.txtType.ReadOnly = true;
            this.txtFirmware.ReadOnly = true;
            //
            // chkActive
            //
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new System.Drawing.Point(380, 14);
            this.chkActive.Name = "chkActive";
            this.chkActive.Text = "Active";
            //
            // lblSource
            //
            this.lblSource.Location = new System.Drawing.Point(380, 40);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(250, 40);
            //
            // dgvQuantities
            //
            this.dgvQuantities.AllowUserToAddRows = false;
            this.dgvQuantities.AllowUserToDeleteRows = false;
            this.dgvQuantities.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.colSlot, this.colDataFormat, this.colQuantity, this.colUnit, this.colCoef, this.colOffset });
            this.dgvQuantities.Location = new System.Drawing.Point(12, 172);
            this.dgvQuantities.Name = "dgvQuantities";
            this.dgvQuantities.RowHeadersVisible = false;
            this.dgvQuantities.Size = new System.Drawing.Size(618, 200);
            this.colSlot.HeaderText = "Slot";
            this.colSlot.Name = "colSlot";
            this.colSlot.ReadOnly = true;
            this.colSlot.Width = 40;
            this.colDataFormat.HeaderText = "Data format";
            this.colDataFormat.Name = "colDataFormat";
            this.colDataFormat.ReadOnly = true;
            this.colDataFormat.Width = 80;
            this.colQuantity.HeaderText = "Quantity";
            this.colQuantity.Name = "colQuantity";
            this.colQuantity.ReadOnly = true;
            this.colQuantity.Width = 190;
            this.colUnit.HeaderText = "Unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.ReadOnly = true;
            this.colUnit.Width = 70;
            this.colCoef.HeaderText = "Coefficient";
            this.colCoef.Name = "colCoef";
            this.colCoef.Width = 110;
            this.colOffset.HeaderText = "Offset";
            this.colOffset.Name = "colOffset";
            this.colOffset.Width = 110;
            //
            // gbUpload
            //
            this.gbUpload.Controls.Add(this.lblUploadRange);
            this.gbUpload.Controls.Add(this.btnUpload);
            this.gbUpload.Location = new System.Drawing.Point(12, 380);
            this.gbUpload.Name = "gbUpload";
            this.gbUpload.Size = new System.Drawing.Size(618, 52);
            this.gbUpload.Text = "Upload the device's local data to the server";
            //
            // lblUploadRange
            //
            this.lblUploadRange.Location = new System.Drawing.Point(8, 22);
            this.lblUploadRange.Name = "lblUploadRange";
            this.lblUploadRange.Size = new System.Drawing.Size(480, 20);
            //
            // btnUpload
            //
            this.btnUpload.Location = new System.Drawing.Point(532, 18);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(75, 23);
            this.btnUpload.Text = "Upload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            //
            // btnSave
            //
            this.btnSave.Location = new System.Drawing.Point(474, 442);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            //
            // btnClose
            //
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(555, 442);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.Text = "Close";
            //
            // lblStatus
            //
            this.lblStatus.Location = new System.Drawing.Point(12, 446);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(450, 20);
            //
            // frmDeviceProperties
            //
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(642, 476);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.dgvQuantities);
            this.Controls.Add(this.gbUpload);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeviceProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Properties";
            this.Load += new System.EventHandler(this.frmDeviceProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvQuantities)).EndInit();
            this.gbUpload.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmDeviceProperties_Load(object sender, EventArgs e)
        {
            txtDeviceID.Text = Arg.DeviceID_hex ?? "";
            txtSiteID.Text = Arg.SiteID_hex ?? "";

            // Server needs all three conditions; local needs OnlineMode and the local data source.
            // Example: OnlineMode true, OnlineModeEnable false and the remote source selected fall
            // through to SOURCE_MEMORY.
            if (Arg.OnlineMode && Arg.OnlineModeEnable && frmDemoDisplay.Variables.SelectedDataSource == frmDemoDisplay.Constants.REMOTE_DATA_SOURCE)
                Source = Constants.SOURCE_SERVER;
            else if (Arg.OnlineMode && frmDemoDisplay.Variables.SelectedDataSource == frmDemoDisplay.Constants.LOCAL_DATA_SOURCE)
                Source = Constants.SOURCE_LOCAL;
            else
                Source = Constants.SOURCE_MEMORY;

            // Memory values go in first so that fields the Info row leaves empty (TYP, FirmVer)
            // keep the memory value after ShowInfoRow runs.
            ShowFromMemory();
            // If the database read fails, the memory values stay on screen, InfoRowFound stays
            // false and the message is shown and logged.
            try
            {
                if (Source == Constants.SOURCE_SERVER)
                {
                    lblSource.Text = "Source: server (" + Arg.USERNAME + ".Info)";
                    ShowInfoRow(ReadServerInfo());
                }
                else if (Source == Constants.SOURCE_LOCAL)
                {
                    lblSource.Text = "Source: local session (Info)";
                    ShowInfoRow(ReadLocalInfo());
                }
                else
                {
                    lblSource.Text = "Source: live data (changes apply to this session)";
                }
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmDeviceProperties.cs@frmDeviceProperties_Load");
            }

            // The device's local data goes to the server: possible when signed in and the shown
            // data is not already the server's.
            gbUpload.Enabled = Arg.OnlineModeEnable && Source != Constants.SOURCE_SERVER;
            // Shows the range that btnUpload_Click passes on unchanged; only the label uses local
            // time.
            lblUploadRange.Text = "From " + Arg.From.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") + " to " + Arg.To.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Returns -1 for an empty ID or an index outside the sensor list; every caller treats -1
        /// as "device not in memory" and does nothing with memory.
        /// </summary>
        private int SensorIndex()
        {
            if (string.IsNullOrEmpty(Arg.DeviceID_hex))
                return -1;
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(Arg.DeviceID_hex);
            if (indx < 0 || indx >= AllClasses.DemoSensorList.Sensor.Count)
                return -1;
            return indx;
        }

        /// <summary>Fills the form from the device held in memory.</summary>
        private void ShowFromMemory()
        {
            int indx = SensorIndex();
            if (indx < 0)
                return;
            AllClasses.DeviceClass Device = AllClasses.DemoSensorList.Sensor[indx];
            txtName.Text = Device.Info.CustomizedDeviceName ?? "";
            txtDescription.Text = Device.Info.Description ?? "";
            txtType.Text = Device.Info.DeviceType ?? "";
            txtFirmware.Text = Device.Info.FirmwareVersion.ToString();
            chkActive.Checked = Device.Info.DeviceStatus;

            // Slots here are stream positions plus one. Example: a device with three streams gives
            // slots 1, 2 and 3, whatever M columns they sit in on the database.
            dgvQuantities.Rows.Clear();
            for (int i = 0; i < Device.Data.Stream.Count; i++)
            {
                AllClasses.QuantityDataStream Stream = Device.Data.Stream[i];
                AddQuantityRow(i + 1, Stream.DataFormat, Device.Info.FirmwareVersion, Stream.Coef, Stream.Offset);
            }
        }

        /// <summary>
        /// Coefficient and offset are written in invariant culture so that ReadGrid's
        /// invariant-culture parse reads the same text back.
        /// </summary>
        private void AddQuantityRow(int slot, uint DataFormat, uint FirmwareVersion, double Coef, double Offset)
        {
            dgvQuantities.Rows.Add(slot.ToString(), DataFormat.ToString(),
                AllClasses.QuantityBank.GetQuantityNameFromDataFormat(DataFormat),
                AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(FirmwareVersion, DataFormat),
                Coef.ToString(CultureInfo.InvariantCulture), Offset.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A missing column or a database null both give an empty string, so callers can test
        /// Length or call TryParse without null checks.
        /// </summary>
        private static string CellText(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column))
                return "";
            object value = row[column];
            return (value == null || value == DBNull.Value) ? "" : value.ToString();
        }

        /// <summary>Fills the form from the device's Info row (M1..M10 with COF/DOF).</summary>
        private void ShowInfoRow(DataTable table)
        {
            if (table == null || table.Rows.Count == 0)
            {
                InfoRowFound = false;
                lblStatus.Text = "The device has no Info row in this source.";
                return;
            }
            InfoRowFound = true;
            DataRow row = table.Rows[0];
            txtName.Text = CellText(row, "TTL");
            txtDescription.Text = CellText(row, "DES");
            // TYP and FirmVer overwrite only when non-empty; otherwise the values ShowFromMemory
            // put there remain.
            if (CellText(row, "TYP").Length > 0)
                txtType.Text = CellText(row, "TYP");
            if (CellText(row, "FirmVer").Length > 0)
                txtFirmware.Text = CellText(row, "FirmVer");
            // Active is ticked only when STT's text is exactly "1".
            chkActive.Checked = CellText(row, "STT") == "1";

            uint FirmwareVersion;
            // Firmware comes from the text box, whether from Info or from memory; unparsable text
            // leaves 0, which is then passed to the unit lookup.
            uint.TryParse(txtFirmware.Text, out FirmwareVersion);
            dgvQuantities.Rows.Clear();
            for (int k = 1; k <= Constants.MaxQuantitySlots; k++)
            {
                uint DataFormat;
                // Slots with an empty, non-numeric or zero M value are skipped, so rows can have
                // gaps. Example: M1=5, M2 empty, M3=7 gives rows for slots 1 and 3 only.
                if (!uint.TryParse(CellText(row, "M" + k), out DataFormat) || DataFormat == 0)
                    continue;
                double Coef, Offset;
                // A coefficient that is not a number defaults to 1 and an offset to 0, so a
                // missing value shows as no scaling.
                if (!double.TryParse(CellText(row, "COF" + k), NumberStyles.Float, CultureInfo.InvariantCulture, out Coef))
                    Coef = 1;
                if (!double.TryParse(CellText(row, "DOF" + k), NumberStyles.Float, CultureInfo.InvariantCulture, out Offset))
                    Offset = 0;
                AddQuantityRow(k, DataFormat, FirmwareVersion, Coef, Offset);
            }
        }

        /// <summary>
        /// The server table lives in a schema named after the user, quoted with
        /// QuoteMySqlIdentifier before it is put into the SQL text.
        /// </summary>
        private string ServerInfoTable()
        {
            return MyDataBaseAccess.QuoteMySqlIdentifier(Arg.USERNAME) + ".Info";
        }

        private DataTable ReadServerInfo()
        {
            DataTable table = new DataTable();
            using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
            {
                conn.Open();
                // STRCMP returns 0 on equality, so this selects rows whose DID equals the device
                // ID passed as a parameter; only the first row is used.
                using (MySqlCommand cmd = new MySqlCommand("select * from " + ServerInfoTable() + " where STRCMP(DID,@DID)=0", conn))
                {
                    cmd.Parameters.AddWithValue("@DID", Arg.DeviceID_hex ?? "");
                    using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
                    {
                        adapter.Fill(table);
                    }
                }
            }
            return table;
        }

        private DataTable ReadLocalInfo()
        {
            DataTable table = new DataTable();
            // The connection is closed in finally, so it is released even when Open or Fill
            // throws.
            SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
            try
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("select * from Info where DID = @DID;", conn);
                cmd.Parameters.AddWithValue("@DID", Arg.DeviceID_hex ?? "");
                SqlCeDataAdapter adapter = new SqlCeDataAdapter(cmd);
                adapter.Fill(table);
            }
            finally
            {
                conn.Close();
            }
            return table;
        }

        private class QuantityEdit
        {
            public int Slot;
            public uint DataFormat;
            public double Coef;
            public double Offset;
        }

        /// <summary>
        /// Stops at the first row whose coefficient or offset is not an invariant-culture number,
        /// sets the status and returns false. Slot and DataFormat use int.Parse and uint.Parse on
        /// the read-only cells that AddQuantityRow wrote.
        /// </summary>
        private bool ReadGrid(out QuantityEdit[] edits)
        {
            edits = new QuantityEdit[dgvQuantities.Rows.Count];
            for (int i = 0; i < dgvQuantities.Rows.Count; i++)
            {
                DataGridViewRow row = dgvQuantities.Rows[i];
                QuantityEdit q = new QuantityEdit();
                q.Slot = int.Parse(row.Cells[colSlot.Name].Value.ToString());
                q.DataFormat = uint.Parse(row.Cells[colDataFormat.Name].Value.ToString());
                string coef = Convert.ToString(row.Cells[colCoef.Name].Value);
                string offset = Convert.ToString(row.Cells[colOffset.Name].Value);
                if (!double.TryParse(coef, NumberStyles.Float, CultureInfo.InvariantCulture, out q.Coef) ||
                    !double.TryParse(offset, NumberStyles.Float, CultureInfo.InvariantCulture, out q.Offset))
                {
                    lblStatus.Text = "Coefficient and offset of data format " + q.DataFormat + " must be numbers.";
                    return false;
                }
                edits[i] = q;
            }
            return true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits the cell still being edited, so ReadGrid sees the value the user just typed.
            dgvQuantities.EndEdit();
            QuantityEdit[] edits;
            if (!ReadGrid(out edits))
                return;

            try
            {
                if (Source == Constants.SOURCE_SERVER || Source == Constants.SOURCE_LOCAL)
                {
                    if (!InfoRowFound)
                    {
                        lblStatus.Text = "The device has no Info row in this source; nothing saved.";
                        return;
                    }
                    // Column names come only from slot integers and every value is a parameter.
                    // Example: rows for slots 1 and 3 give "TTL=@TTL, DES=@DES, STT=@STT,
                    // COF1=@COF1, DOF1=@DOF1, COF3=@COF3, DOF3=@DOF3".
                    string set = "TTL=@TTL, DES=@DES, STT=@STT";
                    foreach (QuantityEdit q in edits)
                    {
                        if (q.Slot >= 1 && q.Slot <= Constants.MaxQuantitySlots)
                            set += ", COF" + q.Slot + "=@COF" + q.Slot + ", DOF" + q.Slot + "=@DOF" + q.Slot;
                    }

                    if (Source == Constants.SOURCE_SERVER)
                        SaveToServer(set, edits);
                    else
                        SaveToLocal(set, edits);
                }

                // Runs only after the database update returns; for SOURCE_MEMORY it is the only
                // write. DialogResult.Yes tells the caller something was saved.
                ApplyToMemory(edits);
                DialogResult = DialogResult.Yes;
                Close();
            }
            catch (Exception ex)
            {
                // On failure the in-memory device is unchanged and the form stays open with the
                // message.
                lblStatus.Text = "Not saved: " + ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmDeviceProperties.cs@btnSave_Click");
            }
        }

        /// <summary>
        /// Parameters are added for exactly the slots that were put in the set clause, so every
        /// placeholder has a value; STT is sent as the integer 1 or 0.
        /// </summary>
        private void SaveToServer(string set, QuantityEdit[] edits)
        {
            using (MySqlConnection conn = new MySqlConnection(NSLogin.frmLogin.CreateConnectionString()))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand("update " + ServerInfoTable() + " set " + set + " where STRCMP(DID,@DID)=0", conn))
                {
                    cmd.Parameters.AddWithValue("@TTL", txtName.Text.Trim());
                    cmd.Parameters.AddWithValue("@DES", txtDescription.Text.Trim());
                    cmd.Parameters.AddWithValue("@STT", chkActive.Checked ? 1 : 0);
                    foreach (QuantityEdit q in edits)
                    {
                        if (q.Slot >= 1 && q.Slot <= Constants.MaxQuantitySlots)
                        {
                            cmd.Parameters.AddWithValue("@COF" + q.Slot, q.Coef);
                            cmd.Parameters.AddWithValue("@DOF" + q.Slot, q.Offset);
                        }
                    }
                    cmd.Parameters.AddWithValue("@DID", Arg.DeviceID_hex ?? "");
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void SaveToLocal(string set, QuantityEdit[] edits)
        {
            SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
            try
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand("update Info set " + set + " where DID = @DID;", conn);
                cmd.Parameters.AddWithValue("@TTL", txtName.Text.Trim());
                cmd.Parameters.AddWithValue("@DES", txtDescription.Text.Trim());
                // The local table gets STT as the text "1" or "0" and numbers in round-trip "R"
                // format, which ShowInfoRow's invariant-culture parse reads back exactly.
                cmd.Parameters.AddWithValue("@STT", chkActive.Checked ? "1" : "0");
                foreach (QuantityEdit q in edits)
                {
                    if (q.Slot >= 1 && q.Slot <= Constants.MaxQuantitySlots)
                    {
                        cmd.Parameters.AddWithValue("@COF" + q.Slot, q.Coef.ToString("R", CultureInfo.InvariantCulture));
                        cmd.Parameters.AddWithValue("@DOF" + q.Slot, q.Offset.ToString("R", CultureInfo.InvariantCulture));
                    }
                }
                cmd.Parameters.AddWithValue("@DID", Arg.DeviceID_hex ?? "");
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>The device in memory takes the saved name, status and calibration.</summary>
        private void ApplyToMemory(QuantityEdit[] edits)
        {
            int indx = SensorIndex();
            if (indx < 0)
                return;
            AllClasses.DeviceClass Device = AllClasses.DemoSensorList.Sensor[indx];
            Device.Info.CustomizedDeviceName = txtName.Text.Trim();
            Device.Info.Description = txtDescription.Text.Trim();
            Device.Info.DeviceStatus = chkActive.Checked;
            foreach (QuantityEdit q in edits)
            {
                // Edits are matched to streams by data format, not by slot; a format the in-memory
                // device lacks is skipped.
                if (Device.DoesThisQuantityExist(q.DataFormat))
                {
                    AllClasses.QuantityDataStream Stream = Device.Data.GetStream(q.DataFormat);
                    Stream.Coef = q.Coef;
                    Stream.Offset = q.Offset;
                }
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Upload needs the device in memory because the DID passed on is taken from the sensor
            // list.
            int indx = SensorIndex();
            if (indx < 0)
            {
                lblStatus.Text = "The device is not in the sensor list.";
                return;
            }
            Cursor = Cursors.WaitCursor;
            try
            {
                // A false result gets a "nothing uploaded" message rather than an error;
                // exceptions are shown and logged, and the cursor is restored in finally either
                // way.
                bool ok = MyDataBaseAccess.UploadDataFromLocalToServerInAgivenTimeRange(AllClasses.DemoSensorList.Sensor[indx].Info.DID, Arg.From, Arg.To);
                lblStatus.Text = ok ? "Data uploaded to the server." : "Nothing uploaded (no local data file or no data in the range).";
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Upload failed: " + ex.Message;
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmDeviceProperties.cs@btnUpload_Click");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
