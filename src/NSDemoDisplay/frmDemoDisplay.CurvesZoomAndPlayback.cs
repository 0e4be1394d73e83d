/*
 * Event handlers and helpers of the display form that manage the plotted series, keyboard
 * scrolling, zoom, play/pause of the plot timer, the table view of one quantity and the embedded
 * terminal. Every chart operation targets the last entry of main_charts, and series bookkeeping
 * lives in DemoSeriesList, keyed by device DID, data format and chart name. The grid helpers
 * supply the selected sensor ID and quantity name, and callers act only when the ID has 11
 * characters and the quantity is non-empty. Status text flows through status_label_text, which
 * handlers copy into tsslStatus. CursorStatusUpdate flips between busy and ready, so it is called
 * in pairs around work.
 */
using System;
using System.Data;
using System.Windows.Forms;
using NSSerialTerminal;
using NSAllClasses;
using System.Windows.Forms.DataVisualization.Charting;
using NSSoftwareProfile;
using System.Linq;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        /// <summary>
        /// Returns the first-column text of the row that holds the first selected cell of the
        /// quantity grid, or an empty string when the grid has no rows; callers treat an empty
        /// result as "no quantity chosen".
        /// </summary>
        public string GetDataGridQuantity()
        {
            string quantity = "";
            if (dgQuantity.Rows.Count >= 1)
            {
                quantity = dgQuantity[0, dgQuantity.SelectedCells[0].RowIndex].Value.ToString();
            }

            return quantity;
        }

       

        private void rbAutomatic_CheckedChanged_1(object sender, EventArgs e)
        {
            try
            {
                // Switches the sensor list into automatic-add mode, locks the SensorID column
                // against editing and rebuilds the list starting from index 0.
                AllClasses.DemoSensorList.AutomaticSensorAddToList = true;
                dgSensorList.Columns["SensorID"].ReadOnly = true;
                AutomaticUpdateSensorList(0);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Prepares the form for a serial source: makes sure the port is open, wipes every
        /// displayed list, curve and stored sensor sample, then shows the serial controls and
        /// rebuilds the sensor list automatically.
        /// </summary>
        private void rbUSBSink_CheckedChanged_old(object sender, EventArgs e)
        {
            try
            {
                // The button caption is the only port state read here: "Open" (with or without the
                // mnemonic ampersand) means the port is closed, so the toggle opens it.
                if ((this.btnOpenClosePort.Text == "&Open") || (this.btnOpenClosePort.Text == "Open"))
                {
                    ProcessOpenClosePort(sender);
                }
                gbDisplayFilter.Enabled = false;
                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                dgQuantity.Rows.Clear();
                RemoveAllCurves("Left");
                RemoveAllCurves("Right");
                // Resets the stored data of every sensor currently in the list, so no old samples
                // remain to be plotted.
                for (int i = 0; i < AllClasses.DemoSensorList.Sensor.Count; i++)
                {
                    AllClasses.DemoSensorList.ResetAllDataOfOneSensor(i);
                }
                gbSiteSelection.Visible = false;
                gbSerialPort.Visible = true;
                AllClasses.DemoSensorList.AutomaticSensorAddToList = true;
                dgSensorList.Columns["SensorID"].ReadOnly = true;
                AutomaticUpdateSensorList(0);
                gbTimeRange.Enabled = false;

            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Handles both checking and unchecking of the server radio button, wrapped in a pair of
        /// CursorStatusUpdate calls that show busy and then ready.
        /// </summary>
        private void rbServer_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // The switch to the remote source happens only when the profile does not lock the
                // remote data source; a caption of "Close" means the serial port is open and must
                // be closed first.
                if (this.rbServer.Checked && !SoftwareProfile.Constants.LockDataSourceRemote)
                {
                    if ((this.btnOpenClosePort.Text == "&Close") || (this.btnOpenClosePort.Text == "Close"))
                    {
                        ProcessOpenClosePort(sender);
                    }
                    rbServerSelected();
                }
                // The selected source is set to remote whether or not the button ended up checked
                // or the profile lock applied.
                Variables.SelectedDataSource = Constants.REMOTE_DATA_SOURCE;
                CursorStatusUpdate();


                // Shows any message left in status_label_text by earlier work, then resets it to
                // "Ready" so the same message is not shown twice.
                tsslStatus.Text = status_label_text;
                status_label_text = "Ready";
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        private void btnRmSeries_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // Acts only when the newest chart's first series holds points and both a sensor ID
                // and a quantity are selected.
                if ((main_charts[main_charts.Count - 1].Series[0].Points.Count() > 0) && (GetDataGridSensorID().Length == 11) && (GetDataGridQuantity().Length > 0))
                {
                    int SensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    // Only an index below the sensor count is used; any other value skips the
                    // removal but still redraws the chart.
                    if (SensorIndx < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        uint DataFormat = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                        AllClasses.DemoSensorList.Sensor[SensorIndx].GetMeasIndexFromDataFormatNum(DataFormat);
                        uint DeviceId = AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID;
                        int SeriesIndx = DemoSeriesList.FindTheIndx(DeviceId, DataFormat, main_charts[(main_charts.Count) - 1].Name);
                        // With no matching series there is nothing to remove; the second cursor
                        // update restores the ready state before returning early.
                        if (SeriesIndx == -1)
                        {
                            CursorStatusUpdate();
                            return;
                        }

                        // The axis flags are read before the entry is removed, so they still
                        // describe the series being deleted.
                        bool tmpLeft = DemoSeriesList.Series[SeriesIndx].LeftAxis;
                        bool tmpRight = DemoSeriesList.Series[SeriesIndx].RightAxis;

                        dgSensorListAutoSelect();
                        DemoSeriesList.RemoveEntry((uint)SeriesIndx);
                        // When the removed series was the last one on its axis, that axis' curves
                        // are cleared as a whole.
                        if (tmpLeft && (DemoSeriesList.GetTotNumOfSeries("Left") == 0))
                            RemoveAllCurves("Left");
                        if (tmpRight && (DemoSeriesList.GetTotNumOfSeries("Right") == 0))
                            RemoveAllCurves("Right");
                    }
                    // Redraws the newest chart from the remaining active entries.
                    DemoSeriesList.PlotIfActive(main_charts[(main_charts.Count) - 1]);
                }

                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        private void btnSetReference_Click(object sender, EventArgs e)
        {
            try
            {
                // Looks up the series that matches the selected sensor and quantity on the newest
                // chart; the chart is redrawn whether or not a sensor is selected.
                if ((GetDataGridSensorID().Length == 11) && (GetDataGridQuantity().Length > 0))
                {
                    int SensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    if (SensorIndx < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        uint DataFormat = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                        uint DeviceId = AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID;
                        AllClasses.DemoSensorList.Sensor[SensorIndx].GetMeasIndexFromDataFormatNum(DataFormat);
                        int a = DemoSeriesList.FindTheIndx(DeviceId, DataFormat, main_charts[(main_charts.Count) - 1].Name);
                    }
                }
                DemoSeriesList.PlotIfActive(main_charts[(main_charts.Count) - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        private void chart1_Click(object sender, EventArgs e)
        {
            try
            {
                // Gives the chart keyboard focus so that the arrow and paging keys reach
                // chart1_KeyDown.
                main_charts[(main_charts.Count) - 1].Focus();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Maps keys to scrolling of the "Default" chart area: Left/Right take small steps on X,
        /// Up/Down take small steps on Y, PageUp/PageDown take large steps on X, and Home/End jump
        /// to the first or last view on X.
        /// </summary>
        private void chart1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Right)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallIncrement);
                }
                else if (e.KeyCode == Keys.Left)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallDecrement);
                }
                else if (e.KeyCode == Keys.Up)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisY.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallIncrement);
                }
                else if (e.KeyCode == Keys.Down)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisY.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.SmallDecrement);
                }
                else if (e.KeyCode == Keys.PageDown)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.LargeIncrement);
                }
                else if (e.KeyCode == Keys.PageUp)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.LargeDecrement);
                }
                else if (e.KeyCode == Keys.Home)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.First);
                }
                else if (e.KeyCode == Keys.End)
                {
                    main_charts[(main_charts.Count) - 1].ChartAreas["Default"].AxisX.ScaleView.Scroll(System.Windows.Forms.DataVisualization.Charting.ScrollType.Last);
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Returning false for Left and Right stops the form from using them to move focus between
        /// controls, so they reach the focused chart's KeyDown as scroll keys; Up, Down and every
        /// other key still get the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Left || keyData == Keys.Right)
            {
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// The button caption doubles as the playback state: "&amp;Play" while the plot timer is
        /// stopped, "&amp;Pause" while it runs.
        /// </summary>
        public void PauseButtonCtrl()
        {
            btnPlayPause.Text = "&Play";
            PlotTimer.Enabled = false;
        }
        public void PlayButtonCtrl()
        {
            btnPlayPause.Text = "&Pause";
            PlotTimer.Enabled = true;
        }
        private void btnPlayPause_Click(object sender, EventArgs e)
        {
            try
            {
                // Accepts the caption with or without the mnemonic ampersand, so only a caption
                // other than "Pause" starts playback.
                if ((btnPlayPause.Text == "&Pause") || (btnPlayPause.Text == "Pause"))
                {
                    PauseButtonCtrl();
                }
                else
                {
                    PlayButtonCtrl();
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Returns the newest chart to its full, non-interactive view and swaps which zoom toolbar
        /// button is enabled.
        /// </summary>
        private void ZoomOut()
        {
            tsbZoomIn.Enabled = true;
            tsbZoomOut.Enabled = false;
            // An argument of 0 undoes every stored zoom step on the axis, not just the last one.
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.ZoomReset(0);
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.Zoomable = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IsUserEnabled = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserEnabled = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.Zoomable = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = false;
            tsslStatus.Text = "Ready";
        }
        /// <summary>
        /// Makes both axes of the newest chart zoomable with user cursors and selection, and sets
        /// the X limits according to the time resolution of the axis labels.
        /// </summary>
        private void ZoomIn()
        {
            tsbZoomIn.Enabled = false;
            tsbZoomOut.Enabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            // Labels in a millisecond format allow zooming down to zero width and step in
            // milliseconds; any other format keeps at least 2 seconds in view and scrolls in
            // seconds.
            if ((main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.LabelStyle.Format.Equals(AllClasses.Constants.STR_DATETIME_FORMAT_LONG_MILLISEC)) ||
               (main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.LabelStyle.Format.Equals(AllClasses.Constants.STR_DATETIME_FORMAT_SHORT_MILLISEC)))
            {
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.MinSize = 0;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.MinSizeType = DateTimeIntervalType.Milliseconds;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Milliseconds;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Milliseconds;
                
                main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IntervalType = DateTimeIntervalType.Milliseconds;
                // The cursor snaps to 0.0001 ms in the millisecond case and to 0.0005 ms
                // otherwise, so a selection can be made much finer than the scroll step.
                main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.Interval = 0.0001;
            }
            else
            {
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.MinSize = 2;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.MinSizeType = DateTimeIntervalType.Seconds;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Seconds;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Seconds;
                
                main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IntervalType = DateTimeIntervalType.Milliseconds;
                main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.Interval = 0.0005;
            }

            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IsUserEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
            
            
            // Y axis
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            // Small Y scroll steps are 0.01 in axis units.
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollMinSize = 0.01;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollSize = 0.01;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;

            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.Interval = 0.0001; // resolution
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;

            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;
        }


        private void btnZoomInZoomOut_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tries to add the selected quantity of Device to the newest chart and returns true only
        /// when a series slot was filled; each failure leaves its reason in status_label_text.
        /// </summary>
        private bool SuccessfulAxisAssignment(NSAllClasses.AllClasses.DeviceClass Device, uint DataFormat)
        {
            // A series for the same DID, data format and chart means the selection is refused as
            // already present.
            if (DemoSeriesList.FindTheIndx(Device.Info.DID, DataFormat, main_charts[(main_charts.Count) - 1].Name) == -1) // Make sure it is not in the list
            {
                // The total of left- and right-axis series may not reach Constants.MaxSeriesNum;
                // for example, with a limit of 8 and 5 + 3 series already shown, the add is
                // refused.
                if ((DemoSeriesList.GetTotNumOfSeries("Left") + DemoSeriesList.GetTotNumOfSeries("Right")) >= Constants.MaxSeriesNum)
                {
                    status_label_text = "No more room to add a new curve!";
                    return false;
                }

                if (rbRightAxis.Checked)
                {
                    // A quantity that does not fit the right axis moves to the left axis only
                    // while the left axis has no quantity (empty Name); the left-axis check is
                    // then made and its result is not tested.
                    if (!DemoSeriesList.IsCompatibleWithRightAxis(GetDataGridQuantity()))
                    {
                        if (DemoSeriesList.LeftAxisQuantityInfo.Name.Length == 0)
                        {
                            rbLeftAxis.Checked = true;
                            DemoSeriesList.IsCompatibleWithLeftAxis(GetDataGridQuantity());
                        }
                        else
                        {
                            // The status message is written only while MessageBoxWrapper reports
                            // no open message box; the assignment fails either way.
                            if (MessageBoxWrapper.IsNotOpen)
                            {
                                status_label_text = "Incompatible data: Right axis can only show " + DemoSeriesList.RightAxisDataType + ". Click on 'Remove All' to change the axis type.";
                            }
                            return false;
                        }
                    }
                }
                else if (rbLeftAxis.Checked)
                {
                    // Mirror of the right-axis rule: an incompatible quantity moves to the right
                    // axis only while that axis is still empty.
                    if (!DemoSeriesList.IsCompatibleWithLeftAxis(GetDataGridQuantity()))
                    {
                        if (DemoSeriesList.RightAxisQuantityInfo.Name.Length == 0)
                        {
                            rbRightAxis.Checked = true;
                            DemoSeriesList.IsCompatibleWithRightAxis(GetDataGridQuantity());
                        }
                        else
                        {
                            if (MessageBoxWrapper.IsNotOpen)
                            {
                                status_label_text = "Incompatible data: Left axis can only show " + DemoSeriesList.LeftAxisDataType + ". Click on 'Remove All' to change the axis type.";
                            }
                            return false;
                        }
                    }
                }
                
                if (rbServer.Checked)
                {
                    // For the remote source, the samples between the two date pickers, converted
                    // to UTC, are loaded first; if that fails, any axis left with no series is
                    // cleared and no slot is used.
                    if (!LocalFillDataForOneDeviceFromDataBase(Device.Info.DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat))
                    {
                        if (DemoSeriesList.GetTotNumOfSeries("Left") == 0)
                            RemoveAllCurves("Left");
                        if (DemoSeriesList.GetTotNumOfSeries("Right") == 0)
                            RemoveAllCurves("Right");
                        return false;
                    }
                }
                if (rblocal.Checked)
                {
                    // For the local source, the same UTC range is read from the local SQL
                    // database, and its outcome does not stop the assignment.
                    NSDataBaseAccess.MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(Device.Info.DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat, 0);
                }



                // Find where to store data
                uint i = DemoSeriesList.FirstAvaiableSeriesIndx(); // first empty index
                // The slot found above receives the device, format and chart name and is marked
                // active.
                DemoSeriesList.Series[(int)i].SensorDID = Device.Info.DID;
                DemoSeriesList.Series[(int)i].DataFormat = DataFormat;
                DemoSeriesList.Series[(int)i].Active = true;
                DemoSeriesList.Series[(int)i].SeriesIndex = i;
                DemoSeriesList.Series[(int)i].ChartName = main_charts[(main_charts.Count) - 1].Name;
                // SeriesIndex starts as the slot number and is replaced by the first chart series
                // that has no points; e.g. if chart series 0 and 1 hold points and 2 is empty,
                // SeriesIndex becomes 2.
                for (uint d = 0; d < main_charts[(main_charts.Count) - 1].Series.Count; d++)
                {
                    if (main_charts[(main_charts.Count) - 1].Series[(int)d].Points.Count == 0)
                    {
                        DemoSeriesList.Series[(int)i].SeriesIndex = d;
                        break;
                    }
                }

                // start: Customizing Device Name ***********
                if (Device.Info.CustomizedDeviceName.Equals("Name it now", StringComparison.OrdinalIgnoreCase))
                {
                    // While the device still has the placeholder name (compared ignoring case),
                    // its hex ID is used as the legend title.
                    DemoSeriesList.Series[(int)i].SeriesTitle = Device.Info.DID_Hex;
                }
                else
                {
                    DemoSeriesList.Series[(int)i].SeriesTitle = Device.Info.CustomizedDeviceName;
                }
                // end: Customizing Device Name ***********
                if (rbLeftAxis.Checked)
                {
                    DemoSeriesList.LeftAxisDataType = GetDataGridQuantity();
                    DemoSeriesList.Series[(int)i].LeftAxis = true;
                }
                if (rbRightAxis.Checked)
                {
                    DemoSeriesList.RightAxisDataType = GetDataGridQuantity();
                    DemoSeriesList.Series[(int)i].RightAxis = true;
                }

                return true;
            }
            else
            {
                status_label_text = "This selection already exists!";
                return false;
            }
        }


        /// <summary>
        /// Flips the form between busy and ready: the cursor toggles between WaitCursor and
        /// Default, and the final status text follows that cursor toggle.
        /// </summary>
        private void CursorStatusUpdate()
        {
            // A pending "Ready" message first forces the label back to "Ready" before the text
            // toggles.
            if (status_label_text == "Ready") tsslStatus.Text = "Ready";

            if (tsslStatus.Text == "Ready")
                tsslStatus.Text = "Busy...";
            else if (tsslStatus.Text == "Busy...")
                tsslStatus.Text = "Ready";
            // The status strip and the form are repainted at once so the change shows even while
            // the UI thread stays busy in the caller.
            statusStrip1.Refresh();


            // Starting from the default cursor the form becomes busy; starting from WaitCursor it
            // becomes ready, so two calls always return to the starting state.
            if (this.Cursor == Cursors.WaitCursor)
            {
                this.Cursor = Cursors.Default;
                tsslStatus.Text = "Ready";
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
                tsslStatus.Text = "Busy...";
            }
            this.Refresh();
        }

        private void btnDelOne_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the stored samples of the one selected sensor; indices at or above
                // Constants.MaxSensorNum are ignored.
                if (GetDataGridSensorID().Length == 11)
                {
                    int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    if (SensorIndx < Constants.MaxSensorNum) NSAllClasses.AllClasses.DemoSensorList.ResetAllDataOfOneSensor(SensorIndx);
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties the display lists and both grids, then resets the stored data of each
                // sensor slot from 0 up to Constants.MaxSensorNum - 1.
                SensorListToBeShown.Clear();
                QuantityListToBeShown.Clear();
                dgSensorList.Rows.Clear();
                dgQuantity.Rows.Clear();
                for (int i = 0; i < Constants.MaxSensorNum; i++)
                {
                    NSAllClasses.AllClasses.DemoSensorList.ResetAllDataOfOneSensor(i);
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Fills the table tab with the calibrated samples of the selected sensor and quantity, one
        /// row per sample, and titles that tab with the sensor's hex ID.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                if ((GetDataGridSensorID().Length == 11) && (GetDataGridQuantity().Length > 0))
                {
                    int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    if (SensorIndx < Constants.MaxSensorNum)
                    {
                        uint DataFormat = NSAllClasses.AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                        uint DID = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID;
                        // A measurement index of -1 means the sensor does not carry this data
                        // format, so nothing is exported.
                        if (NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].GetMeasIndexFromDataFormatNum(DataFormat) == -1)
                        {
                            return;
                        }

                        // The calibration coefficient and offset are fetched before the stream is
                        // read; the row values below use the stream's Offset and Coef.
                        GetCalibCoefOfAMeas(DataFormat, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID_Hex);
                        GetCalibOffsetOfAMeas(DataFormat, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID_Hex);
                        uint FirmWareVersion = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.FirmwareVersion;

                        DataTable dtMyTable = new DataTable("MyDataTable");
                        // Columns added by name alone have string type, so each cell is stored as
                        // formatted text.
                        dtMyTable.Columns.Add("Time");
                        dtMyTable.Columns.Add(NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(DataFormat));
                        int j = 0;
                        {
                            NSAllClasses.AllClasses.QuantityDataStream MyQuantity = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(DataFormat);
                            // j is 0, so every stored sample is exported.
                            for (int i = j; i < MyQuantity.Value.Count; i++)
                            {
                                // Calibrated value = (raw - Offset) * Coef, rounded to the
                                // decimals given for this firmware version and format; e.g. raw
                                // 1000, offset 200, coef 0.01 and 2 decimals give 8.
                                double CalibratedValue = Math.Round((MyQuantity.Value[i] - MyQuantity.Offset) * MyQuantity.Coef, NSAllClasses.AllClasses.QuantityBank.GetTheNumberOfDecimalPointFromDataFormat(FirmWareVersion, DataFormat));
                                // Times are converted to local time before formatting.
                                string[] row = { MyQuantity.Time[i].ToLocalTime().ToString(), CalibratedValue.ToString() };
                                dtMyTable.Rows.Add(row);
                            }
                        }

                        dgvMyTabCtrl1DataTable.DataSource = dtMyTable;
                        tcMainPanel.TabPages[1].Text = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID_Hex;
                    }
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void btnSerialConfig_Click(object sender, EventArgs e)
        {
            try
            {
                // Embeds the terminal form in the serial-port tab the first time and only re-shows
                // it afterwards, then brings that tab to the front.
                new_frmTerminal.Hide();
                frmTerminal.serial_flag = true;
                if (!tabSerialPort.Controls.Contains(new_frmTerminal))
                {
                    // A Form must stop being top-level before it can be added to another control's
                    // collection; otherwise Controls.Add throws.
                    new_frmTerminal.TopLevel = false;
                    tabSerialPort.Controls.Add(new_frmTerminal);
                    new_frmTerminal.Show();
                    new_frmTerminal.Dock = DockStyle.Top;
                    new_frmTerminal.BringToFront();
                }
                else
                {
                    new_frmTerminal.Show();
                }
                tcMainPanel.SelectedTab = tabSerialPort;
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Empties every series slot, resets both axis quantity descriptions and data types, flags
        /// that no data is available, and then strips the newest chart of its series, legend
        /// entries and both Y axes.
        /// </summary>
        public void RemoveAllCurves_old()
        {
            for (uint i = 0; i < Constants.MaxSeriesNum; i++)
            {
                // Removing all series in DemoSeriesList[] is enough
                DemoSeriesList.RemoveEntry(i);
            }
            DemoSeriesList.RightAxisQuantityInfo = new NSAllClasses.AllClasses.QuantityInfo();
            DemoSeriesList.LeftAxisQuantityInfo = new NSAllClasses.AllClasses.QuantityInfo();
            DemoSeriesList.RightAxisDataType = null;
            DemoSeriesList.LeftAxisDataType = null;
            DemoSeriesList.NoDataAvaiableToBeShown = true;
            // Removes chart series 0 to MaxSeriesNum - 1 from the newest chart after the list
            // entries are cleared.
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
                remove_series_from_chart(main_charts[(main_charts.Count) - 1], i);

            // Any series still on the chart is hidden from the legend.
            for (int i = 0; i < main_charts[(main_charts.Count) - 1].Series.Count(); i++)
                main_charts[(main_charts.Count) - 1].Series[i].IsVisibleInLegend = false;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY2.Enabled = AxisEnabled.False;
            main_charts[(main_charts.Count) - 1].ChartAreas[0].AxisY.Enabled = AxisEnabled.False;


        }
    }
}
