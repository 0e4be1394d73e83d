/*
 * Shows, in a read-only grid filled on the form's Load event, one row per quantity of each device
 * the server lists for the site. The info list and the status summaries are fetched once. Each
 * quantity then draws on the local device stream, the matching summary and its own alert-level
 * query to the server. An exception ends the fill and shows its message in the status bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NSAllClasses;
using NSDataBaseAccess;

namespace NSDemoDisplay
{
    /// <summary>
    /// Remote configuration view of a site: every device the server lists for the site, with
    /// the settings the server holds for each of its quantities (calibration coefficient and
    /// offset from Info, alert thresholds from QuantityList, the alert interval from the latest
    /// Status summary).
    /// </summary>
    public class RemoteConfig : Form
    {
        /// <summary>
        /// Set once by the constructor; a null or empty ID leaves the grid empty and shows a
        /// notice.
        /// </summary>
        private readonly string SiteID;

        private Label lblSite;
        private DataGridView dgvDevices;
        private Button btnClose;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tsslStatus;

        public RemoteConfig(string siteID)
        {
            InitializeComponent();
            SiteID = siteID;
            lblSite.Text = "Site ID: " + SiteID;
            this.Text = "Remote Configuration - " + SiteID;
        }

        private void RemoteConfig_Load(object sender, EventArgs e)
        {
            LoadSiteDevices();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// One row per device and quantity. Devices without a quantity get one row with the
        /// device settings only.
        /// </summary>
        private void LoadSiteDevices()
        {
            dgvDevices.Rows.Clear();
            if (string.IsNullOrEmpty(SiteID))
            {
                tsslStatus.Text = "No site selected.";
                return;
            }
            try
            {
                Cursor = Cursors.WaitCursor;
                AllClasses.InfoListClass infoList = MyDataBaseAccess.GetTheSensorInfoFromServerForAGivenSite(SiteID);
                // Fetched once and searched in memory for each quantity, rather than queried per
                // row.
                List<AllClasses.DeviceStausSummary> statusList = MyDataBaseAccess.GetTheAccountDevicesStatusFromServer();
                for (int i = 0; i < infoList.Items.Count; i++)
                {
                    AllClasses.InfoClass info = infoList.Items[i];
                    // Null when the device is not in the local sensor list; its coefficient and
                    // offset cells then stay blank.
                    AllClasses.DeviceClass device = AllClasses.DemoSensorList.GetDeviceFromHexID(info.DID_Hex);
                    if (info.Sync_DataFormat.Count == 0)
                    {
                        // Only the first seven cells are filled; the quantity, calibration,
                        // threshold and interval cells remain empty.
                        dgvDevices.Rows.Add(info.DID_Hex, info.SID_Hex, info.CustomizedDeviceName, info.Description, info.DeviceType,
                            info.DeviceStatus ? "Active" : "Inactive", info.FirmwareVersion.ToString());
                        continue;
                    }
                    for (int j = 0; j < info.Sync_DataFormat.Count; j++)
                    {
                        uint dataFormat = info.Sync_DataFormat[j];
                        string coef = "";
                        string offset = "";
                        // An index of -1 means the device does not measure this data format, so
                        // GetStream is dereferenced only for formats it knows.
                        if (device != null && device.GetMeasIndexFromDataFormatNum(dataFormat) != -1)
                        {
                            AllClasses.QuantityDataStream stream = device.Data.GetStream(dataFormat);
                            coef = stream.Coef.ToString();
                            offset = stream.Offset.ToString();
                        }
                        double lvlHH, lvlH, lvlL, lvlLL;
                        // Summaries hold numeric IDs, so the hex IDs are converted before
                        // comparing; with no match, Find gives null and the interval cell is
                        // blank.
                        AllClasses.DeviceStausSummary status = statusList.Find(st => st.DeviceID == AllClasses.HexID2Dec(info.DID_Hex) &&
                            st.SiteID == AllClasses.HexID2Dec(info.SID_Hex) && st.Quantity == dataFormat);
                        // A return of 0 means the levels were found; any other result blanks all
                        // four threshold cells and ignores the out values.
                        bool levelsFound = MyDataBaseAccess.getAlertLevelsForPlotting(NSLogin.frmLogin.Variables.Account.USERNAME,
                            info.SID_Hex, info.DID_Hex, dataFormat, out lvlHH, out lvlH, out lvlL, out lvlLL) == 0;
                        // Values follow the column order set in InitializeComponent, so thresholds
                        // go in as LL, L, H, HH, not in the out-parameter order.
                        dgvDevices.Rows.Add(info.DID_Hex, info.SID_Hex, info.CustomizedDeviceName, info.Description, info.DeviceType,
                            info.DeviceStatus ? "Active" : "Inactive", info.FirmwareVersion.ToString(),
                            AllClasses.QuantityBank.GetQuantityNameFromDataFormat(dataFormat), dataFormat.ToString(), coef, offset,
                            levelsFound ? lvlLL.ToString() : "", levelsFound ? lvlL.ToString() : "",
                            levelsFound ? lvlH.ToString() : "", levelsFound ? lvlHH.ToString() : "",
                            status != null ? status.Interval : "");
                    }
                }
                // Counts devices, not rows: three devices with two quantities each fill six rows
                // but report 3 device(s).
                tsslStatus.Text = infoList.Items.Count.ToString() + " device(s)";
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

        private void InitializeComponent()
        {
            this.lblSite = new Label();
            this.dgvDevices = new DataGridView();
            this.btnClose = new Button();
            this.statusStrip = new StatusStrip();
            this.tsslStatus = new ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new Point(12, 12);
            this.lblSite.Name = "lblSite";
            this.lblSite.Text = "Site ID:";
            // 
            // dgvDevices
            // 
            this.dgvDevices.AllowUserToAddRows = false;
            this.dgvDevices.AllowUserToDeleteRows = false;
            this.dgvDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDevices.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDevices.Columns.Add("DID", "Device ID");
            this.dgvDevices.Columns.Add("SID", "Site ID");
            this.dgvDevices.Columns.Add("TTL", "Name");
            this.dgvDevices.Columns.Add("DES", "Description");
            this.dgvDevices.Columns.Add("TYP", "Type");
            this.dgvDevices.Columns.Add("STT", "Status");
            this.dgvDevices.Columns.Add("FirmVer", "Firmware");
            this.dgvDevices.Columns.Add("Quantity", "Quantity");
            this.dgvDevices.Columns.Add("DataFormat", "Data format");
            this.dgvDevices.Columns.Add("COF", "Coefficient");
            this.dgvDevices.Columns.Add("DOF", "Offset");
            this.dgvDevices.Columns.Add("THRLL", "Low-low");
            this.dgvDevices.Columns.Add("THRL", "Low");
            this.dgvDevices.Columns.Add("THRH", "High");
            this.dgvDevices.Columns.Add("THRHH", "High-high");
            this.dgvDevices.Columns.Add("Interval", "Alert interval");
            this.dgvDevices.Location = new Point(12, 32);
            this.dgvDevices.Name = "dgvDevices";
            this.dgvDevices.ReadOnly = true;
            this.dgvDevices.RowHeadersVisible = false;
            this.dgvDevices.Size = new Size(860, 400);
            this.dgvDevices.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(797, 440);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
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
            // RemoteConfig
            // 
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(884, 495);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.dgvDevices);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.statusStrip);
            this.Name = "RemoteConfig";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Remote Configuration";
            this.Load += new EventHandler(this.RemoteConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
