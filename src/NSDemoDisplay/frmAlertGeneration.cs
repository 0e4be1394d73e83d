/*
 * Builds one row of the server AlertGen table from a form and inserts it. The constructor fills
 * the first device list for the given site; choosing a device fills its quantity list from the
 * sensor's data formats, and leaving the second site box fills the second device list. The
 * calibration, threshold and e-mail boxes are made at run time by AddTextField and kept in
 * TextFields under their column names, which GetParameters reads back. OK checks the required
 * fields, turns the parameters into an escaped INSERT tail and passes it to
 * MyDataBaseAccess.AddAlert2InServer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NSAllClasses;
using NSDataBaseAccess;

namespace NSDemoDisplay
{
    /// <summary>
    /// Defines one alert of a site (a row of the server AlertGen table): the alert type, the one
    /// or two measurements it watches (site, device, quantity and their calibration), the alarm
    /// and warning thresholds of each, the check interval and up to five e-mail recipients.
    /// OK stores it with MyDataBaseAccess.AddAlert2InServer.
    /// </summary>
    public class frmAlertGeneration : Form
    {
        /// <summary>
        /// One row of the server AlertGen table. Values are kept as the text stored on the
        /// server, except AlertStatus and AlertType.
        /// </summary>
        public class AlertGenerationParameters
        {
            /// <summary>
            /// Stored as "1" or "0"; GetParameters sets it from the Activated check box.
            /// </summary>
            public string Activated = "1";
            public string ALARM_HH_1 = "";
            public string ALARM_HH_2 = "";
            public string ALARM_HL_1 = "";
            public string ALARM_HL_2 = "";
            public string ALARM_LH_1 = "";
            public string ALARM_LH_2 = "";
            public string ALARM_LL_1 = "";
            public string ALARM_LL_2 = "";
            public string AlertInterval = "";
            public short AlertStatus = 0;
            /// <summary>
            /// 1 to 3, the alert type list index plus one; with 3 the first quantity may be left
            /// empty when OK checks the input.
            /// </summary>
            public short AlertType = 1;
            /// <summary>
            /// Coefficients default to "1" and offsets and temperature terms to "0", the same
            /// values the measurement boxes start with.
            /// </summary>
            public string Coef1 = "1";
            public string Coef2 = "1";
            public string DeviceID1 = "";
            public string DeviceID2 = "";
            public string Email1 = "";
            public string Email2 = "";
            public string Email3 = "";
            public string Email4 = "";
            public string Email5 = "";
            public string LastModifBy = "";
            public string LastModifDateTime = "";
            public string Offset1 = "0";
            public string Offset2 = "0";
            public string Quantity1 = "";
            public string Quantity2 = "";
            public string SiteID1 = "";
            public string SiteID2 = "";
            public string TempCoef1 = "0";
            public string TempCoef2 = "0";
            public string TempOffset1 = "0";
            public string TempOffset2 = "0";
            public string WARNING_HH_1 = "";
            public string WARNING_HH_2 = "";
            public string WARNING_HL_1 = "";
            public string WARNING_HL_2 = "";
            public string WARNING_LH_1 = "";
            public string WARNING_LH_2 = "";
            public string WARNING_LL_1 = "";
            public string WARNING_LL_2 = "";
        }

        /// <summary>Alert type codes 1 to 3, as the Status tab names them.</summary>
        private static readonly string[] AlertTypeNames = { "THRESHOLD_ALERT_1D", "THRESHOLD_ALERT_2D", "DISCONNECTION_ALERT" };

        /// <summary>Text fields of one measurement, in AlertGen column order; the suffix 1 or 2 is added.</summary>
        private static readonly string[] MeasurementFields =
        {
            "Offset", "Coef", "TempOffset", "TempCoef",
            "ALARM_HH", "ALARM_HL", "ALARM_LH", "ALARM_LL",
            "WARNING_HH", "WARNING_HL", "WARNING_LH", "WARNING_LL"
        };

        /// <summary>
        /// Text boxes made by AddTextField, keyed by AlertGen column name such as "Offset1",
        /// "ALARM_HH_2" or "Email3". Field initializers run before the constructor body, so the
        /// dictionary exists when InitializeComponent fills it; GetParameters reads each key with
        /// the indexer, which throws KeyNotFoundException if a name registered here and a name read
        /// there stop matching.
        /// </summary>
        private readonly Dictionary<string, TextBox> TextFields = new Dictionary<string, TextBox>();

        private GroupBox gbGeneral;
        private CheckBox chkbxActivated;
        private Label lblAlertType;
        private ComboBox cmbxAlertType;
        private Label lblAlertInterval;
        private TextBox txtAlertInterval;
        private GroupBox gbMeasurement1;
        private TextBox txtSiteID1;
        private ComboBox cmbxDeviceID1;
        private ComboBox cmbxQuantity1;
        private GroupBox gbMeasurement2;
        private TextBox txtSiteID2;
        private ComboBox cmbxDeviceID2;
        private ComboBox cmbxQuantity2;
        private GroupBox gbEmails;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// InitializeComponent must run first since it creates the controls used next. Index 0
        /// selects THRESHOLD_ALERT_1D; the first device list is filled only here, from siteID, and
        /// the quantity list stays empty until a device is chosen.
        /// </summary>
        public frmAlertGeneration(string siteID)
        {
            InitializeComponent();
            txtSiteID1.Text = siteID;
            cmbxAlertType.SelectedIndex = 0;
            FillDeviceList(cmbxDeviceID1, siteID);
        }

        /// <summary>
        /// Runs a MySQL query and shows its result in the grid: one text column per result column
        /// (named as the column), one row per result row. The cells are not bound, so callers
        /// may replace codes with names in place.
        /// </summary>
        public static void importMysqlTableToDataGridView(string query, DataGridView grid)
        {
            DataTable dt = MyDataBaseAccess.SelectQueryFromServer(query);
            // DataSource is set to null first, since a grid still bound to a source does not
            // accept Rows.Clear or Rows.Add.
            grid.DataSource = null;
            grid.Rows.Clear();
            grid.Columns.Clear();
            foreach (DataColumn column in dt.Columns)
            {
                grid.Columns.Add(column.ColumnName, column.ColumnName);
            }
            foreach (DataRow row in dt.Rows)
            {
                // Rows.Add takes the item array as one value per cell in column order, so cell i
                // holds result column i.
                grid.Rows.Add(row.ItemArray);
            }
        }

        /// <summary>Lists the hex IDs of the known devices of a site.</summary>
        private static void FillDeviceList(ComboBox combo, string siteID)
        {
            combo.Items.Clear();
            for (int i = 0; i < AllClasses.DemoSensorList.Sensor.Count; i++)
            {
                AllClasses.InfoClass info = AllClasses.DemoSensorList.Sensor[i].Info;
                // Devices without a hex ID are skipped, and the site test ignores letter case, so
                // the typed site ID matches in either case.
                if (!string.IsNullOrEmpty(info.DID_Hex) && string.Equals(info.SID_Hex, siteID, StringComparison.OrdinalIgnoreCase))
                {
                    combo.Items.Add(info.DID_Hex);
                }
            }
        }

        /// <summary>Lists the data formats of a device; the entry shows the data format number first.</summary>
        private static void FillQuantityList(ComboBox combo, string deviceHexID)
        {
            combo.Items.Clear();
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(deviceHexID);
            // An index outside the sensor list, such as a negative one, returns with the list left
            // empty.
            if (indx < 0 || indx >= AllClasses.DemoSensorList.Sensor.Count)
            {
                return;
            }
            List<uint> dataFormats = AllClasses.DemoSensorList.Sensor[indx].Info.Sync_DataFormat;
            for (int i = 0; i < dataFormats.Count; i++)
            {
                // A zero data format is skipped, so it never appears as a quantity.
                if (dataFormats[i] != 0)
                {
                    // The entry is the number, a space and the quantity name; DataFormatOf takes
                    // the number back out when the form is read.
                    combo.Items.Add(dataFormats[i].ToString() + " " + AllClasses.QuantityBank.GetQuantityNameFromDataFormat(dataFormats[i]));
                }
            }
        }

        /// <summary>The data format number at the start of a quantity entry ("2001 Tilt X" gives "2001").</summary>
        private static string DataFormatOf(string quantityText)
        {
            // Trimming first keeps leading spaces from giving an empty result: "  2001" gives
            // "2001", a text without a space is returned whole, and an empty text gives "", which
            // OK rejects as a missing quantity unless the type allows it.
            string text = quantityText.Trim();
            int space = text.IndexOf(' ');
            return space == -1 ? text : text.Substring(0, space);
        }

        private void cmbxDeviceID1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The quantity list is rebuilt from the combo's current text each time another device
            // entry is selected.
            FillQuantityList(cmbxQuantity1, cmbxDeviceID1.Text);
        }

        private void cmbxDeviceID2_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillQuantityList(cmbxQuantity2, cmbxDeviceID2.Text);
        }

        private void txtSiteID2_Leave(object sender, EventArgs e)
        {
            // The second site is typed, so its device list is rebuilt from that text whenever
            // focus leaves the box.
            FillDeviceList(cmbxDeviceID2, txtSiteID2.Text);
        }

        /// <summary>The alert as entered in the form.</summary>
        public AlertGenerationParameters GetParameters()
        {
            AlertGenerationParameters p = new AlertGenerationParameters();
            p.Activated = chkbxActivated.Checked ? "1" : "0";
            // The type list is a DropDownList set to index 0 by the constructor, so this gives 1
            // to 3 in the order of AlertTypeNames.
            p.AlertType = (short)(cmbxAlertType.SelectedIndex + 1);
            p.AlertStatus = 0;
            p.AlertInterval = txtAlertInterval.Text.Trim();
            p.SiteID1 = txtSiteID1.Text.Trim();
            p.DeviceID1 = cmbxDeviceID1.Text.Trim();
            // Only the data format number is stored, not the quantity name shown in the list.
            p.Quantity1 = DataFormatOf(cmbxQuantity1.Text);
            p.SiteID2 = txtSiteID2.Text.Trim();
            p.DeviceID2 = cmbxDeviceID2.Text.Trim();
            p.Quantity2 = DataFormatOf(cmbxQuantity2.Text);
            p.Offset1 = TextFields["Offset1"].Text.Trim();
            p.Coef1 = TextFields["Coef1"].Text.Trim();
            p.TempOffset1 = TextFields["TempOffset1"].Text.Trim();
            p.TempCoef1 = TextFields["TempCoef1"].Text.Trim();
            p.ALARM_HH_1 = TextFields["ALARM_HH_1"].Text.Trim();
            p.ALARM_HL_1 = TextFields["ALARM_HL_1"].Text.Trim();
            p.ALARM_LH_1 = TextFields["ALARM_LH_1"].Text.Trim();
            p.ALARM_LL_1 = TextFields["ALARM_LL_1"].Text.Trim();
            p.WARNING_HH_1 = TextFields["WARNING_HH_1"].Text.Trim();
            p.WARNING_HL_1 = TextFields["WARNING_HL_1"].Text.Trim();
            p.WARNING_LH_1 = TextFields["WARNING_LH_1"].Text.Trim();
            p.WARNING_LL_1 = TextFields["WARNING_LL_1"].Text.Trim();
            p.Offset2 = TextFields["Offset2"].Text.Trim();
            p.Coef2 = TextFields["Coef2"].Text.Trim();
            p.TempOffset2 = TextFields["TempOffset2"].Text.Trim();
            p.TempCoef2 = TextFields["TempCoef2"].Text.Trim();
            p.ALARM_HH_2 = TextFields["ALARM_HH_2"].Text.Trim();
            p.ALARM_HL_2 = TextFields["ALARM_HL_2"].Text.Trim();
            p.ALARM_LH_2 = TextFields["ALARM_LH_2"].Text.Trim();
            p.ALARM_LL_2 = TextFields["ALARM_LL_2"].Text.Trim();
            p.WARNING_HH_2 = TextFields["WARNING_HH_2"].Text.Trim();
            p.WARNING_HL_2 = TextFields["WARNING_HL_2"].Text.Trim();
            p.WARNING_LH_2 = TextFields["WARNING_LH_2"].Text.Trim();
            p.WARNING_LL_2 = TextFields["WARNING_LL_2"].Text.Trim();
            p.Email1 = TextFields["Email1"].Text.Trim();
            p.Email2 = TextFields["Email2"].Text.Trim();
            p.Email3 = TextFields["Email3"].Text.Trim();
            p.Email4 = TextFields["Email4"].Text.Trim();
            p.Email5 = TextFields["Email5"].Text.Trim();
            // The user name comes from the login form's shared account.
            p.LastModifBy = NSLogin.frmLogin.Variables.Account.USERNAME;
            // UTC with the invariant culture and a 24-hour pattern, so the text does not depend on
            // the machine's time zone or regional settings.
            p.LastModifDateTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return p;
        }

        /// <summary>
        /// The column list and values that follow "INSERT INTO `user`.AlertGen " in
        /// MyDataBaseAccess.AddAlert2InServer; every value is escaped as a MySQL string.
        /// </summary>
        private static string BuildInsertTail(AlertGenerationParameters p)
        {
            // Columns and values pair by position: both arrays hold 41 entries in the same order,
            // and a new column must be added at the same place in each.
            string[] columns =
            {
                "Activated", "AlertType", "AlertStatus", "AlertInterval",
                "SiteID1", "DeviceID1", "Quantity1", "Offset1", "Coef1", "TempOffset1", "TempCoef1",
                "SiteID2", "DeviceID2", "Quantity2", "Offset2", "Coef2", "TempOffset2", "TempCoef2",
                "ALARM_HH_1", "ALARM_HL_1", "ALARM_LH_1", "ALARM_LL_1",
                "ALARM_HH_2", "ALARM_HL_2", "ALARM_LH_2", "ALARM_LL_2",
                "WARNING_HH_1", "WARNING_HL_1", "WARNING_LH_1", "WARNING_LL_1",
                "WARNING_HH_2", "WARNING_HL_2", "WARNING_LH_2", "WARNING_LL_2",
                "Email1", "Email2", "Email3", "Email4", "Email5",
                "LastModifBy", "LastModifDateTime"
            };
            string[] values =
            {
                p.Activated, p.AlertType.ToString(), p.AlertStatus.ToString(), p.AlertInterval,
                p.SiteID1, p.DeviceID1, p.Quantity1, p.Offset1, p.Coef1, p.TempOffset1, p.TempCoef1,
                p.SiteID2, p.DeviceID2, p.Quantity2, p.Offset2, p.Coef2, p.TempOffset2, p.TempCoef2,
                p.ALARM_HH_1, p.ALARM_HL_1, p.ALARM_LH_1, p.ALARM_LL_1,
                p.ALARM_HH_2, p.ALARM_HL_2, p.ALARM_LH_2, p.ALARM_LL_2,
                p.WARNING_HH_1, p.WARNING_HL_1, p.WARNING_LH_1, p.WARNING_LL_1,
                p.WARNING_HH_2, p.WARNING_HL_2, p.WARNING_LH_2, p.WARNING_LL_2,
                p.Email1, p.Email2, p.Email3, p.Email4, p.Email5,
                p.LastModifBy, p.LastModifDateTime
            };
            // Column names are quoted with backticks; the values part is opened here and closed
            // after the loop.
            string tail = "(`" + string.Join("`,`", columns) + "`) values (";
            for (int i = 0; i < values.Length; i++)
            {
                // Every value, numeric ones too, is written as a quoted string after
                // MySqlHelper.EscapeString, and a null becomes an empty string; an activated alert
                // of the first type starts the list as '1','1','0'.
                tail += (i > 0 ? "," : "") + "'" + MySqlHelper.EscapeString(values[i] ?? "") + "'";
            }
            return tail + ");";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AlertGenerationParameters p = GetParameters();
            // The first site and device are always required; the first quantity is required unless
            // the type is 3, DISCONNECTION_ALERT. The interval, thresholds and e-mails are not
            // checked.
            if (p.SiteID1.Length == 0 || p.DeviceID1.Length == 0 || (p.AlertType != 3 && p.Quantity1.Length == 0))
            {
                MessageBox.Show(this, "Choose the site, device and quantity of the alert.", "Alert Generation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Type 2, THRESHOLD_ALERT_2D, also needs the second site, device and quantity.
            if (p.AlertType == 2 && (p.SiteID2.Length == 0 || p.DeviceID2.Length == 0 || p.Quantity2.Length == 0))
            {
                MessageBox.Show(this, "A two-measurement alert needs the second site, device and quantity.", "Alert Generation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The insert runs before DialogResult is set, so the caller sees OK only after
            // AddAlert2InServer has returned.
            MyDataBaseAccess.AddAlert2InServer(BuildInsertTail(p));
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>Adds a caption and a text box for one AlertGen column to a group.</summary>
        private void AddTextField(Control parent, string column, string caption, string value, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // The label sits 3 pixels lower than its box to line up with the box text, and the box
            // starts 100 pixels to the right of the label.
            label.Location = new Point(x, y + 3);
            label.Name = "lbl" + column;
            label.Text = caption;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(x + 100, y);
            textBox.Name = "txt" + column;
            textBox.Size = new Size(150, 20);
            textBox.Text = value;
            parent.Controls.Add(label);
            parent.Controls.Add(textBox);
            // The indexer replaces an earlier box under the same column, so the last one added is
            // the one GetParameters reads.
            TextFields[column] = textBox;
        }

        /// <summary>
        /// Besides the fixed controls, this creates the measurement groups and e-mail boxes through
        /// InitializeMeasurementGroup and AddTextField, and wires the device and site handlers
        /// after the groups have set up those controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbGeneral = new GroupBox();
            this.chkbxActivated = new CheckBox();
            this.lblAlertType = new Label();
            this.cmbxAlertType = new ComboBox();
            this.lblAlertInterval = new Label();
            this.txtAlertInterval = new TextBox();
            this.gbMeasurement1 = new GroupBox();
            this.txtSiteID1 = new TextBox();
            this.cmbxDeviceID1 = new ComboBox();
            this.cmbxQuantity1 = new ComboBox();
            this.gbMeasurement2 = new GroupBox();
            this.txtSiteID2 = new TextBox();
            this.cmbxDeviceID2 = new ComboBox();
            this.cmbxQuantity2 = new ComboBox();
            this.gbEmails = new GroupBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.gbGeneral.SuspendLayout();
            this.gbMeasurement1.SuspendLayout();
            this.gbMeasurement2.SuspendLayout();
            this.gbEmails.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbGeneral
            // 
            this.gbGeneral.Controls.Add(this.chkbxActivated);
            this.gbGeneral.Controls.Add(this.lblAlertType);
            this.gbGeneral.Controls.Add(this.cmbxAlertType);
            this.gbGeneral.Controls.Add(this.lblAlertInterval);
            this.gbGeneral.Controls.Add(this.txtAlertInterval);
            this.gbGeneral.Location = new Point(12, 12);
            this.gbGeneral.Name = "gbGeneral";
            this.gbGeneral.Size = new Size(560, 80);
            this.gbGeneral.TabIndex = 0;
            this.gbGeneral.TabStop = false;
            this.gbGeneral.Text = "Alert";
            // 
            // chkbxActivated
            // 
            this.chkbxActivated.AutoSize = true;
            this.chkbxActivated.Checked = true;
            this.chkbxActivated.Location = new Point(10, 22);
            this.chkbxActivated.Name = "chkbxActivated";
            this.chkbxActivated.Text = "Activated";
            // 
            // lblAlertType
            // 
            this.lblAlertType.AutoSize = true;
            this.lblAlertType.Location = new Point(280, 25);
            this.lblAlertType.Name = "lblAlertType";
            this.lblAlertType.Text = "Alert type";
            // 
            // cmbxAlertType
            // 
            this.cmbxAlertType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbxAlertType.Items.AddRange(AlertTypeNames);
            this.cmbxAlertType.Location = new Point(380, 22);
            this.cmbxAlertType.Name = "cmbxAlertType";
            this.cmbxAlertType.Size = new Size(170, 21);
            // 
            // lblAlertInterval
            // 
            this.lblAlertInterval.AutoSize = true;
            this.lblAlertInterval.Location = new Point(10, 52);
            this.lblAlertInterval.Name = "lblAlertInterval";
            this.lblAlertInterval.Text = "Interval";
            // 
            // txtAlertInterval
            // 
            this.txtAlertInterval.Location = new Point(110, 49);
            this.txtAlertInterval.Name = "txtAlertInterval";
            this.txtAlertInterval.Size = new Size(150, 20);
            // 
            // gbMeasurement1
            // 
            this.gbMeasurement1.Location = new Point(12, 98);
            this.gbMeasurement1.Name = "gbMeasurement1";
            this.gbMeasurement1.Size = new Size(275, 440);
            this.gbMeasurement1.TabIndex = 1;
            this.gbMeasurement1.TabStop = false;
            this.gbMeasurement1.Text = "Measurement 1";
            // 
            // gbMeasurement2
            // 
            this.gbMeasurement2.Location = new Point(297, 98);
            this.gbMeasurement2.Name = "gbMeasurement2";
            this.gbMeasurement2.Size = new Size(275, 440);
            this.gbMeasurement2.TabIndex = 2;
            this.gbMeasurement2.TabStop = false;
            this.gbMeasurement2.Text = "Measurement 2";
            InitializeMeasurementGroup(this.gbMeasurement1, "1", this.txtSiteID1, this.cmbxDeviceID1, this.cmbxQuantity1);
            InitializeMeasurementGroup(this.gbMeasurement2, "2", this.txtSiteID2, this.cmbxDeviceID2, this.cmbxQuantity2);
            this.cmbxDeviceID1.SelectedIndexChanged += new EventHandler(this.cmbxDeviceID1_SelectedIndexChanged);
            this.cmbxDeviceID2.SelectedIndexChanged += new EventHandler(this.cmbxDeviceID2_SelectedIndexChanged);
            this.txtSiteID2.Leave += new EventHandler(this.txtSiteID2_Leave);
            // 
            // gbEmails
            // 
            this.gbEmails.Location = new Point(12, 544);
            this.gbEmails.Name = "gbEmails";
            this.gbEmails.Size = new Size(560, 100);
            this.gbEmails.TabIndex = 3;
            this.gbEmails.TabStop = false;
            this.gbEmails.Text = "E-mail recipients";
            AddTextField(this.gbEmails, "Email1", "E-mail 1", "", 10, 18);
            AddTextField(this.gbEmails, "Email2", "E-mail 2", "", 10, 44);
            AddTextField(this.gbEmails, "Email3", "E-mail 3", "", 10, 70);
            AddTextField(this.gbEmails, "Email4", "E-mail 4", "", 290, 18);
            AddTextField(this.gbEmails, "Email5", "E-mail 5", "", 290, 44);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(416, 652);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(497, 652);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmAlertGeneration
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(584, 687);
            this.Controls.Add(this.gbGeneral);
            this.Controls.Add(this.gbMeasurement1);
            this.Controls.Add(this.gbMeasurement2);
            this.Controls.Add(this.gbEmails);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAlertGeneration";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alert Generation";
            this.gbGeneral.ResumeLayout(false);
            this.gbGeneral.PerformLayout();
            this.gbMeasurement1.ResumeLayout(false);
            this.gbMeasurement1.PerformLayout();
            this.gbMeasurement2.ResumeLayout(false);
            this.gbMeasurement2.PerformLayout();
            this.gbEmails.ResumeLayout(false);
            this.gbEmails.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Site, device and quantity of one measurement, then its calibration and thresholds.</summary>
        private void InitializeMeasurementGroup(GroupBox group, string suffix, TextBox site, ComboBox device, ComboBox quantity)
        {
            Label lblSite = new Label();
            lblSite.AutoSize = true;
            lblSite.Location = new Point(10, 23);
            lblSite.Text = "Site ID";
            // The site, device and quantity controls are the form's own fields, placed here so
            // both groups share one layout.
            site.Location = new Point(110, 20);
            site.Name = "txtSiteID" + suffix;
            site.Size = new Size(150, 20);
            Label lblDevice = new Label();
            lblDevice.AutoSize = true;
            lblDevice.Location = new Point(10, 49);
            lblDevice.Text = "Device ID";
            device.Location = new Point(110, 46);
            device.Name = "cmbxDeviceID" + suffix;
            device.Size = new Size(150, 21);
            Label lblQuantity = new Label();
            lblQuantity.AutoSize = true;
            lblQuantity.Location = new Point(10, 75);
            lblQuantity.Text = "Quantity";
            quantity.Location = new Point(110, 72);
            quantity.Name = "cmbxQuantity" + suffix;
            quantity.Size = new Size(150, 21);
            group.Controls.Add(lblSite);
            group.Controls.Add(site);
            group.Controls.Add(lblDevice);
            group.Controls.Add(device);
            group.Controls.Add(lblQuantity);
            group.Controls.Add(quantity);
            // Threshold rows start below the three top rows at 20, 46 and 72 and step 26 pixels,
            // so the twelve fields run from 100 to 386, inside the 440-pixel group.
            int y = 100;
            foreach (string field in MeasurementFields)
            {
                // ALARM and WARNING names take "_" before the suffix and the others take it
                // directly, so ALARM_HH becomes ALARM_HH_1 and Offset becomes Offset1, the keys
                // GetParameters reads.
                string column = field.StartsWith("ALARM", StringComparison.Ordinal) || field.StartsWith("WARNING", StringComparison.Ordinal)
                    ? field + "_" + suffix : field + suffix;
                // Coef starts at "1", Offset, TempOffset and TempCoef at "0", and the thresholds
                // empty.
                string value = field == "Coef" ? "1" : (field == "Offset" || field.StartsWith("Temp", StringComparison.Ordinal) ? "0" : "");
                // The caption shows the field with spaces for underscores, such as "ALARM HH".
                AddTextField(group, column, field.Replace('_', ' '), value, 10, y);
                y += 26;
            }
        }
    }
}
