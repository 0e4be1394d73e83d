/*
 * Lists the alert definitions of one site in a grid and lets the user add or delete them. The site
 * combo is filled from the logged-in account's allowed sites. Loading the form, changing the site
 * after the form is shown, or an add dialog closed with OK all go through LoadAlerts, which keeps
 * Alerts and the grid rows in the same order so that a row index selects its definition. Deleting
 * turns the selected definition's text fields into a numeric alert record, removes the server
 * alert, deletes the matching AlertGen row and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NSAllClasses;
using NSDataBaseAccess;

namespace NSDemoDisplay
{
    /// <summary>
    /// Alert management: lists the alert definitions of a site (server AlertGen table), opens
    /// frmAlertGeneration to add one, and deletes the selected one.
    /// </summary>
    public class frmAlertMgmt : Form
    {
        /// <summary>
        /// Indexed by AlertType - 1, so type 1 maps to the first name.
        /// </summary>
        private static readonly string[] AlertTypeNames = { "THRESHOLD_ALERT_1D", "THRESHOLD_ALERT_2D", "DISCONNECTION_ALERT" };

        /// <summary>The definitions shown, one per grid row.</summary>
        private List<frmAlertGeneration.AlertGenerationParameters> Alerts = new List<frmAlertGeneration.AlertGenerationParameters>();

        private Label lblSite;
        private ComboBox cmbxSite;
        private DataGridView dgvAlerts;
        private Button btnAdd;
        private Button btnDelete;
        private Button btnClose;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tsslStatus;

        public frmAlertMgmt()
        {
            InitializeComponent();
            // Both checks let the form open with an empty combo when there is no account or site
            // list; SelectedSiteID is then "" and LoadAlerts reports that no site is selected.
            if (NSLogin.frmLogin.Variables.Account != null && NSLogin.frmLogin.Variables.Account.AllowedSiteIDs != null)
            {
                foreach (MyDataBaseAccess.SiteInfo site in NSLogin.frmLogin.Variables.Account.AllowedSiteIDs)
                {
                    cmbxSite.Items.Add(site.SiteID);
                }
            }
            if (cmbxSite.Items.Count > 0)
            {
                // This raises SelectedIndexChanged while the form is not yet visible, so the
                // handler skips it and frmAlertMgmt_Load does the first load instead.
                cmbxSite.SelectedIndex = 0;
            }
        }

        private string SelectedSiteID
        {
            // Whitespace-only text counts as no site because of the trim.
            get { return cmbxSite.Text.Trim(); }
        }

        private static string AlertTypeName(short alertType)
        {
            // Example: 2 gives "THRESHOLD_ALERT_2D", while 0 or 4 fall back to their number text,
            // such as "4".
            return (alertType >= 1 && alertType <= AlertTypeNames.Length) ? AlertTypeNames[alertType - 1] : alertType.ToString();
        }

        private static string QuantityName(string dataFormatText)
        {
            uint dataFormat;
            // Text that does not parse, or parses to 0, is shown unchanged. For example, "9101"
            // becomes the quantity bank's name, but "abc" and "0" stay as they are.
            if (uint.TryParse(dataFormatText, out dataFormat) && dataFormat != 0)
            {
                return AllClasses.QuantityBank.GetQuantityNameFromDataFormat(dataFormat);
            }
            return dataFormatText;
        }

        private void LoadAlerts()
        {
            // Both collections are cleared first, so an early return or a failed import leaves the
            // grid and Alerts empty together.
            dgvAlerts.Rows.Clear();
            Alerts.Clear();
            if (SelectedSiteID.Length == 0)
            {
                tsslStatus.Text = "No site selected.";
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                // The import uses the shared reader and connection in MyDataBaseAccess.Variables,
                // which are closed here once the list is built.
                Alerts = MyDataBaseAccess.ImportAllAlertsFromServer(SelectedSiteID);
                if (MyDataBaseAccess.Variables.reader != null)
                    MyDataBaseAccess.Variables.reader.Close();
                if (MyDataBaseAccess.Variables.conn != null)
                    MyDataBaseAccess.Variables.conn.Close();
                foreach (frmAlertGeneration.AlertGenerationParameters a in Alerts)
                {
                    // The values must follow the order of the twelve columns added in
                    // InitializeComponent.
                    dgvAlerts.Rows.Add(a.Activated == "1" ? "Yes" : "No", AlertTypeName(a.AlertType),
                        a.SiteID1, a.DeviceID1, QuantityName(a.Quantity1),
                        a.SiteID2, a.DeviceID2, QuantityName(a.Quantity2),
                        a.AlertInterval, a.AlertStatus.ToString(), a.LastModifBy, a.LastModifDateTime);
                }
                tsslStatus.Text = Alerts.Count.ToString() + " alert(s)";
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void frmAlertMgmt_Load(object sender, EventArgs e)
        {
            LoadAlerts();
        }

        private void cmbxSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                LoadAlerts();
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (SelectedSiteID.Length == 0)
            {
                tsslStatus.Text = "No site selected.";
                return;
            }
            using (frmAlertGeneration f = new frmAlertGeneration(SelectedSiteID))
            {
                // Only an OK result reloads; a cancelled dialog leaves the grid as it was.
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    LoadAlerts();
                }
            }
        }

        /// <summary>
        /// Removes the server alert of the selected definition (MyDataBaseAccess.DeleteAlertInserver,
        /// table Alert, decimal IDs) and the definition itself from AlertGen.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The grid row index is used as the index into Alerts. This check returns when there
            // is no current row or when the row has no matching definition.
            if (dgvAlerts.CurrentRow == null || dgvAlerts.CurrentRow.Index < 0 || dgvAlerts.CurrentRow.Index >= Alerts.Count)
            {
                return;
            }
            frmAlertGeneration.AlertGenerationParameters a = Alerts[dgvAlerts.CurrentRow.Index];
            if (MessageBox.Show(this, "Delete the " + AlertTypeName(a.AlertType) + " alert of " + a.DeviceID1 + "?", "Alert Management",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                AllClasses.DeviceStausSummary alert = new AllClasses.DeviceStausSummary();
                // IDs are held as dashed hex text and quantities as decimal text. Empty IDs and
                // unparseable quantities become 0, and the ushort casts keep only the low 16 bits.
                alert.DeviceID = HexToNumber(a.DeviceID1);
                alert.SiteID = (ushort)HexToNumber(a.SiteID1);
                alert.Quantity = (ushort)NumberOf(a.Quantity1);
                alert.AlertType = (byte)a.AlertType;
                alert.DeviceID2 = HexToNumber(a.DeviceID2);
                alert.SiteID2 = (ushort)HexToNumber(a.SiteID2);
                alert.Quantity2 = (ushort)NumberOf(a.Quantity2);
                // The server alert is removed before the definition. If that call throws, the
                // definition stays and the message appears in the status bar.
                MyDataBaseAccess.DeleteAlertInserver(alert);
                DeleteAlertDefinition(a);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
            // The reload runs after a failure too, so the grid shows what the server now holds.
            LoadAlerts();
        }

        private static uint HexToNumber(string hexID)
        {
            // Null or empty text gives 0 without calling HexID2Dec.
            return string.IsNullOrEmpty(hexID) ? 0 : AllClasses.HexID2Dec(hexID);
        }

        private static uint NumberOf(string text)
        {
            uint value;
            return uint.TryParse(text, out value) ? value : 0;
        }

        /// <summary>Deletes the AlertGen row of a definition, matched on all its identifying columns.</summary>
        private static void DeleteAlertDefinition(frmAlertGeneration.AlertGenerationParameters a)
        {
            // The table is qualified by the quoted user name, and all values are bound as
            // parameters. Matching on LastModifDateTime as well limits the delete to rows with
            // that exact modification time.
            string query = "delete from " + MyDataBaseAccess.QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".AlertGen" +
                " where SiteID1 = @SiteID1 and DeviceID1 = @DeviceID1 and Quantity1 = @Quantity1" +
                " and SiteID2 = @SiteID2 and DeviceID2 = @DeviceID2 and Quantity2 = @Quantity2" +
                " and AlertType = @AlertType and LastModifDateTime = @LastModifDateTime;";
            // If no connection opens, nothing is deleted and nothing is reported, but the caller
            // still reloads.
            if (!MyDataBaseAccess.CreateMySqlConnection())
                return;
            try
            {
                MySqlCommand cmd = new MySqlCommand(query, MyDataBaseAccess.Variables.conn);
                cmd.Parameters.AddWithValue("@SiteID1", a.SiteID1);
                cmd.Parameters.AddWithValue("@DeviceID1", a.DeviceID1);
                cmd.Parameters.AddWithValue("@Quantity1", a.Quantity1);
                cmd.Parameters.AddWithValue("@SiteID2", a.SiteID2);
                cmd.Parameters.AddWithValue("@DeviceID2", a.DeviceID2);
                cmd.Parameters.AddWithValue("@Quantity2", a.Quantity2);
                cmd.Parameters.AddWithValue("@AlertType", a.AlertType);
                cmd.Parameters.AddWithValue("@LastModifDateTime", a.LastModifDateTime);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // The shared connection is closed even when ExecuteNonQuery throws; that exception
                // then reaches the catch in btnDelete_Click.
                MyDataBaseAccess.Variables.conn.Close();
            }
        }

        /// <summary>
        /// CancelButton is set to this button, so Escape also closes the form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The grid is read-only and allows one full-row selection, so CurrentRow is the single
        /// definition that Delete acts on.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSite = new Label();
            this.cmbxSite = new ComboBox();
            this.dgvAlerts = new DataGridView();
            this.btnAdd = new Button();
            this.btnDelete = new Button();
            this.btnClose = new Button();
            this.statusStrip = new StatusStrip();
            this.tsslStatus = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlerts)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new Point(12, 15);
            this.lblSite.Name = "lblSite";
            this.lblSite.Text = "Site ID";
            // 
            // cmbxSite
            // 
            this.cmbxSite.Location = new Point(60, 12);
            this.cmbxSite.Name = "cmbxSite";
            this.cmbxSite.Size = new Size(150, 21);
            this.cmbxSite.TabIndex = 0;
            this.cmbxSite.SelectedIndexChanged += new EventHandler(this.cmbxSite_SelectedIndexChanged);
            // 
            // dgvAlerts
            // 
            this.dgvAlerts.AllowUserToAddRows = false;
            this.dgvAlerts.AllowUserToDeleteRows = false;
            this.dgvAlerts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvAlerts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvAlerts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAlerts.Columns.Add("Activated", "Activated");
            this.dgvAlerts.Columns.Add("AlertType", "Alert type");
            this.dgvAlerts.Columns.Add("SiteID1", "Site 1");
            this.dgvAlerts.Columns.Add("DeviceID1", "Device 1");
            this.dgvAlerts.Columns.Add("Quantity1", "Quantity 1");
            this.dgvAlerts.Columns.Add("SiteID2", "Site 2");
            this.dgvAlerts.Columns.Add("DeviceID2", "Device 2");
            this.dgvAlerts.Columns.Add("Quantity2", "Quantity 2");
            this.dgvAlerts.Columns.Add("AlertInterval", "Interval");
            this.dgvAlerts.Columns.Add("AlertStatus", "Status");
            this.dgvAlerts.Columns.Add("LastModifBy", "Modified by");
            this.dgvAlerts.Columns.Add("LastModifDateTime", "Modified (UTC)");
            this.dgvAlerts.Location = new Point(12, 40);
            this.dgvAlerts.MultiSelect = false;
            this.dgvAlerts.Name = "dgvAlerts";
            this.dgvAlerts.ReadOnly = true;
            this.dgvAlerts.RowHeadersVisible = false;
            this.dgvAlerts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvAlerts.Size = new Size(760, 360);
            this.dgvAlerts.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAdd.Location = new Point(535, 408);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(75, 23);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "Add...";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDelete.Location = new Point(616, 408);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(697, 408);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.tsslStatus });
            this.statusStrip.Name = "statusStrip";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Text = "Ready";
            // 
            // frmAlertMgmt
            // 
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 461);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.cmbxSite);
            this.Controls.Add(this.dgvAlerts);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.statusStrip);
            this.Name = "frmAlertMgmt";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Alert Management";
            this.Load += new EventHandler(this.frmAlertMgmt_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlerts)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
