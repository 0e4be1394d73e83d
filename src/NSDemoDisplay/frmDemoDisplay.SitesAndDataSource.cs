/*
 * Handles the main form's events for sensor status, the four motion-detection sites, the local
 * data source, the time window, data export, site names and sign-in. The handlers work on shared
 * form state: DemoSensorList for sensors, DemoSeriesList for plotted series with its begin time,
 * end time and window length, the name and ID lists behind the grids and combo boxes, and the
 * Constants.DoNotRunDateTimeEventHandler flag, which is raised while the date pickers are set from
 * code. A typical path reads a hex device ID from the sensor grid and maps it to an index in
 * DemoSensorList. It then changes or loads that sensor's data and either clears and repopulates
 * the grids or replots on the last chart in main_charts. Each handler with a body catches any
 * exception and shows its message in the status strip instead of letting it escape the event.
 */
#pragma warning disable CA1416
#pragma warning disable CA1416
#pragma warning disable CS0116
using NSAccounts;
using NSAllClasses;
using NSDataBaseAccess;
using NSDeviceProperties;
using NSLogin;
using NSMyFileOperation;
using NSMyMath;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static NSAllClasses.AllClasses;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : System.Windows.Forms.Form
    {
        /// <summary>
        /// activate or deactivate the sensor.
        /// </summary>
        private void btnActiveInactive_Click(object sender, EventArgs e)
        {
            try
            {
                int CurrentDeviceIndx;
                // Only a selected ID of exactly 11 characters is treated as a device ID; any other
                // length skips the toggle, but the grids below are still cleared and refreshed.
                if (GetDataGridSensorID().Length == 11)
                {
                    CurrentDeviceIndx = DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    // The lookup result is used only when it is below MaxSensorNum; any larger
                    // index is treated as no match, and nothing is toggled.
                    if (CurrentDeviceIndx < Constants.MaxSensorNum)
                    {
                        // Flips the sensor's active flag: false becomes true, and true becomes
                        // false.
                        if (DemoSensorList.Sensor[CurrentDeviceIndx].Info.DeviceStatus == false)
                            DemoSensorList.Sensor[CurrentDeviceIndx].Info.DeviceStatus = true;
                        else
                            DemoSensorList.Sensor[CurrentDeviceIndx].Info.DeviceStatus = false;
                    }
                }
                // Both grids and the lists that mirror them are emptied before
                // AutomaticUpdateSensorList runs, so whatever it adds starts from empty state
                // instead of being appended to stale rows.
                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                dgQuantity.Rows.Clear();
                AutomaticUpdateSensorList();
            }
            catch (Exception myException)
            {
                // Returning here leaves the grids in whatever partly cleared state the exception
                // interrupted.
                tsslStatus.Text = myException.Message;
                return;
            }

        }

        private void rbInactive_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same clear-then-refresh sequence as the Active filter below, so switching the
                // filter either way empties both grids and their lists before
                // AutomaticUpdateSensorList runs.
                dgQuantity.Rows.Clear();

                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                AutomaticUpdateSensorList();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void rbActive_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors rbInactive_CheckedChanged; the two handlers must stay in step, or one
                // filter direction will keep stale rows.
                dgQuantity.Rows.Clear();

                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                AutomaticUpdateSensorList();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        public void UpdateMotionDTPanels()
        {
            // Indexes tab pages 0–3 and sites 0–3 directly, so this needs at least four tab pages
            // and four sites; the label format here differs from the plain ID that the
            // btnChangeSiteID handlers write.
            MotionDetectionPanel.TabPages[0].Text = "Site 1 ID:" + MotionDTSiteList.Site[0].SiteID;
            MotionDetectionPanel.TabPages[1].Text = "Site 2 ID:" + MotionDTSiteList.Site[1].SiteID;
            MotionDetectionPanel.TabPages[2].Text = "Site 3 ID:" + MotionDTSiteList.Site[2].SiteID;
            MotionDetectionPanel.TabPages[3].Text = "Site 4 ID:" + MotionDTSiteList.Site[3].SiteID;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Puts the motion-detection tab back into the main tab control, for example after
                // rblocalSelected has removed every tab.
                tcMainPanel.Controls.Add(tabMotionDetection);
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnClearAll0_Click(object sender, EventArgs e)
        {
            try
            {
                // Resets every sensor panel of site 0 and then every actuator panel of site 0; the
                // loop bounds come from the per-site maximums, not from how many panels are in
                // use.
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[0].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[0].ReturnActuatorPanel(i).ResetThePanel();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnClearAll1_Click(object sender, EventArgs e)
        {
            try
            {
                // Same reset as btnClearAll0_Click, applied to site 1.
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[1].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[1].ReturnActuatorPanel(i).ResetThePanel();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnClearAll2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same reset as btnClearAll0_Click, applied to site 2.
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[2].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[2].ReturnActuatorPanel(i).ResetThePanel();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnClearAll3_Click(object sender, EventArgs e)
        {
            try
            {
                // Same reset as btnClearAll0_Click, applied to site 3.
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[3].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[3].ReturnActuatorPanel(i).ResetThePanel();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void rblocalSelected(bool askForNewFile = true)
        {
            // The prompt appears only when switching from another data source and askForNewFile is
            // true; because SelectedDataSource is set to local near the end, re-entering while
            // already local skips it.
            if ((Variables.SelectedDataSource != Constants.LOCAL_DATA_SOURCE) && askForNewFile)
            {
                string message = "Do you want to create a new local session?";
                string caption = "Local Mode Source!";
                MessageBoxButtons buttons = MessageBoxButtons.YesNo;
                MessageBoxIcon icon = MessageBoxIcon.Question;

                // Displays the MessageBox.
                switch ((MessageBox.Show(message, caption, buttons, icon)))
                {

                    case System.Windows.Forms.DialogResult.Yes:
                        {
                            // Yes opens the new-session handler with null sender and args; No, or
                            // closing the box, continues with the current local database.
                            addNewToolStripMenuItem_Click(null, null);
                            break;
                        }
                    case System.Windows.Forms.DialogResult.No:
                        {
                            break;
                        }
                }
            }

            // Iterates over an ArrayList copy because removing pages from TabPages while
            // enumerating that same collection would throw InvalidOperationException.
            foreach (TabPage item in new System.Collections.ArrayList(tcMainPanel.TabPages))
            {
                tcMainPanel.TabPages.Remove(item);
            }
            // Local mode shows only these three tabs, in this order: graph at index 0, serial port
            // at 1, table at 2.
            tcMainPanel.TabPages.Insert(0, tabGraph);
            tcMainPanel.TabPages.Insert(1, tabSerialPort);
            tcMainPanel.TabPages.Insert(2, tabTable);

            SensorListToBeShown.Clear();
            QuantityListToBeShown.Clear();
            dgSensorList.Rows.Clear();
            dgQuantity.Rows.Clear();

            // Both the left-axis and right-axis curves are removed so nothing from the previous
            // source stays plotted.
            RemoveAllCurves("Left");
            RemoveAllCurves("Right");

            // A fresh SensorList replaces the old one, and each of the MaxSensorNum slots is reset
            // before the local database's sensors are added.
            DemoSensorList = new SensorList();
            for (int i = 0; i < Constants.MaxSensorNum; i++)
                DemoSensorList.ResetAllDataOfOneSensor(i);
            List<DeviceClass> SensorInfoList = new List<DeviceClass>();

            SensorInfoList = MyDataBaseAccess.GetTheSensorInfoListFromLocalServer();

            // Row 0 serves as the template cloned for every sensor row, so the grid must hold at
            // least one row before the loop starts.
            if (dgSensorList.Rows.Count == 0)
                dgSensorList.Rows.Add();
            for (var ss = 0; ss < SensorInfoList.Count; ss++)
            {
                DemoSensorList.Sensor.Add(SensorInfoList[ss]);//add this because there are some misc senors that needs individual unit conversions.
                // Each new row is a clone of row 0 and is filled as column 0 name, column 1 hex
                // ID, column 2 device type; other handlers read the hex ID back from column 1.
                DataGridViewRow sensorRow = (DataGridViewRow)dgSensorList.Rows[0].Clone();
                sensorRow.Cells[0].Value = DemoSensorList.Sensor[ss].Info.CustomizedDeviceName;
                sensorRow.Cells[1].Value = DemoSensorList.Sensor[ss].Info.DID_Hex;
                sensorRow.Cells[2].Value = DemoSensorList.Sensor[ss].Info.DeviceType;
                SensorListToBeShown.Add(DemoSensorList.Sensor[ss].Info.DID_Hex);
                // An unacknowledged alert colours the row with the sensor's ColorCode; once
                // acknowledged, the row gets colour code 0.
                if (!DemoSensorList.Sensor[ss].Info.AlertAcked)
                    UpdatedgSensorListRowColor(sensorRow, DemoSensorList.Sensor[ss].Info.ColorCode);
                else
                    UpdatedgSensorListRowColor(sensorRow, 0);
                dgSensorList.Rows.Add(sensorRow);
                // Selecting and then deselecting the row leaves it unselected after it is added.
                dgSensorList.Rows[ss].Selected = true;
                dgSensorList.Rows[ss].Selected = false;
            }
            gbSiteSelection.Visible = false;
            gbSerialPort.Visible = true;
            // Local mode lets sensors be added to the list automatically, the opposite of the
            // site-based mode, which sets this to false.
            DemoSensorList.AutomaticSensorAddToList = true;
            dgSensorList.Columns["SensorID"].ReadOnly = true;
            AutomaticUpdateSensorList();



            gbTimeRange.Enabled = true;
            // Setting SelectedDataSource after the UI changes is what suppresses the new-session
            // prompt on the next call.
            Variables.SelectedDataSource = Constants.LOCAL_DATA_SOURCE;
            airUpdateToolStripMenuItem.Enabled = true;
            remoteConfigurationToolStripMenuItem.Enabled = false;
            registerationToolStripMenuItem.Enabled = false;
            alertGenerationToolStripMenuItem.Enabled = false;
            cmbxDownSampleRate.Enabled = true;
            // Picks the first down-sample rate, so the combo box must contain at least one item or
            // this line throws.
            cmbxDownSampleRate.Text = cmbxDownSampleRate.Items[0].ToString();
            gbDisplayFilter.Enabled = true;
            PopulateTheFilterComboBox();
            PopulateThedgvSensorList(cmbxFilter.Text);
            chkbxLiveSpectrum.Enabled = true;

            // Status, statistics, query and report-generator tabs have every control disabled
            // while in local mode.
            foreach (Control item in tabPageStatus.Controls)
                item.Enabled = false;

            foreach (Control item in tabStatistics.Controls)
                item.Enabled = false;

            foreach (Control item in tabQuery.Controls)
                item.Enabled = false;

            foreach (Control item in tabPageReportGenerator.Controls)
                item.Enabled = false;

            // The title shows Default for the default database file; otherwise it shows the
            // connection string up to ";Max Database Size". If that marker is missing, IndexOf
            // returns -1 and Substring throws, and this method does not catch it.
            if (MyDataBaseAccess.Variables.Local_DB_Connection_String.Contains("sensors_v3.sdf"))
                Text = "BrimeDex -Local Mode -Data Source=Default";
            else
                Text = ("BrimeDex -Local Mode -" + MyDataBaseAccess.Variables.Local_DB_Connection_String.Substring(0, MyDataBaseAccess.Variables.Local_DB_Connection_String.IndexOf(";Max Database Size")));
        }
        /// <summary>
        /// Returns the Info List of all the senors in a given site. It can be "All" site or a given siteID.
        /// </summary>
        public static InfoListClass GetTheSensorInfoFromServerForAGivenSite(string SiteID)
        {
            return MyDataBaseAccess.GetTheSensorInfoFromServerForAGivenSite(SiteID);
        }

        /// <summary>
        /// Local-file counterpart of the server lookup above;
        /// UpdateCustomizedNameForThisSensorInFile calls it with "All".
        /// </summary>
        public static InfoListClass GetTheSensorInfoFromlocalDataForAGivenSite(string SiteID)
        {
            return MyFileOperation.GetTheSensorInfoFromlocalDataForAGivenSite(SiteID);
        }

        /// <summary>
        /// Passes the device ID straight to the database layer and returns its result unchanged.
        /// </summary>
        public static InfoClass GetTheSensorInfoFromServerForAGivenDeviceID(string DeviceID)
        {
            return MyDataBaseAccess.GetTheSensorInfoFromServerForAGivenDeviceID(DeviceID);
        }

        private void btnChangeWinSize_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // The flag stays raised while the pickers are changed from code and is lowered at
                // the end of the normal path; the catch block does not lower it.
                Constants.DoNotRunDateTimeEventHandler = true;
                // The window is anchored at the To picker and extends back by the up-down value.
                // For example, To = 12:00:00 UTC with 3600 seconds gives BeginTime = 11:00:00 UTC,
                // which the From picker then shows in local time.
                DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
                {
                    DemoSeriesList.WindowLenInSec = (uint)udWindowSize.Value;
                    DemoSeriesList.BeginTime = DemoSeriesList.EndTime.AddSeconds(-1.0 * DemoSeriesList.WindowLenInSec);
                    dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                    dateTimePickerFrom.Refresh();
                }
                rbTimeRangeCustom.Checked = true;
                // Data is reloaded only for the server and local sources. Server mode fills from
                // the database and local mode from the Excel file, each for the new From–To range
                // converted to UTC.
                if (rbServer.Checked || rblocal.Checked)
                {
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        // Only active series reload their device's data; inactive slots are
                        // skipped.
                        if (DemoSeriesList.Series[i].Active)
                        {
                            uint DID = DemoSeriesList.Series[i].SensorDID;
                            int SeriesSensorIndx = DemoSensorList.GetSensorIndxFromDecID(DID);
                            uint DataFormat = DemoSeriesList.Series[i].DataFormat;
                            if (rbServer.Checked)
                            {
                                LocalFillDataForOneDeviceFromDataBase(DID, dateTimePickerFrom.Value.ToUniversalTime(),
                                    dateTimePickerTo.Value.ToUniversalTime(), DataFormat);
                            }
                            if (rblocal.Checked)
                            {
                                MyFileOperation.FillDataForOneDeviceFromExcelFile(DID, dateTimePickerFrom.Value.ToUniversalTime(),
                                dateTimePickerTo.Value.ToUniversalTime(), DataFormat);
                            }
                        }
                        // PlotIfActive runs inside the loop, once for every one of the
                        // MaxSeriesNum slots and always on the last chart in main_charts.
                        DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                    }
                }
                Constants.DoNotRunDateTimeEventHandler = false;
                CursorStatusUpdate();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void UpdateGraphWindowSize()
        {
            // Returns early when the end is not after the begin, which leaves WindowLenInSec and
            // the up-down unchanged.
            if (DemoSeriesList.EndTime.ToOADate() <= DemoSeriesList.BeginTime.ToOADate())
                return;
            // The span is cut down to whole seconds by the uint cast, so 90.7 seconds becomes 90.
            // A span under one second becomes 0 and returns before the up-down is touched.
            DemoSeriesList.WindowLenInSec = (uint)(DemoSeriesList.EndTime - DemoSeriesList.BeginTime).TotalSeconds;
            if (DemoSeriesList.WindowLenInSec == 0)
                return;
            // NumericUpDown throws ArgumentOutOfRangeException when given a value outside its
            // Minimum–Maximum range.
            udWindowSize.Value = DemoSeriesList.WindowLenInSec;
        }

        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
        }

        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
        }

        private void btnChangeSiteID0_Click(object sender, EventArgs e)
        {
            try
            {
                // The site ID is stored in upper case. Every sensor and actuator panel of the site
                // is then reset, and the tab shows the bare ID without the "Site 1 ID:" prefix
                // that UpdateMotionDTPanels uses.
                MotionDTSiteList.Site[0].SiteID = txtSiteID0.Text.ToUpper();
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[0].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[0].ReturnActuatorPanel(i).ResetThePanel();
                MotionDetectionPanel.TabPages[0].Text = MotionDTSiteList.Site[0].SiteID;
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnChangeSiteID1_Click(object sender, EventArgs e)
        {
            try
            {
                // Same change as btnChangeSiteID0_Click, for site 1 and tab page 1.
                MotionDTSiteList.Site[1].SiteID = txtSiteID1.Text.ToUpper();
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[1].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[1].ReturnActuatorPanel(i).ResetThePanel();
                MotionDetectionPanel.TabPages[1].Text = MotionDTSiteList.Site[1].SiteID;
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnChangeSiteID2_Click(object sender, EventArgs e)
        {
            try
            {
                // Same change as btnChangeSiteID0_Click, for site 2 and tab page 2.
                MotionDTSiteList.Site[2].SiteID = txtSiteID2.Text.ToUpper();
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[2].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[2].ReturnActuatorPanel(i).ResetThePanel();
                MotionDetectionPanel.TabPages[2].Text = MotionDTSiteList.Site[2].SiteID;
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnChangeSiteID3_Click(object sender, EventArgs e)
        {
            try
            {
                // Same change as btnChangeSiteID0_Click, for site 3 and tab page 3.
                MotionDTSiteList.Site[3].SiteID = txtSiteID3.Text.ToUpper();
                for (uint i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    MotionDTSiteList.Site[3].ReturnSensorPanel(i).ResetThePanel();
                for (uint i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    MotionDTSiteList.Site[3].ReturnActuatorPanel(i).ResetThePanel();
                MotionDetectionPanel.TabPages[3].Text = MotionDTSiteList.Site[3].SiteID;
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnCalibration_Click(object sender, EventArgs e)
        {

        }

        private void dgSensorList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        }

        private void cmsSensorProperties_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // The device ID comes from column 1 (the hex ID column) of the row holding the
                // first selected cell; with no selection, SelectedCells[0] throws and the message
                // goes to the status strip.
                string DeviceID = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                int indx = DemoSensorList.GetSensorIndxFromHexID(DeviceID);
                if (indx < Constants.MaxSensorNum)
                {
                    // The dialog gets the signed-in account, the sensor's hex device and site IDs,
                    // and the current From–To range in UTC. Online mode is enabled when the server
                    // option is enabled and is on when either the server or the local option is
                    // checked.
                    frmDeviceProperties myPropertiesSensor = new frmDeviceProperties(new frmDeviceProperties.DevicePropertiesInputArg()
                    { USERNAME = Constants.Account.USERNAME, PASSWORD = Constants.Account.PASSWORD, DeviceID_hex = DemoSensorList.Sensor[indx].Info.DID_Hex, SiteID_hex = DemoSensorList.Sensor[indx].Info.SID_Hex, OnlineModeEnable = (rbServer.Enabled), OnlineMode = rbServer.Checked || rblocal.Checked, From = dateTimePickerFrom.Value.ToUniversalTime(), To = dateTimePickerTo.Value.ToUniversalTime() });
                    // Only a Yes result updates the display: the grid row is recoloured, the last
                    // chart is replotted, and the name cell is refreshed from the sensor's
                    // possibly edited customized name.
                    if (myPropertiesSensor.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                    {
                        int indxDG;
                        indxDG = FindTheRowNumberInSensorListDataGridView(DemoSensorList.Sensor[indx].Info.DID_Hex);
                        // A return of -1 means the ID is not in the grid, so the recolouring is
                        // skipped.
                        if (indxDG != -1)
                        {
                            UpdatedgSensorListRowColor(dgSensorList.Rows[indxDG], DemoSensorList.Sensor[indx].Info.ColorCode);
                        }
                        DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                        dgSensorList.Rows[dgSensorList.SelectedCells[0].RowIndex].Cells[0].Value = DemoSensorList.Sensor[indx].Info.CustomizedDeviceName;
                    }
                }
                CursorStatusUpdate();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        public static void UpdateCustomizedNameForThisSensorInFile(string DeviceID_in_hex, string CustomizedName)
        {
            int index;
            // Loads the info for every local site and searches it linearly for an exact,
            // case-sensitive match on the hex ID.
            InfoListClass infoList = GetTheSensorInfoFromlocalDataForAGivenSite("All");
            for (index = 0; index < infoList.Count; index++)
                if (infoList.Items[index].DID_Hex.Equals(DeviceID_in_hex))
                    break;
            // With no match, index equals infoList.Count and Items[index] is out of range; with a
            // match, the matching entry's file is rewritten through ModifyALineInAFile with the
            // customized name and the fixed argument 3.
            MyFileOperation.ModifyALineInAFile(infoList.Items[index].FileName, CustomizedName, 3);
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        public void FA_NaviEquate()
        {
            // Raises the picker flag and pauses before the window is recomputed; an early return
            // below leaves the flag raised.
            Constants.DoNotRunDateTimeEventHandler = true;
            PauseButtonCtrl();
            DateTime BeginTimeToUse, EndTimeToUse;
            // Starts with Begin at now and End a hundred years ago, so the first sample found
            // replaces both. For example, series spanning 08:00–09:00 and 08:30–10:00 give Begin
            // 08:00 and End 10:00.
            BeginTimeToUse = DateTime.Now.ToUniversalTime();
            EndTimeToUse = DateTime.Now.AddYears(-100).ToUniversalTime();
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                // A SensorDID of 0 marks a series slot with no sensor, and that slot is skipped.
                if (DemoSeriesList.Series[i].SensorDID > 0)
                {
                    int TempSensorIndx = DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[i].SensorDID);
                    // The lookup gives the list's count for a sensor that is not in the list.
                    if (TempSensorIndx < DemoSensorList.Sensor.Count)
                    {
                        QuantityDataStream TempData = DemoSensorList.Sensor[TempSensorIndx].Data.GetStream(DemoSeriesList.Series[i].DataFormat);
                        // The last element of Time is taken as the latest sample and the first as
                        // the earliest, which holds only if each stream's times are in ascending
                        // order.
                        if ((TempData.Value.Count > 0) && ((TempData.Time[TempData.Time.Count - 1]) > EndTimeToUse))
                            EndTimeToUse = TempData.Time[TempData.Time.Count - 1];
                        if ((TempData.Value.Count > 0) && ((TempData.Time[0]) < BeginTimeToUse))
                            BeginTimeToUse = TempData.Time[0];
                    }
                }
            }
            // A span shorter than the up-down's minimum window leaves the current window
            // untouched. When no series has data, End stays before Begin, the span is negative,
            // and this also returns.
            if (EndTimeToUse.Subtract(BeginTimeToUse).TotalSeconds < (int)udWindowSize.Minimum)
                return;
            DemoSeriesList.BeginTime = BeginTimeToUse;
            DemoSeriesList.EndTime = EndTimeToUse;
            if (EndTimeToUse > BeginTimeToUse)
            {
                // The whole-second span becomes the new window length and is shown in the up-down
                // before the chart is replotted.
                DemoSeriesList.WindowLenInSec = (uint)(EndTimeToUse - BeginTimeToUse).TotalSeconds;
                udWindowSize.Value = DemoSeriesList.WindowLenInSec;
            }
            else
                return;
            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            // The pickers are set in local time after the plot, and the flag is lowered only when
            // execution reaches the end.
            dateTimePickerFrom.Value = BeginTimeToUse.ToLocalTime();
            dateTimePickerTo.Value = EndTimeToUse.ToLocalTime();
            Constants.DoNotRunDateTimeEventHandler = false;
        }

        private void btnNaviEquate_Click(object sender, EventArgs e)
        {
            try
            {
                // The window is fitted to the loaded data between two CursorStatusUpdate calls; an
                // exception goes to the status strip.
                CursorStatusUpdate();
                FA_NaviEquate();
                CursorStatusUpdate();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void ExportDataToTable(TabControl MyTabControlItem, TabPage tabItem, string DID_hex, uint DataFormat)
        {
            // Returns without output when the sensor index is not below MaxSensorNum or when the
            // sensor has no measurement for this data format (index -1).
            int SensorIndx = DemoSensorList.GetSensorIndxFromHexID(DID_hex);
            if (SensorIndx < Constants.MaxSensorNum)
            {
                uint DID = DemoSensorList.Sensor[SensorIndx].Info.DID;
                if (DemoSensorList.Sensor[SensorIndx].GetMeasIndexFromDataFormatNum(DataFormat) == -1)
                    return;
                double coefF = GetCalibCoefOfAMeas(DataFormat, DemoSensorList.Sensor[SensorIndx].Info.DID_Hex);
                double offsetF = GetCalibOffsetOfAMeas(DataFormat, DemoSensorList.Sensor[SensorIndx].Info.DID_Hex);
                uint FirmWareVersionF = DemoSensorList.Sensor[SensorIndx].Info.FirmwareVersion;
                DataTable MyDataTable = new DataTable("MyDataTable");
                MyDataTable.Columns.Add("Time");
                // The table has two columns: Time, and a column named after the quantity for this
                // data format.
                MyDataTable.Columns.Add(QuantityBank.GetQuantityNameFromDataFormat(DataFormat));

                int HeaderMoveDist = 0;
                QuantityDataStream DataWithTimeForThisMeasurement = DemoSensorList.Sensor[SensorIndx].Data.GetStream(DataFormat);
                for (int i = HeaderMoveDist; i < DataWithTimeForThisMeasurement.Value.Count; i++)
                {
                    double FinalValue;
                    // Each value has the stream's Offset subtracted, is multiplied by the stream's
                    // Coef, and is rounded to the decimals for this firmware and format. For
                    // example, 105 with Offset 5, Coef 0.5 and 1 decimal gives 50.0.
                    FinalValue = Math.Round((DataWithTimeForThisMeasurement.Value[i] - DataWithTimeForThisMeasurement.Offset) * (DataWithTimeForThisMeasurement.Coef), QuantityBank.GetTheNumberOfDecimalPointFromDataFormat(FirmWareVersionF, DataFormat));
                    // Times are converted to local time and formatted with the X-axis label format
                    // of the last chart, so the table matches the chart's time labels.
                    string[] str = { DataWithTimeForThisMeasurement.Time[i].ToLocalTime().ToString(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format), FinalValue.ToString() };

                    MyDataTable.Rows.Add(str);
                }
                // Only the main tab control is handled: it switches to the given tab, binds the
                // table to dgvMyTabCtrl1DataTable and renames tab page 1 to the sensor's hex ID.
                // Any other tab control gets nothing shown.
                if (MyTabControlItem == tcMainPanel)
                    tcMainPanel.SelectedTab = tabItem;
                if (MyTabControlItem == tcMainPanel)
                {
                    dgvMyTabCtrl1DataTable.DataSource = MyDataTable;
                    tcMainPanel.TabPages[1].Text = DemoSensorList.Sensor[SensorIndx].Info.DID_Hex;

                }
            }
        }

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Export needs an 11-character device ID and a non-empty quantity from the grids;
                // the quantity name is mapped to its data format number first.
                if (GetDataGridSensorID().Length == 11 && GetDataGridQuantity().Length > 0)
                {
                    string DID_h = GetDataGridSensorID();
                    uint DataFormat = QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                    ExportDataToTable(tcMainPanel, tabTable, DID_h, DataFormat);
                }
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnSaveAlltoDB_Click(object sender, EventArgs e)
        {
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void deleteOneToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void btnChnageSiteName_Click(object sender, EventArgs e)
        {
            try
            {
                int MatchinTextIndx;
                // FindStringExact returns -1 when no item matches, and Items[-1] then throws, so
                // the message goes to the status strip. A match rewrites the text with the stored
                // item's spelling.
                MatchinTextIndx = cmbxSiteName.FindStringExact(cmbxSiteName.Text);
                cmbxSiteName.Text = cmbxSiteName.Items[MatchinTextIndx].ToString();
                // SiteIDListToBeShown is filled in the same order as the name combo box, so the
                // same index gives the site's ID.
                cmbxSiteID.Text = SiteIDListToBeShown[MatchinTextIndx];
                // The new name is sent only in server mode, and a message box opens only when none
                // is already open.
                if (rbServer.Checked)
                {
                    if (MyDataBaseAccess.ChangeSiteNameInServer(cmbxSiteID.Text, cmbxSiteName.Text))
                    {
                        if (MessageBoxWrapper.IsNotOpen)
                        {
                            MessageBoxWrapper.Show("Site Name has sucessfully been updated to " + cmbxSiteName.Text);
                        }
                    }
                    else
                    {
                        if (MessageBoxWrapper.IsNotOpen)
                        {
                            MessageBoxWrapper.Show("The change was not sucessful. Please try again.");
                        }
                    }
                }
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void PopulateTheSiteListForServerOrlocal()
        {
            ResetTheSiteList();
            // Site-based modes turn off automatic sensor adding, switch from the serial-port panel
            // to site selection, and stop PlotTimer.
            DemoSensorList.AutomaticSensorAddToList = false;//for probe, add manually with highlighted in main panel
            gbSerialPort.Visible = false;
            gbSiteSelection.Visible = true;
            gbTimeRange.Enabled = true;
            PlotTimer.Enabled = false;
            List<MyDataBaseAccess.SiteInfo> SiteInfoTemp = new List<MyDataBaseAccess.SiteInfo>();
            if (rbServer.Checked)
            {
                // Server mode lists only the sites the signed-in account is allowed to see; local
                // mode builds entries from site IDs found in local files, each with an empty name.
                SiteInfoTemp = MyDataBaseAccess.FindTheListOfSiteAllowedForThisUser(Constants.Account.USERNAME, Constants.Account.PASSWORD).AllowedSiteIDs;
            }
            if (rblocal.Checked)
            {
                List<string> SiteIDInLocalFiles = new List<string>();
                SiteIDInLocalFiles = MyFileOperation.GetTheSiteIDsFromlocalData();
                for (int i = 0; i < SiteIDInLocalFiles.Count; i++)
                {
                    MyDataBaseAccess.SiteInfo tempSiteInfo = new MyDataBaseAccess.SiteInfo();
                    tempSiteInfo.SiteName = "";
                    tempSiteInfo.SiteID = SiteIDInLocalFiles[i];
                    SiteInfoTemp.Add(tempSiteInfo);
                }
            }
            for (int i = 0; i < SiteInfoTemp.Count; i++)
            {
                // The first site becomes the shown selection. Every site is added to both combo
                // boxes and both lists at the same position, so one index refers to the same site
                // everywhere.
                if (i == 0)
                {
                    cmbxSiteName.Text = SiteInfoTemp[i].SiteName;
                    cmbxSiteID.Text = SiteInfoTemp[i].SiteID;
                }
                cmbxSiteName.Items.Add(SiteInfoTemp[i].SiteName);
                cmbxSiteID.Items.Add(SiteInfoTemp[i].SiteID);
                SiteNameListToBeShown.Add(SiteInfoTemp[i].SiteName);
                SiteIDListToBeShown.Add(SiteInfoTemp[i].SiteID);
            }
        }

        private bool CheckUserAuthorizationForASiteID(string SID)
        {
            List<MyDataBaseAccess.SiteInfo> SiteInfoTemp = new List<MyDataBaseAccess.SiteInfo>();
            // Each call asks the server again for the account's allowed sites; a site ID counts as
            // authorized only on an exact, case-sensitive match.
            SiteInfoTemp = MyDataBaseAccess.FindTheListOfSiteAllowedForThisUser(Constants.Account.USERNAME, Constants.Account.PASSWORD).AllowedSiteIDs;
            int i = 0;
            for (i = 0; i < SiteInfoTemp.Count; i++)
            {
                if (SID.Equals(SiteInfoTemp[i].SiteID))
                    return true;
            }
            return false;
        }

        private void ResetTheSiteList()
        {
            // The two lists and the two combo boxes are cleared together so their indexes stay in
            // step.
            SiteNameListToBeShown.Clear();
            SiteIDListToBeShown.Clear();
            cmbxSiteName.Items.Clear();
            cmbxSiteID.Items.Clear();
            cmbxSiteName.Text = "";
            cmbxSiteID.Text = "";
        }

        private void lblSignOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Both label texts are accepted, with and without the ampersand that marks a
                // keyboard mnemonic.
                if ((lblSignInOut.Text == "&Sign Out") || (lblSignInOut.Text == "Sign Out"))
                {
                    // Signing out replaces the account with a new empty Account_C, disables the
                    // server option and clears the site list and visual items before admin
                    // privileges are removed.
                    Constants.Account = new NSAccounts.frmAccounts.Account_C();
                    rbServer.Enabled = false;
                    ResetTheSiteList();
                    ClearAllVisualItemForRefresh();
                    lblSignInOut.Text = "Sign In";
                    rbUSBSink.Checked = false;
                    accountsToolStripMenuItem.Enabled = false;
                    serverQueryToolStripMenuItem.Enabled = false;
                    registerationToolStripMenuItem.Enabled = false;
                    VoidAdminPrivilegesInDemoDisplay();
                }
                else
                {
                    // The form is disabled while the login dialog is open, and it is enabled again
                    // after the dialog closes, whatever the result.
                    Enabled = false;
                    using (frmLogin frm = new frmLogin())
                    {
                        DialogResult dialogResult = frm.ShowDialog();
                        if (dialogResult == DialogResult.OK)
                        {
                            // On OK the account is stored before the admin privileges are loaded
                            // and the server source is selected. A No result only disables the
                            // server option, and any other result changes nothing.
                            EnableDisableDataSources();
                            lblSignInOut.Text = "Sign Out";
                            Constants.Account = frmLogin.Variables.Account;
                            LoadAdminPrivilegesInDemoDisplay();
                            rbServerSelected();
                        }
                        else if (dialogResult == DialogResult.No)
                        {
                            rbServer.Enabled = false;
                        }
                    }
                    Enabled = true;
                    // These two menu items are enabled after every login attempt, successful or
                    // not.
                    accountsToolStripMenuItem.Enabled = true;
                    serverQueryToolStripMenuItem.Enabled = true;
                }
            }
            catch (Exception myException)
            {
                // A failure after the sign-in (loading the site list, for example) must not
                // leave the form disabled.
                Enabled = true;
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void btnSaveFig_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                SaveFileDialog sfd = new SaveFileDialog();
                // The filter offers *.bmp under a "txt files" label; FilterIndex is 1-based, so 2
                // preselects "All files".
                sfd.Filter = "txt files (*.bmp)|*.bmp|All files (*.*)|*.*";
                sfd.FilterIndex = 2;
                sfd.RestoreDirectory = true;
                sfd.DefaultExt = ".bmp";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // The last chart is always saved in BMP format, whatever extension the chosen
                    // file name has.
                    main_charts[main_charts.Count - 1].SaveImage(sfd.FileName, ChartImageFormat.Bmp);
                }
                CursorStatusUpdate();
            }
            catch (Exception myException)
            {
                tsslStatus.Text = myException.Message;
                return;
            }
        }

        private void queryServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}
#pragma warning restore CA1416
#pragma warning restore CA1416
#pragma warning restore CS0116
