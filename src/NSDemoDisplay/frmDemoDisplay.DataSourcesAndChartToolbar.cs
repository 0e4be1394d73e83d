/*
 * Handles the main display form's choice of data source (remote server, local database or live
 * serial sink), mouse work on the current chart, the chart toolbar, and the export, query and
 * reset menu items. Almost every handler works on the last chart in main_charts. They share the
 * static sensor list in NSAllClasses.AllClasses.DemoSensorList, the form's DemoSeriesList, and
 * Variables.SelectedDataSource, which records which source is active. At startup the Load handler
 * disables the controls on four tabs and loads the quantity bank. FormLoadTimer_Tick then builds a
 * fresh series list and applies the mode's source locks, and choosing the server source re-enables
 * those tab controls. Errors are mostly caught and shown as text in the status strip instead of
 * being raised.
 */
using System;
namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
        /// <summary>
        /// Switches the form into remote-server mode. It resets the visuals and sets the time
        /// window to the last 24 hours. It rebuilds the site and sensor lists in order: sites
        /// first, then a fresh sensor list filled for the selected site ID, then the filter combo,
        /// then the grid using the filter's text. Each step reads what the step before it filled,
        /// so the order matters. Finally it re-enables the tab controls that the Load handler
        /// disabled and rebuilds the tab strip for remote use.
        /// </summary>
        void rbServerSelected()
        {
            this.gbDisplayFilter.Enabled = true;
            this.ClearAllVisualItemForRefresh();
            this.dateTimePickerFrom.Value = System.DateTime.Now.AddDays(-1);
            this.dateTimePickerTo.Value = System.DateTime.Now;
            this.UpdateGraphWindowSize();
            this.airUpdateToolStripMenuItem.Enabled = false;
            this.remoteConfigurationToolStripMenuItem.Enabled = true;
            this.registerationToolStripMenuItem.Enabled = true;
            this.alertGenerationToolStripMenuItem.Enabled = true;
            this.ServerToolStripMenuItem.Enabled = true;
            // The flag is cleared on the sensor list that exists at this point; a new list
            // replaces it a few lines below.
            NSAllClasses.AllClasses.DemoSensorList.AutomaticSensorAddToList = false;
            this.gbSerialPort.Visible = false;
            this.gbSiteSelection.Visible = true;
            this.gbTimeRange.Enabled = true;
            this.PlotTimer.Enabled = false;
            cmbxSiteName.Enabled = true;
            this.PopulateTheSiteListForServerOrlocal();
            // A new empty list is created before fetching, so sensors from an earlier source or
            // site never mix with the chosen site's sensors.
            NSAllClasses.AllClasses.DemoSensorList = new NSAllClasses.AllClasses.SensorList();
            GetTheSensorInfoFromAGivenSourceForAGivenSite(cmbxSiteID.Text);
            this.PopulateTheFilterComboBox();
            PopulateThedgvSensorList(cmbxFilter.Text);
            // The total is the full sensor list for the site, while the filtered count comes from
            // the grid after PopulateThedgvSensorList applied the filter text.
            this.txtDeviceNumAll.Text = NSAllClasses.AllClasses.DemoSensorList.Sensor.Count.ToString();
            // Shows one less than the grid's row count, so a grid that keeps a trailing blank
            // entry row reports only data rows.
            this.txtDeviceNumFiltered.Text = (dgSensorList.RowCount - 1).ToString();
            Variables.SelectedDataSource = Constants.REMOTE_DATA_SOURCE;
            this.cmbxDownSampleRate.Enabled = true;

            // Down-sampling starts at the first entry. The rainflow boxes are set by index, so the
            // designer must supply at least two rainflow modes and one setting, or Items throws
            // and the method stops here.
            this.cmbxDownSampleRate.Text = this.cmbxDownSampleRate.Items[0].ToString();
            this.cmbxRainflowMode.Enabled = false;
            this.cmbxRainflowMode.Text = this.cmbxRainflowMode.Items[1].ToString();
            this.cmbxRainflowMode.SelectedIndex = 1;
            this.cmbxRainflowSetting.Text = this.cmbxRainflowSetting.Items[0].ToString();
            this.cmbxRainflowSetting.SelectedIndex = 0;

            // The live spectrum option applies only to the serial sink, so it is cleared and
            // locked while the server is the source.
            this.chkbxLiveSpectrum.Checked = false;
            this.chkbxLiveSpectrum.Enabled = false;
            foreach (System.Windows.Forms.Control control in this.tabPageStatus.Controls)
            {
                control.Enabled = true;
            }
            foreach (System.Windows.Forms.Control control in this.tabStatistics.Controls)
            {
                control.Enabled = true;
            }
            foreach (System.Windows.Forms.Control control in this.tabQuery.Controls)
            {
                control.Enabled = true;
            }
            foreach (System.Windows.Forms.Control control in this.tabPageReportGenerator.Controls)
            {
                control.Enabled = true;
            }
            // A copy: Mono's TabPages enumerator is live and would skip every second page.
            foreach (System.Windows.Forms.TabPage tabPage in new System.Collections.ArrayList(this.tcMainPanel.TabPages))
            {
                this.tcMainPanel.TabPages.Remove(tabPage);
            }
            // Pages are reinserted at fixed positions, which sets the remote tab order. Any page
            // not named here, such as tabSerialPort, stays out of the strip in server mode.
            this.tcMainPanel.TabPages.Insert(0, this.tabGraph);
            this.tcMainPanel.TabPages.Insert(1, this.tabQuery);
            this.tcMainPanel.TabPages.Insert(2, this.tabStatistics);
            this.tcMainPanel.TabPages.Insert(3, this.tabSpectrumAnalysys);
            this.tcMainPanel.TabPages.Insert(4, this.tabRainFlowAnalysis);
            this.tcMainPanel.TabPages.Insert(5, this.tabPageReportGenerator);
            this.tcMainPanel.TabPages.Insert(6, this.tabPageLab);
            this.tcMainPanel.TabPages.Insert(7, this.tabPageStatus);
            // The window title carries the signed-in account name from the login form.
            this.Text = "BrimeDex -Remote Mode -Username=" + NSLogin.frmLogin.Variables.Account.USERNAME;
        }
        /// <summary>
        /// Runs whenever rblocal's checked state changes, including when it becomes unchecked. Only
        /// embedding the terminal and calling rblocalSelected depend on Checked and on the
        /// local-source lock. The 100-second window and the SelectedDataSource assignment run on
        /// every change. For example, with To at 12:00:00, From becomes 11:58:20.
        /// </summary>
        private void rblocal_CheckedChanged(object sender, EventArgs e)
        {
            this.dateTimePickerFrom.Value = dateTimePickerTo.Value.AddSeconds(-100);
            UpdateTimeIntervals();
            try
            {
                CursorStatusUpdate();
                if (this.rblocal.Checked && !NSSoftwareProfile.SoftwareProfile.Constants.LockDataSourceLocal)
                {
                    // The terminal form is hidden first and shown again, whether or not it was
                    // already docked in the serial tab.
                    new_frmTerminal.Hide();
                    NSSerialTerminal.frmTerminal.serial_flag = true;
                    if (!tabSerialPort.Controls.Contains(new_frmTerminal))
                    {
                        // A Form must stop being top-level before WinForms lets it be added as a
                        // child control; Add throws otherwise. After that it is docked to fill the
                        // serial-port tab.
                        new_frmTerminal.TopLevel = false;
                        tabSerialPort.Controls.Add(new_frmTerminal);
                        new_frmTerminal.Show();
                        new_frmTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
                        new_frmTerminal.BringToFront();
                    }
                    else
                        new_frmTerminal.Show();
                    // Focus moves to the serial tab before rblocalSelected(true) sets up the
                    // local-mode controls.
                    this.tcMainPanel.SelectedTab = this.tabSerialPort;
                    this.rblocalSelected(true);
                }
                Variables.SelectedDataSource = Constants.LOCAL_DATA_SOURCE;
                CursorStatusUpdate();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }
        /// <summary>
        /// Enables or disables the three source radio buttons based on the operation mode. In
        /// remote mode the server option is switched off. In main-station mode each button follows
        /// its lock in the software profile. In any other mode the buttons keep their current
        /// state. If the server is the only enabled source, it is checked automatically; that
        /// cannot happen in remote mode, because the server button has just been disabled there.
        /// </summary>
        void EnableDisableDataSources()
        {
            if (Constants.Arg.OperationMode == (int)Constants.OPERATION_MODES.REMOTE_MODE) //Remote Version of The Software 
            {
                this.rbServer.Enabled = false;
                this.ServerToolStripMenuItem.Enabled = false;
            }
            else if (Constants.Arg.OperationMode == (int)Constants.OPERATION_MODES.MAIN_STATION_MODE)
            {
                this.rbUSBSink.Enabled = !NSSoftwareProfile.SoftwareProfile.Constants.LockDataSourceLive;
                this.rbServer.Enabled = !NSSoftwareProfile.SoftwareProfile.Constants.LockDataSourceRemote;
                // The Server menu mirrors the server radio button, so a locked remote source also
                // hides its menu.
                this.ServerToolStripMenuItem.Enabled = this.rbServer.Enabled;
                this.rblocal.Enabled = !NSSoftwareProfile.SoftwareProfile.Constants.LockDataSourceLocal;
            }
            if (!this.rbUSBSink.Enabled && this.rbServer.Enabled && !this.rblocal.Enabled)
            {
                this.rbServer.Checked = true;
            }
        }
        /// <summary>
        /// Works like the local handler but for the live USB sink, gated on the live-source lock.
        /// As in the local handler, the window reset and the SelectedDataSource assignment to the
        /// live source happen on both checking and unchecking.
        /// </summary>
        private void rbUSBSink_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                this.dateTimePickerFrom.Value = dateTimePickerTo.Value.AddSeconds(-100);
                UpdateTimeIntervals();
                if (this.rbUSBSink.Checked && !NSSoftwareProfile.SoftwareProfile.Constants.LockDataSourceLive)
                {
                    new_frmTerminal.Hide();
                    NSSerialTerminal.frmTerminal.serial_flag = true;
                    if (!tabSerialPort.Controls.Contains(new_frmTerminal))
                    {
                        new_frmTerminal.TopLevel = false;
                        tabSerialPort.Controls.Add(new_frmTerminal);
                        new_frmTerminal.Show();
                        new_frmTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
                        new_frmTerminal.BringToFront();
                    }
                    else
                        new_frmTerminal.Show();
                    this.tcMainPanel.SelectedTab = this.tabSerialPort;
                    // rbUSBSinkSelected runs after the terminal is docked and its tab is selected,
                    // so its setup finds the terminal in place.
                    this.rbUSBSinkSelected();
                }
                Variables.SelectedDataSource = Constants.LIVE_DATA_SOURCE;
                CursorStatusUpdate();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }
        /// <summary>
        /// Tracks the mouse over the current chart, which is the last one in main_charts. It
        /// hit-tests the pointer and moves the two floating cursor images. For each series slot up
        /// to MaxSeriesNum, it clears earlier point highlights. On a match, a right button opens
        /// the remove menu or zooms out, a left button zooms in, and no button shows a value
        /// tooltip. Any exception, including a chart with fewer than MaxSeriesNum series, lands in
        /// the catch and shows the same zoom message.
        /// </summary>
        private void Chart1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The toolbar button's ImageScaling serves as a state flag; while ts_find_points is at
            // SizeToFit the handler does nothing at all.
            if (ts_find_points.ImageScaling == System.Windows.Forms.ToolStripItemImageScaling.SizeToFit)
                return;
            try
            {
                System.Windows.Forms.DataVisualization.Charting.HitTestResult result = main_charts[main_charts.Count - 1].HitTest(e.X, e.Y);
                // The visible cursor image sits directly above the screen cursor. For example,
                // with the cursor at Y=500, a cursor height of 32 and an image height of 20, its
                // top is at 448.
                if (spectrum_analysis_cursor_image.Visible == true)
                    spectrum_analysis_cursor_image.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y - System.Windows.Forms.Cursor.Current.Size.Height - spectrum_analysis_cursor_image.Size.Height);
                if (power_analysys_cursor_image.Visible == true)
                    power_analysys_cursor_image.Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y - System.Windows.Forms.Cursor.Current.Size.Height - power_analysys_cursor_image.Size.Height);
                // A hit on empty chart space has no series, so no highlight reset or action
                // follows.
                if (result.Series == null)
                    return;
                for (int i = 0; i < Constants.MaxSeriesNum; i++)
                {
                    int SeriesNo = 15;
                    // Every point of this slot returns to the plain look before the match test, so
                    // only the point handled in this event keeps a highlight.
                    foreach (System.Windows.Forms.DataVisualization.Charting.DataPoint point in main_charts[(main_charts.Count-1)].Series[i].Points)
                    {
                        point.BackSecondaryColor = System.Drawing.Color.Black;
                        point.BackHatchStyle = System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle.None;
                        point.BorderWidth = 1;
                    }
                    if (result.Series.Name.Equals(main_charts[(main_charts.Count-1)].Series[i].Name, System.StringComparison.Ordinal))
                    {
                        SeriesNo = i;
                        // The right button's effect depends on whether zoom-in is enabled. If it
                        // is, the remove menu opens and SeriesIndxToRemove records the slot for
                        // the menu's command. If it is not, the chart zooms out.
                        if (e.Button == System.Windows.Forms.MouseButtons.Right)
                        {
                            if (this.tsbZoomIn.Enabled == true)
                            {
                                cmsCurveRemove.Show(main_charts[(main_charts.Count-1)], new System.Drawing.Point(e.X, e.Y));
                                Variables.SeriesIndxToRemove = SeriesNo;
                                if (result.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint)
                                {
                                    // The right-clicked point is kept in clicked_point_on_chart
                                    // and given the white hatch and wider border used for
                                    // highlights.
                                    clicked_point_on_chart = main_charts[(main_charts.Count-1)].Series[SeriesNo].Points[result.PointIndex];
                                    clicked_point_on_chart.BackSecondaryColor = System.Drawing.Color.White;
                                    clicked_point_on_chart.BackHatchStyle = System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle.Percent25;
                                    clicked_point_on_chart.BorderWidth = 2;
                                }
                                // The chart's separate ContextMenu is emptied so only
                                // cmsCurveRemove appears.
                                main_charts[(main_charts.Count - 1)].ContextMenu.MenuItems.Clear();
                            }
                            else
                            {
                                ZoomOut();
                            }
                            // continue keeps the loop running over the later slots, so their
                            // points are also reset in this same event.
                            continue;
                        }
                        else if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        {
                            // Because this is MouseMove, holding the left button over a series
                            // calls ZoomIn on every move event.
                            ZoomIn();
                            continue;
                        }
                        else if ((result.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint))
                        {
                            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint = main_charts[(main_charts.Count-1)].Series[SeriesNo].Points[result.PointIndex];
                            dataPoint.BackSecondaryColor = System.Drawing.Color.White;
                            dataPoint.BackHatchStyle = System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle.Percent25;
                            dataPoint.BorderWidth = 2;
                            string tmp_str = "ID: " + DemoSeriesList.Series[SeriesNo].SeriesTitle;
                            if (DemoSeriesList.Series[SeriesNo].LeftAxis)
                                tmp_str += ("   X: " + (DateTime.FromOADate(dataPoint.XValue)).ToString("yyyy-MM-dd HH':'mm':'ss.fff") + "    Y: " + dataPoint.YValues[0].ToString("0.###") + "<<<");
                            else
                            {
                                tmp_str += ("   X: " + (DateTime.FromOADate(dataPoint.XValue)).ToString("yyyy-MM-dd HH':'mm':'ss.fff") + "    Y: " + dataPoint.YValues[0].ToString("0.###") + ">>>");
                            }

                            this.CursorToolTip.Show(tmp_str, this.main_charts[(main_charts.Count-1)], e.X, e.Y, 1000);
                            // Only one tooltip is shown per event; series after the matched one
                            // are not visited.
                            break;
                        }
                    }
                    else
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            catch
            {
                this.tsslStatus.Text = "Cannot Zoom In Further";
            }
        }
        private void cmsCurveRemove_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        /// <summary>
        /// Each change sets the axis toolbar pair so the left-axis button is off and the right-axis
        /// button is on. The quantity grid is auto-selected only when this button becomes checked.
        /// The right-axis handler below mirrors this.
        /// </summary>
        private void rbLeftAxis_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.tsbleftAxis.Enabled = false;
                this.tsbRightAxis.Enabled = true;
                if (this.rbLeftAxis.Checked)
                {
                    this.dgQuantityAutoSelect();
                }

            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }
        private void rbRightAxis_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.tsbleftAxis.Enabled = true;
                this.tsbRightAxis.Enabled = false;
                if (this.rbRightAxis.Checked)
                {
                    this.dgQuantityAutoSelect();
                }

            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }
        private void button1_Click_2(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// One-shot startup step: the timer disables itself first, so the body runs on the first
        /// tick only.
        /// </summary>
        private void FormLoadTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.FormLoadTimer.Enabled = false;
                MessageBoxWrapper.IsNotOpen = true;
                // EndTime is written to the series list that exists before the replacement two
                // lines below. The new SeriesList is sized to MaxSeriesNum, the same slot count
                // the chart handlers loop over.
                DemoSeriesList.EndTime = DateTime.Now;
                tcMainPanel.TabPages.Remove(this.tabMotionDetection);
                DemoSeriesList = new SeriesList(Constants.MaxSeriesNum);
                MotionDTSiteList = new MDSiteList();
                AssignMotionDTPanelsToSites();
                // LicenseTimer's interval is set to 10 ms.
                LicenseTimer.Interval = 10;
                // Remote mode starts signed out, with account and registration menus off.
                // Main-station mode starts signed in and loads admin privileges. Any other mode
                // leaves these controls as designed.
                if (Constants.Arg.OperationMode == (int)Constants.OPERATION_MODES.REMOTE_MODE)//Remote
                {
                    this.lblSignInOut.Text = "Sign In";
                    this.accountsToolStripMenuItem.Enabled = false;
                    this.registerationToolStripMenuItem.Enabled = false;
                }
                else if (Constants.Arg.OperationMode == (int)Constants.OPERATION_MODES.MAIN_STATION_MODE)
                {
                    this.lblSignInOut.Text = "Sign Out";
                    this.accountsToolStripMenuItem.Enabled = true;
                    LoadAdminPrivilegesInDemoDisplay();
                }
                // Source locks are applied only after the mode setup above. This may check the
                // server button, which then triggers its own CheckedChanged handling.
                EnableDisableDataSources();
                this.dateTimePickerFrom.Value = System.DateTime.Now.AddDays(-1);
                dateTimePickerTo.Value = System.DateTime.Now;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        private void showInTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets the stored data of the grid's selected sensor, then runs remove_series_from_chart
        /// for every series index of the current chart. A sensor ID of 11 characters is the only
        /// form this handler accepts as a hex ID; an index at or past MaxSensorNum is not reset.
        /// </summary>
        private void selectedDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (GetDataGridSensorID().Length == 11)
                {
                    int indx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    if (indx < Constants.MaxSensorNum)
                        NSAllClasses.AllClasses.DemoSensorList.ResetAllDataOfOneSensor(indx);
                }
                for (int k = 0; k < main_charts[(main_charts.Count - 1)].Series.Count; k++)
                    remove_series_from_chart(main_charts[(main_charts.Count - 1)], k);
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        /// <summary>
        /// Clears both selection lists and both grids, and replaces the shared sensor list with an
        /// empty one. Every series index of the current chart is then passed to
        /// remove_series_from_chart.
        /// </summary>
        private void allDevicesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                dgQuantity.Rows.Clear();
                NSAllClasses.AllClasses.DemoSensorList = new NSAllClasses.AllClasses.SensorList();
                for (int k = 0; k < this.main_charts[(main_charts.Count - 1)].Series.Count; k++)
                    remove_series_from_chart(main_charts[(main_charts.Count - 1)], k);
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        /// <summary>
        /// Needs an 11-character sensor ID and a non-empty quantity name. The name is turned into
        /// its data-format number through QuantityBank before the export to tabTable.
        /// </summary>
        private void inMemoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if ((GetDataGridSensorID().Length == 11) && (GetDataGridQuantity().Length > 0))
                {
                    string sensorID = GetDataGridSensorID();
                    uint qID = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                    ExportDataToTable(this.tcMainPanel, this.tabTable, sensorID, qID);
                }
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        /// <summary>
        /// Runs a database query for the selected sensor's device ID and quantity over the picker
        /// window, converted to UTC. It binds the result to the general table and reports the row
        /// count. The query tab is selected first, even when the sensor ID check fails.
        /// </summary>
        private void serverQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                this.tcMainPanel.SelectedTab = this.tabQuery;
                if (GetDataGridSensorID().Length == 11)
                {
                    int indx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    uint deviceId = NSAllClasses.AllClasses.DemoSensorList.Sensor[indx].Info.DID;

                    this.dgvGeneralTable.DataSource = NSDataBaseAccess.MyDataBaseAccess.SelectQueryForOneDeviceFromDataBase(
                        deviceId, NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity()),
                        this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime()
                        );
                    this.btnQueryReportText.Text = this.dgvGeneralTable.RowCount.ToString() + " row(s) were returned for this query";
                }
                CursorStatusUpdate();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        private void propertiesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Forwards to the other properties menu handler with the same sender and arguments.
            propertiesToolStripMenuItem_Click(sender, e);
        }
        /// <summary>
        /// Runs on ExcelExport_worker's thread with that worker passed through to the exporter. It
        /// exports each sensor picked in the grid, resetting each of its streams' ExportedIndx to 0
        /// first. An ID whose index is at or past the list's count ends the whole export, so IDs
        /// after it are not exported.
        /// </summary>
        void ExcelExport_selected(System.ComponentModel.BackgroundWorker worker)
        {
            System.Collections.Generic.List<string> sensorHexIdList = GetDataGridSensorID_new();
            for (int ip = 0; ip < sensorHexIdList.Count; ip++)
            {
                int indxToBeProcessed = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(sensorHexIdList[ip]);
                if (indxToBeProcessed >= NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                    return;
                uint sensor_did = NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed].Info.DID;
                for (int i = 0; i < NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed].Data.Stream.Count; i++)
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed].Data.Stream[i].ExportedIndx = 0;
                NSMyParser.CPacket.ExportToExcelFile(NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed], worker);
            }
        }
        /// <summary>
        /// Walks every slot up to MaxSensorNum. A device ID of 0 marks an empty slot, which is
        /// skipped. An exception from any sensor ends the loop for all remaining slots, with no
        /// message.
        /// </summary>
        void ExcelExport_All(System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                for (int i = 0; i < Constants.MaxSensorNum; i++)
                {
                    uint sensor_did = NSAllClasses.AllClasses.DemoSensorList.Sensor[i].Info.DID;
                    if (sensor_did != 0)
                    {
                        for (int j = 0; j < NSAllClasses.AllClasses.DemoSensorList.Sensor[i].Data.Stream.Count; j++)
                            NSAllClasses.AllClasses.DemoSensorList.Sensor[i].Data.Stream[j].ExportedIndx = 0;
                        NSMyParser.CPacket.ExportToExcelFile(NSAllClasses.AllClasses.DemoSensorList.Sensor[i], worker);
                    }
                }
            }
            catch 
            { 
            }
        }
        private void selectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // excel_export_option picks the export path for the worker: 0 here for the
                // selected devices, 1 in the all-devices handler below. It must be set before
                // RunWorkerAsync starts. RunWorkerAsync throws while the worker is still busy, and
                // that message ends up in the status strip.
                excel_export_option = 0;
                this.tsslStatus.Text = "Busy Exporting Data ...";
                tspbProgressBar.Visible = true;
                ExcelExport_worker.RunWorkerAsync();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                excel_export_option = 1;
                this.tsslStatus.Text = "Busy Exporting Data ...";
                tspbProgressBar.Visible = true;
                ExcelExport_worker.RunWorkerAsync();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        private void udWindowSize_ValueChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// DownSampleRate stores the combo's index, not a rate value. For server or local sources
        /// the series window is reset from the pickers, and every active series is reloaded from
        /// its source before replotting. The live source only replots.
        /// </summary>
        private void cmbxDownSamplingRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Constants.DownSampleRate = this.cmbxDownSampleRate.SelectedIndex;
                CursorStatusUpdate();
                this.UpdateGraphWindowSize();
                if (this.rbServer.Checked | this.rblocal.Checked)
                {
                    DemoSeriesList.EndTime = this.dateTimePickerTo.Value.ToUniversalTime();// Operation Time OK
                    // The window length is the picker difference in whole seconds. For example,
                    // From 10:00:00 and To 10:05:00 give 300.
                    DemoSeriesList.WindowLenInSec = (uint)(this.dateTimePickerTo.Value - this.dateTimePickerFrom.Value).TotalSeconds;
                    DemoSeriesList.BeginTime = this.dateTimePickerFrom.Value.ToUniversalTime();// Operation Time OK
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if (DemoSeriesList.Series[i].Active)
                        {
                            uint did = DemoSeriesList.Series[i].SensorDID;
                            int indx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(did);
                            uint data_format = DemoSeriesList.Series[i].DataFormat;
                            // The server path uses LocalFillDataForOneDeviceFromDataBase; the
                            // local path reads the local SQL database with a trailing argument of
                            // 0. Both take UTC times.
                            if (this.rbServer.Checked)
                            {
                                LocalFillDataForOneDeviceFromDataBase(did,
                                 this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), data_format);// OK OperationTime
                            }
                            if (this.rblocal.Checked)
                            {
                                NSDataBaseAccess.MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(did,
                                    this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), data_format, 0);// OK OperationTime

                            }
                        }
                    }
                }
                DemoSeriesList.PlotIfActive(main_charts[(main_charts.Count-1)]);
                CursorStatusUpdate();
            }
            catch (Exception exp)
            {
                tsslStatus.Text = exp.Message;
            }
        
        }
        private void gbTimeRange_Enter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sizes the form to the primary screen's working area and disposes PowerAnalysis. It
        /// disables every control on the status, statistics, query and report tabs until
        /// rbServerSelected turns them back on. It then loads the quantity bank.
        /// </summary>
        private void frmDemoDisplay_Load(object sender, EventArgs e)
        {
            this.dateTimePickerFrom.Value = System.DateTime.Now.AddDays(-1);
            this.dateTimePickerTo.Value = System.DateTime.Now;
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
            this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Left;
            this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Top;
            PowerAnalysis.Dispose();
            foreach (System.Windows.Forms.Control control in this.tabPageStatus.Controls)
            {
                control.Enabled = false;
            }
            foreach (System.Windows.Forms.Control control in this.tabStatistics.Controls)
            {
                control.Enabled = false;
            }
            foreach (System.Windows.Forms.Control control in this.tabQuery.Controls)
            {
                control.Enabled = false;
            }
            foreach (System.Windows.Forms.Control control in this.tabPageReportGenerator.Controls)
            {
                control.Enabled = false;
            }
            NSAllClasses.AllClasses.QuantityBank.CheckIfDataIsAsync(0);
            //Add All Quantities to QuantityBank
            BrimeDex.XmlLoad<NSAllClasses.AllClasses.QuantityInfo[]> bank_reader = new BrimeDex.XmlLoad<NSAllClasses.AllClasses.QuantityInfo[]>();
            try
            {
                // If QuantityBank.xml can't be read, QuantityBankBackup.xml is tried next, with a
                // message box for each failure. If both fail, Bank keeps whatever value it had
                // before.
                NSAllClasses.AllClasses.QuantityBank.Bank = bank_reader.LoadData("QuantityBank.xml");
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("Error: Could not read Updated QuantityBank.xml from disk. Original error: " + exp.Message);
                try
                {
                    NSAllClasses.AllClasses.QuantityBank.Bank = bank_reader.LoadData("QuantityBankBackup.xml");
                }
                catch (Exception exp1)
                {
                    System.Windows.Forms.MessageBox.Show("Error: Could not read QuantityBankBackup.xml from disk. Original error: " + exp1.Message);
                }
            }
        }
        /// <summary>
        /// Adds the grid's selected quantity to the chart for each selected sensor. It first clears
        /// annotations by removing index 0 until none remain. Unknown sensor indexes are skipped. A
        /// series is plotted only when the sensor has that quantity and an axis is assigned;
        /// because of the &amp;&amp; short-circuit, the axis is assigned only when the quantity
        /// exists.
        /// </summary>
        private void toolStripButton2_Click_1(object sender, EventArgs e)
        {
            try
            {
                UpdateTimeIntervals();
                while (this.main_charts[(main_charts.Count - 1)].Annotations.Count > 0)
                    this.main_charts[(main_charts.Count - 1)].Annotations.RemoveAt(0);
                this.tsbAddChart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
                this.main_charts[(main_charts.Count-1)].ChartAreas[0].BackColor = chart_area_color;
                CursorStatusUpdate();
                System.Collections.Generic.List<string> sensorHexIdList = GetDataGridSensorID_new();
                for (int ip = 0; ip < sensorHexIdList.Count; ip++)
                {
                    if (GetDataGridQuantity().Length > 0)
                    {
                        this.tcMainPanel.SelectedTab = this.tabGraph;
                        int indxToBeProcessed = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(sensorHexIdList[ip]);
                        if (indxToBeProcessed >= NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                            continue;
                        NSAllClasses.AllClasses.DeviceClass objToBeProcessed = NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed];
                        uint q_id = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());

                        if (objToBeProcessed.DoesThisQuantityExist(q_id) && SuccessfulAxisAssignment(objToBeProcessed, q_id))
                        {
                            DemoSeriesList.PlotIfActive(main_charts[(main_charts.Count-1)]);
                            // When the plot has nothing in its window, the view moves to the
                            // newest data: live data for the USB sink, otherwise stored local or
                            // server data.
                            if (DemoSeriesList.NoDataAvaiableToBeShown)
                            {
                                if (rbUSBSink.Checked)
                                    FA_NaviGoToLastLiveData();
                                else
                                    FA_NaviGoToLastLocalOrServer();

                            }
                            if (this.rbUSBSink.Checked)
                                PlayButtonCtrl();

                            // Alert levels are loaded only for the first sensor (ip == 0), so
                            // several selected sensors share one set of levels.
                            if (this.tsbAddLevels.CheckState == System.Windows.Forms.CheckState.Checked && (ip == 0))
                            {
                                DemoPlotLevels.clearLevels();
                                DemoPlotLevels.getAndVerifyLevels( DemoSeriesList, main_charts[(main_charts.Count-1)], Constants.Account.USERNAME, objToBeProcessed.Info.SID_Hex, objToBeProcessed.Info.DID_Hex, q_id);
                                DemoPlotLevels.refreshAlertLevels(main_charts[(main_charts.Count-1)]);
                            }
                        }
                    }
                }
                CursorStatusUpdate();
                // Any message left in status_label_text during the run is shown once; the field
                // then returns to Ready for the next action.
                this.tsslStatus.Text = status_label_text;
                status_label_text = "Ready";
            }
            catch (Exception exp)
            {
                tsslStatus.Text = exp.Message;
            }
        }

        /// <summary>
        /// Removes the selected sensor and quantity's series from the current chart. It looks up
        /// the series slot by device ID, data format and chart name. A result of -1 returns at
        /// once, which skips the RemoveIfNotActive call below.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                while (this.main_charts[(main_charts.Count - 1)].Annotations.Count > 0)
                    this.main_charts[(main_charts.Count - 1)].Annotations.RemoveAt(0);
                this.tsbRemoveChart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
                CursorStatusUpdate();
                if ((GetDataGridSensorID().Length == 11) && (GetDataGridQuantity().Length > 0))
                {
                    int indxToBeProcessed = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    if (indxToBeProcessed < NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                    {
                        uint q_id = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                        int MeasIndx = NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed].GetMeasIndexFromDataFormatNum(q_id);
                        uint Sensor_did = NSAllClasses.AllClasses.DemoSensorList.Sensor[indxToBeProcessed].Info.DID;
                        int SeriesNo = DemoSeriesList.FindTheIndx(Sensor_did, q_id, main_charts[(main_charts.Count - 1)].Name);
                        if (SeriesNo == -1)//No Series on the plot
                        {
                            CursorStatusUpdate();
                            return;
                        }
                        // The axis flags are read before RemoveEntry because the entry's data is
                        // gone after removal. When the last series on an axis is removed, all
                        // curves on that axis are cleared too.
                        bool left = DemoSeriesList.Series[SeriesNo].LeftAxis;
                        bool right = DemoSeriesList.Series[SeriesNo].RightAxis;
                        dgSensorListAutoSelect();
                        DemoSeriesList.RemoveEntry((uint)SeriesNo);
                        if ((left == true) && (DemoSeriesList.GetTotNumOfSeries("Left") == 0))
                            this.RemoveAllCurves("Left");
                        if ((right == true) && (DemoSeriesList.GetTotNumOfSeries("Right") == 0))
                            this.RemoveAllCurves("Right");
                    }
                    DemoSeriesList.RemoveIfNotActive(main_charts[(main_charts.Count - 1)]);
                }
                CursorStatusUpdate();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }

        /// <summary>
        /// Reloads and replots every active series. clear_all_chart_series_anyway stays true while
        /// the plot runs and is set back to false on the normal path. Server and local sources
        /// refetch data for the picker window in UTC; live data only replots.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateTimeIntervals();
                while (this.main_charts[(main_charts.Count - 1)].Annotations.Count > 0)
                    this.main_charts[(main_charts.Count - 1)].Annotations.RemoveAt(0);
                this.tsbRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
                CursorStatusUpdate();
                clear_all_chart_series_anyway = true;
                this.main_charts[(main_charts.Count - 1)].ChartAreas[0].BackColor = chart_area_color;
                this.UpdateGraphWindowSize();
                if (this.rbServer.Checked | this.rblocal.Checked)
                {
                    //Reloading the data
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if (DemoSeriesList.Series[i].Active)
                        {
                            uint did = DemoSeriesList.Series[i].SensorDID;
                            int indx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(did);
                            uint data_format = DemoSeriesList.Series[i].DataFormat;
                            if (this.rbServer.Checked)
                            {
                                LocalFillDataForOneDeviceFromDataBase(did,
                                 this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), data_format);// OK OperationTime
                            }
                            if (this.rblocal.Checked)
                            {
                                NSDataBaseAccess.MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(did,
                                    this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), data_format, 0);// OK OperationTime
                            }
                        }
                    }
                }
                // The X-axis label format is saved before PlotIfActive and restored after it, so a
                // refresh keeps the current time label style.
                string prev = this.main_charts[(main_charts.Count - 1)].ChartAreas[0].AxisX.LabelStyle.Format;
                DemoSeriesList.PlotIfActive(main_charts[(main_charts.Count - 1)]);
                // With the levels button checked, the alert lines are redrawn on the refreshed
                // plot; otherwise they are cleared from the chart.
                if (this.tsbAddLevels.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    DemoPlotLevels.refreshAlertLevels(main_charts[(main_charts.Count - 1)]);
                }
                else
                {
                    DemoPlotLevels.clearLevels(main_charts[(main_charts.Count - 1)]);
                }
                this.main_charts[(main_charts.Count - 1)].ChartAreas[0].AxisX.LabelStyle.Format = prev;
                CursorStatusUpdate();
                clear_all_chart_series_anyway = false;
            }
            catch (Exception exp)
            {
                tsslStatus.Text = exp.Message;
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                // The zoom button's ImageScaling is set as a state flag, and the form is repainted
                // before ZoomIn runs.
                this.tsbZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.SizeToFit;
                this.Refresh();
                ZoomIn();
            }
            catch (Exception exp)
            {
                this.tsslStatus.Text = exp.Message;
            }
        }
    }
}
