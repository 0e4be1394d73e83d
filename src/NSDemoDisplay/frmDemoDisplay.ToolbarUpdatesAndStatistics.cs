/*
 * Handles the toolbar, tray-icon and analysis-tab events of the frmDemoDisplay form. Most handlers
 * act on the last chart in main_charts and catch every exception, putting its message in the
 * tsslStatus label instead of rethrowing. The navigation buttons move the shared DemoSeriesList
 * time window and copy it into the From/To date pickers. In server mode they reload the active
 * series from the database before replotting. Importing fills All_Streams_to_process and the
 * dgImportedStreams grid at matching indices; processing reads the checked rows back, builds one
 * distribution tab per stream and hands one stream pair to a background worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Net.WebSockets;
using System.Net.Security;
using Ionic.Zip;
using MySql.Data.MySqlClient;
using System.Data.SqlServerCe;
using System.Net.Http;
using NSAllClasses;
namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        /// <summary>
        /// Resets the last chart to an empty state: it drops all annotations, clears the plot-area
        /// background, selects the left axis, removes the curves on both axes, zooms out and clears
        /// the level lines.
        /// </summary>
        private void toolStripButton7_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Always removes index 0 until the collection is empty, so no index shifts while
                // removing.
                for (; main_charts[main_charts.Count - 1].Annotations.Count > 0;)
                {
                    main_charts[main_charts.Count - 1].Annotations.RemoveAt(0);
                }
                this.tsbRemoveAll.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                // Only the chart area's background is made transparent; the chart's own BackColor,
                // set by the background-colour button, is kept.
                this.main_charts[this.main_charts.Count - 1].ChartAreas[0].BackColor = Color.Transparent;
                this.rbLeftAxis.Checked = true;
                // The left axis is selected first, then both axes are emptied, so the left axis is
                // the active one afterwards.
                this.RemoveAllCurves("Left");
                this.RemoveAllCurves("Right");
                this.ZoomOut();
                // Level lines are cleared last, after the zoom has been reset.
                DemoPlotLevels.clearLevels(this.main_charts[this.main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                // An empty main_charts makes the Count - 1 index throw, and the message lands here
                // like any other failure.
                this.tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Toggles the global Constants.ColorMode between 0 and 1, shows the mode through the
        /// button's image scaling, and restyles the marker borders of every series on the last
        /// chart.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            try
            {
                // Mode 0 becomes 1 and mode 1 becomes 0; any other stored value is normalised to
                // 0.
                switch (Constants.ColorMode)
                {
                    case 0:
                        Constants.ColorMode = 1;
                        this.tsbColorMode.ImageScaling = ToolStripItemImageScaling.None;
                        break;
                    case 1:
                        Constants.ColorMode = 0;
                        this.tsbColorMode.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                        break;
                    // An unexpected mode value is treated as mode 0, so the button scaling and the
                    // border colour below stay consistent with the stored mode.
                    default:
                        Constants.ColorMode = 0;
                        this.tsbColorMode.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                        break;
                }

                // The switch below reads the already toggled mode, so the borders match the new
                // state.
                foreach (Series series1 in this.main_charts[this.main_charts.Count - 1].Series)
                {
                    switch (Constants.ColorMode)
                    {
                        case 0:
                            series1.MarkerBorderColor = Color.Black;
                            break;
                        case 1:
                            // In mode 1 each border takes its own marker colour, so the markers
                            // show no separate outline; in mode 0 every border is black.
                            series1.MarkerBorderColor = series1.MarkerColor;
                            break;
                        default:
                            series1.MarkerBorderColor = Color.Black;
                            break;
                    }
                }
                // Replots the active series so the new marker borders show at once.
                DemoSeriesList.PlotIfActive(this.main_charts[this.main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// The form is repainted before ZoomOut runs, so the new button scaling is drawn first.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            try
            {
                tsbZoomOut.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                this.Refresh();
                ZoomOut();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Moves the view to the start of the data, using the local-or-server routine when either
        /// of those radio buttons is checked and the live-data routine otherwise.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            try
            {
                tsbNavigateToFirst.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                CursorStatusUpdate();
                // The non-short-circuit | evaluates both Checked properties; the result is the
                // same as with ||.
                if (this.rbServer.Checked | rblocal.Checked) { FA_NaviGoToFirstLocalOrServer(); }
                else FA_NaviGoToFirstLiveData();
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {

                tsslStatus.Text = ex.Message;
            }

        }
        /// <summary>
        /// Steps the time window back by a fraction of its length, refreshes the pickers and
        /// replots; in server mode it first refetches each active series for the new range.
        /// </summary>
        private void toolStripButton11_Click(object sender, EventArgs e) // Nav Back
        {
            try
            {
                tsbNavigateback.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                this.CursorStatusUpdate();
                // This flag is raised while the pickers are written from code and lowered again
                // after plotting.
                Constants.DoNotRunDateTimeEventHandler = true;
                PauseButtonCtrl();
                // The window length normally comes from the window-size control; the cast
                // truncates any fraction of a second.
                DemoSeriesList.WindowLenInSec = (uint)udWindowSize.Value;
                if (this.rbServer.Checked)
                {
                    // In server mode the length is taken from the picker span instead and copied
                    // back into the control; for example 10:00 to 10:10 gives 600 seconds.
                    DemoSeriesList.WindowLenInSec = (uint)(this.dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                    this.udWindowSize.Value = Convert.ToDecimal(DemoSeriesList.WindowLenInSec);
                }
                // Both ends move by the same amount, so the window length is kept; a 600-second
                // window with a step fraction of 0.25 would move 150 seconds earlier.
                DemoSeriesList.EndTime = DemoSeriesList.EndTime.AddSeconds(-Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);
                DemoSeriesList.BeginTime = DemoSeriesList.BeginTime.AddSeconds(-Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);

                // The series list holds its times in UTC; the pickers show local time, and the
                // database query below converts back with ToUniversalTime.
                this.dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                this.dateTimePickerTo.Value = DemoSeriesList.EndTime.ToLocalTime();
                UpdateGraphWindowSize();

                string labelFormat;
                if (this.rbServer.Checked)
                {
                    // Walks all Constants.MaxSeriesNum series slots and refetches only the active
                    // ones, each with its own device ID and data format.
                    for (int n = 0; n < Constants.MaxSeriesNum; n++)
                    {
                        if (DemoSeriesList.Series[n].Active)
                        {
                            uint deviceDecimalID = DemoSeriesList.Series[n].SensorDID;
                            int sensorIndxFromDecID = AllClasses.DemoSensorList.GetSensorIndxFromDecID(deviceDecimalID);
                            uint dataFormat = DemoSeriesList.Series[n].DataFormat;
                            // The query range is the shifted picker range, so only samples inside
                            // the new window are loaded.
                            this.LocalFillDataForOneDeviceFromDataBase(deviceDecimalID, this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), dataFormat);
                        }
                    }
                }
                // The x-axis label format is read before plotting and written back after it, so
                // whatever format PlotIfActive leaves on the axis is replaced by the one in use
                // before the step.
                labelFormat = this.main_charts[this.main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format;
                DemoSeriesList.PlotIfActive(this.main_charts[this.main_charts.Count - 1]);
                this.main_charts[this.main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format = labelFormat;
                // The flag is lowered only after the pickers, data and plot have all been updated.
                Constants.DoNotRunDateTimeEventHandler = false;
                this.CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            try
            {
                tsbEqualSpread.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                CursorStatusUpdate();
                this.FA_NaviEquate();
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Mirror of the back button: the same steps, but the window moves later in time by the
        /// same fraction of its length.
        /// </summary>
        private void toolStripButton17_Click(object sender, EventArgs e) // Forward
        {
            try
            {
                tsbNavigateForward.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                this.CursorStatusUpdate();
                Constants.DoNotRunDateTimeEventHandler = true;
                PauseButtonCtrl();
                DemoSeriesList.WindowLenInSec = (uint)udWindowSize.Value;
                if (this.rbServer.Checked)
                {
                    DemoSeriesList.WindowLenInSec = (uint)(this.dateTimePickerTo.Value - this.dateTimePickerFrom.Value).TotalSeconds;
                    this.udWindowSize.Value = Convert.ToDecimal(DemoSeriesList.WindowLenInSec);
                }
                // Adding a positive offset to both ends moves the window forward; with a
                // 600-second window and a fraction of 0.25 both ends move 150 seconds later.
                DemoSeriesList.EndTime = DemoSeriesList.EndTime.AddSeconds(Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);
                DemoSeriesList.BeginTime = DemoSeriesList.BeginTime.AddSeconds(Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);
                this.dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                this.dateTimePickerTo.Value = DemoSeriesList.EndTime.ToLocalTime();
                this.UpdateGraphWindowSize();
                string labelFormat;
                if (this.rbServer.Checked)
                {
                    for (int n = 0; n < Constants.MaxSeriesNum; n++)
                    {
                        if (DemoSeriesList.Series[n].Active)
                        {
                            uint deviceDecimalID = DemoSeriesList.Series[n].SensorDID;
                            int sensorIndxFromDecID = AllClasses.DemoSensorList.GetSensorIndxFromDecID(deviceDecimalID);
                            uint dataFormat = DemoSeriesList.Series[n].DataFormat;
                            this.LocalFillDataForOneDeviceFromDataBase(deviceDecimalID, this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), dataFormat);
                        }
                    }
                }
                // Keeps the axis label format across the replot, as in the back handler.
                labelFormat = this.main_charts[this.main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format;
                DemoSeriesList.PlotIfActive(this.main_charts[this.main_charts.Count - 1]);
                this.main_charts[this.main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format = labelFormat;
                Constants.DoNotRunDateTimeEventHandler = false;
                this.CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Moves the view to the end of the data, choosing the local-or-server routine or the
        /// live-data routine as the first-record button does.
        /// </summary>
        private void toolStripButton18_Click(object sender, EventArgs e)
        {
            try
            {
                tsbNavigateToLast.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                CursorStatusUpdate();
                // Server and local modes share one routine; any other mode is treated as live
                // data.
                if (this.rbServer.Checked | rblocal.Checked) { FA_NaviGoToLastLocalOrServer(); }
                else FA_NaviGoToLastLiveData();
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {

                tsslStatus.Text = ex.Message;
            }

        }
        /// <summary>
        /// Saves the last chart as a bitmap file at the path picked in a save dialog.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                tsbSaveFigure.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                this.CursorStatusUpdate();
                // FilterIndex 2 preselects the all-files filter, and DefaultExt adds .bmp when the
                // typed name has no extension.
                SaveFileDialog saveFileDialog1 = new SaveFileDialog()
                {
                    Filter = "txt files (*.bmp)|*.bmp|All files (*.*)|*.*",
                    FilterIndex = 2,
                    RestoreDirectory = true,
                    DefaultExt = ".bmp"
                };
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The image is always written in BMP format, whatever extension the chosen
                    // file name has.
                    this.main_charts[this.main_charts.Count - 1].SaveImage(saveFileDialog1.FileName, ChartImageFormat.Bmp);
                }
                this.CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Lets the user pick a background colour, keeps it in chart_area_color and applies it to
        /// the whole last chart; cancelling leaves both unchanged.
        /// </summary>
        private void toolStripButton6_Click_1(object sender, EventArgs e)
        {

            try
            {
                tsbBacColor.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                ColorDialog colorDialog1 = new ColorDialog
                {
                    ShowHelp = true,
                    Color = Color.Moccasin,

                    AllowFullOpen = true,
                    AnyColor = true,
                    FullOpen = true,
                };
                if (colorDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The colour is kept in the field so it is still known after the chart has
                    // been painted.
                    chart_area_color = colorDialog1.Color;
                    main_charts[main_charts.Count - 1].BackColor = chart_area_color;
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Double-clicking the tray icon shows the form again.
        /// </summary>
        private void notifyIcon2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.Show();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// These two handlers keep Constants.LisenceTooltipIsOpen true exactly while the second
        /// tray icon's balloon is on screen.
        /// </summary>
        private void notifyIcon2_BalloonTipClosed(object sender, EventArgs e) => Constants.LisenceTooltipIsOpen = false;
        private void notifyIcon2_BalloonTipShown(object sender, EventArgs e) => Constants.LisenceTooltipIsOpen = true;
        /// <summary>
        /// Clicking the license balloon asks the user to plug the dongle back in and offers Abort,
        /// Retry or Ignore.
        /// </summary>
        private void notifyIcon2_BalloonTipClicked(object sender, EventArgs e)
        {
            try
            {
                // Only Abort acts: it closes the form; Retry and Ignore just dismiss the message
                // box.
                switch (MessageBox.Show("Your License Dongle Is Unplugged, Plug it in Now and Retry", "License Issue!", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand))
                {
                    case DialogResult.Retry:
                        break;

                    case DialogResult.Abort:
                        this.Close();
                        break;

                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// The left and right axis buttons work as a pair: the button for the current axis is
        /// disabled, the other is enabled, and the matching radio button records the choice for the
        /// rest of the form.
        /// </summary>
        private void tsbLeftAxis_Click(object sender, EventArgs e)
        {
            this.tsbleftAxis.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            this.tsbleftAxis.Enabled = false;
            this.tsbRightAxis.Enabled = true;
            this.rbLeftAxis.Checked = true;
            this.rbRightAxis.Checked = false;
        }
        private void tsbRightAxis_Click(object sender, EventArgs e)
        {
            this.tsbRightAxis.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            this.tsbleftAxis.Enabled = true;
            this.tsbRightAxis.Enabled = false;
            this.rbLeftAxis.Checked = false;
            this.rbRightAxis.Checked = true;
        }
        /// <summary>
        /// Switches to automatic axis ranging: the auto button is disabled, the manual one is
        /// enabled, and the last chart's axes are rescaled at once.
        /// </summary>
        private void tsbAutoAxisRange_Click(object sender, EventArgs e)
        {
            Chart chart1 = new Chart();
            this.tsbAutoAxisRange.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            this.tsbAutoAxisRange.Enabled = false;
            this.tsbManualAxisRange.Enabled = true;
            rbAxisRangingAuto.Checked = true;

            // RecalculateAxesScale recomputes the axis scales of the first chart area from the
            // points it holds now.
            this.main_charts[this.main_charts.Count - 1].ChartAreas[0].RecalculateAxesScale();
        }

        /// <summary>
        /// Switches to manual ranging; only the buttons and the radio button change, and the
        /// current axis scales are left as they are.
        /// </summary>
        private void tsbManualAxisRange_Click(object sender, EventArgs e)
        {
            this.tsbManualAxisRange.ImageScaling = ToolStripItemImageScaling.SizeToFit;
            this.tsbAutoAxisRange.Enabled = true;
            this.tsbManualAxisRange.Enabled = false;
            rbAxisRangingManual.Checked = true;

        }
        /// <summary>
        /// After the user confirms the update prompt, the progress bar is shown and
        /// installUpdateNow_worker starts the download in the background.
        /// </summary>
        private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are You Sure To Download Last Vesion of Brimedex?", "Update!", MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(DialogResult.OK))
            {
                tspbProgressBar.Visible = true;
                tsslStatus.Text = "Downloading";
                // The UI thread returns at once; the worker reports its progress through the
                // worker it is given.
                installUpdateNow_worker.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the update worker: it fetches the update list, refreshes the quantity-bank file,
        /// then downloads and installs the update into a folder named after the new version.
        /// </summary>
        private void installUpdateNow(System.ComponentModel.BackgroundWorker worker)
        {
            try
            {
                teboweb.webdata.SetUp_Status = "Check For Updates...";
                // The returned list is used by index below, so it must have at least five entries;
                // a shorter list throws ArgumentOutOfRangeException, which is caught here.
                List<string> updateInfo = UpdateMe.update.getUpdateInfo("http://www.vendor.example/Software/BrimeDex/", "UM.txt", Application.StartupPath + "\\", 1, worker);
                UpdateQuantityBank(worker);
                teboweb.webdata.SetUp_Status = "Downloading...";
                // Entry 1 names the version, so each version gets its own folder under Update in
                // the startup directory.
                string updateFolder = Application.StartupPath + "\\Update\\Version" + updateInfo[1].ToString() + "\\"; //temporarily directory if update is available
                // Entries 3 and 4 of the update list are passed on to the installer, together with
                // the version folder.
                UpdateMe.update.installUpdateNow(updateInfo[3], updateInfo[4], updateFolder, show: true, worker);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Downloads the quantity-bank XML file into the startup directory through the same update
        /// helper, before the application update itself is fetched.
        /// </summary>
        private void UpdateQuantityBank(System.ComponentModel.BackgroundWorker worker)
        {

            try
            {
                teboweb.webdata.SetUp_Status = "Check For Updates...";
                // The returned list is not needed here, so it is dropped.
                UpdateMe.update.getUpdateInfo("http://www.vendor.example/Software/BrimeDex/", "QuantityBank.xml", Application.StartupPath + "\\", 1, worker);
                teboweb.webdata.SetUp_Status = "Updating ...";
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }

        }

        /// <summary>
        /// Sets the first Constants.MaxSeriesNum series of the last chart to point charts; a chart
        /// with fewer series throws on the first missing index and stops there.
        /// </summary>
        private void toolStripButton19_Click(object sender, EventArgs e)
        {
            try
            {
                Series series;
                // Series are indexed by position, so chart series and series-list slots are
                // assumed to line up.
                for (int n = 0; n < Constants.MaxSeriesNum; n++)
                {
                    series = this.main_charts[this.main_charts.Count - 1].Series[n];
                    series.ChartType = SeriesChartType.Point;
                }
            }
            catch (Exception ex)
            {

                tsslStatus.Text = ex.Message;
            }
        }
        private void sToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// For each sensor ID listed in the data grid, computes the mean of every stream that holds
        /// samples.
        /// </summary>
        private void pointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                List<string> list = this.GetDataGridSensorID_new();
                for (int i = 0; i < list.Count; i++)
                {
                    // Sensors are skipped when no quantity is selected in the quantity grid.
                    if (this.GetDataGridQuantity().Length > 0)
                    {
                        int sensorIndxFromHexID = AllClasses.DemoSensorList.GetSensorIndxFromHexID(list[i]);
                        // Only indices below the sensor count are read; larger values are skipped.
                        if (sensorIndxFromHexID < AllClasses.DemoSensorList.Sensor.Count)
                        {
                            AllClasses.DeviceClass deviceClass = AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID];
                            for (int j = 0; j < deviceClass.Data.Stream.Count; j++)
                            {
                                if (deviceClass.Data.Stream[j].Value.Count > 0)
                                {
                                    double mean = deviceClass.Data.Stream[j].Statistics.mean();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void MyTabControl1_SelectedIndexChanged_old(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// A left click on a quantity row builds the unit selection list for the quantity named in
        /// that row's first cell.
        /// </summary>
        private void dgQuantity_MouseDown(object sender, MouseEventArgs e)
        {
            string quantityName = "";
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    DataGridView.HitTestInfo hitTestInfo = this.dgQuantity.HitTest(e.X, e.Y);
                    // HitTest gives a row index of -1 for the header or the empty area below the
                    // rows, so those clicks do nothing.
                    if (hitTestInfo.RowIndex >= 0)
                    {
                        // A null first cell throws here and the message is shown in the status
                        // label.
                        quantityName = this.dgQuantity.Rows[hitTestInfo.RowIndex].Cells[0].Value.ToString();
                        this.generateUnitSelectionList(quantityName);
                    }
                }

                // The ready text goes into status_label_text, not straight into the tsslStatus
                // label.
                status_label_text = "Ready";
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }

        }

        /// <summary>
        /// Imports the selected quantity of each sensor listed in the grid. Each sensor gets a new
        /// analysis tab with a time-series chart, and the stream is added to All_Streams_to_process
        /// and dgImportedStreams.
        /// </summary>
        private void import_senspot_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // The statistics texts and the text box are cleared, but existing analysis tabs
                // stay, so new tabs are added after them.
                tabpage_info.Clear();
                this.richtxtStat.Text = "";

                List<string> list = this.GetDataGridSensorID_new();
                for (int i = 0; i < list.Count; i++)
                {
                    if (this.GetDataGridQuantity().Length > 0)
                    {
                        // The grid holds hexadecimal IDs, which are turned into an index into
                        // DemoSensorList.Sensor.
                        int sensorIndxFromHexID = AllClasses.DemoSensorList.GetSensorIndxFromHexID(list[i]);
                        if (sensorIndxFromHexID < AllClasses.DemoSensorList.Sensor.Count)
                        {
                            Chart chart1 = new Chart();
                            AllClasses.DeviceClass deviceClass = AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID];
                            // The quantity name is turned into its data format and back into a
                            // name for the tab title, so the title uses the quantity bank's
                            // spelling.
                            uint quantityDataFormatFromName = AllClasses.QuantityBank.GetQuantityDataFormatFromName(this.GetDataGridQuantity());
                            // The tab key is the current tab count, and its title is the hex
                            // device ID and the quantity name joined by three asterisks.
                            this.stcAnalysis.TabPages.Add(this.stcAnalysis.TabPages.Count.ToString(), deviceClass.Info.DID_Hex + "***" + AllClasses.QuantityBank.GetQuantityNameFromDataFormat(quantityDataFormatFromName));
                            this.stcAnalysis.TabPages[this.stcAnalysis.TabPages.Count - 1].Controls.Add(chart1);
                            // The tab and chart are added before this check, so a sensor without
                            // the quantity still gets a tab with an empty chart.
                            if (deviceClass.DoesThisQuantityExist(quantityDataFormatFromName))
                            {
                                // Data are loaded from the database for the picker range,
                                // converted to UTC; nothing is plotted or added to the grid when
                                // loading fails.
                                bool dataLoaded = this.LocalFillDataForOneDeviceFromDataBase(NSAllClasses.AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID].Info.DID, this.dateTimePickerFrom.Value.ToUniversalTime(), this.dateTimePickerTo.Value.ToUniversalTime(), quantityDataFormatFromName);
                                if (dataLoaded)
                                {
                                    AllClasses.QuantityDataStream stream = AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID].Data.GetStream(quantityDataFormatFromName);
                                    // One chart area and one line series are set up; the series is
                                    // named after the quantity, and the points below are added to
                                    // it by that name.
                                    this.graph_properties.chart_setup(chart1, "Time Series", new Size(this.stcAnalysis.Width - 15, this.stcAnalysis.Height - 30), new object[]
                                        {
                                            new BrimeDex.BrimeDexCharts.chart_area_params("Time Series", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, stream.TimeFormat, "0.000", "", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(stream.DataFormat) + " (" + AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1U, stream.DataFormat) + ")", -90, AxisEnabled.False, Color.Black),
                                            new BrimeDex.BrimeDexCharts.chart_serie_params("Time Series", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(stream.DataFormat), SeriesChartType.Line, Color.OrangeRed, 1, Color.OrangeRed, GradientStyle.None, 2, MarkerStyle.Circle, Color.Black, Color.Black, 1, ChartValueType.DateTime, ChartValueType.Double, AxisType.Primary, AxisType.Primary)
                                        });
                                    if (stream.Value.Count > 0)
                                    {
                                        // Both sample indices are looked up with the local picker
                                        // values.
                                        int sampleIndexFromTime1 = AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID].Data.GetSampleIndexFromTime(dateTimePickerFrom.Value, quantityDataFormatFromName);
                                        int sampleIndexFromTime2 = AllClasses.DemoSensorList.Sensor[sensorIndxFromHexID].Data.GetSampleIndexFromTime(dateTimePickerTo.Value, quantityDataFormatFromName);
                                        // The two indices only decide whether anything is plotted;
                                        // when they are in order, every sample of the stream is
                                        // added.
                                        if (sampleIndexFromTime1 <= sampleIndexFromTime2)
                                        {
                                            // Times come from stream.Time and values from
                                            // Statistics.dataArray, both at index k, so both must
                                            // hold at least Value.Count entries.
                                            for (int k = 0; k < stream.Value.Count; k++)
                                            {
                                                DateTime dt = stream.Time[k];
                                                double value = (double)stream.Statistics.dataArray[k];
                                                chart1.Series[AllClasses.QuantityBank.GetQuantityNameFromDataFormat(stream.DataFormat)].Points.AddXY(dt, value);
                                            }
                                        }
                                        // Searches dgImportedStreams for a row with the same hex
                                        // ID in column 1 and the same quantity name in column 4.
                                        bool found = false;
                                        int iStr;
                                        for (iStr = 0; iStr < this.dgImportedStreams.Rows.Count; iStr++)
                                        {
                                            // The non-short-circuit & evaluates both comparisons;
                                            // a null cell value in either column throws.
                                            if (this.dgImportedStreams.Rows[iStr].Cells[1].Value.ToString().Equals(deviceClass.Info.DID_Hex) & this.dgImportedStreams.Rows[iStr].Cells[4].Value.ToString().Equals(AllClasses.QuantityBank.GetQuantityNameFromDataFormat(quantityDataFormatFromName)))
                                            {
                                                found = true;
                                                break;
                                            }
                                        }
                                        // The decimal device ID is stored on the stream, so
                                        // processing can find the device name later.
                                        stream.DeviceID = deviceClass.Info.DID;
                                        if (found)
                                        {
                                            // Grid rows and All_Streams_to_process entries share
                                            // indices, so a repeated import removes the old entry
                                            // from both lists and appends the new one to both,
                                            // keeping them aligned.
                                            All_Streams_to_process.RemoveAt(iStr);
                                            this.dgImportedStreams.Rows.RemoveAt(iStr);
                                            All_Streams_to_process.Add(stream);
                                            this.dgImportedStreams.Rows.Add(new object[]
                                            {
                                                false,
                                                deviceClass.Info.DID_Hex,
                                                deviceClass.Info.CustomizedDeviceName,
                                                deviceClass.Info.DeviceType,
                                                AllClasses.QuantityBank.GetQuantityNameFromDataFormat(quantityDataFormatFromName),
                                            });
                                        }
                                        else
                                        {
                                            // A new device and quantity pair is appended to both
                                            // lists at the same index, with its selection box
                                            // unchecked.
                                            All_Streams_to_process.Add(stream);

                                            this.dgImportedStreams.Rows.Add(new object[]
                                            {
                                                false,
                                                deviceClass.Info.DID_Hex,
                                                deviceClass.Info.CustomizedDeviceName,
                                                deviceClass.Info.DeviceType,
                                                AllClasses.QuantityBank.GetQuantityNameFromDataFormat(quantityDataFormatFromName)
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Selects the last tab, the one added last.
                this.stcAnalysis.SelectedIndex = this.stcAnalysis.TabCount - 1;

                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                // The cursor is reset here because the wait cursor is not cleared on the error
                // path otherwise.
                this.tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }

        }
        private void start_processing_Click_old(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs statistics on the checked rows of dgImportedStreams: one distribution tab and one
        /// statistics text per stream. The first pair of non-empty streams is then handed to a
        /// background worker, either to synchronise them or to draw a scatter plot of streams
        /// already synchronised.
        /// </summary>
        private void start_processing_Click(object sender, EventArgs e)
        {
            try
            {
                this.CursorStatusUpdate();
                tabpage_info.Clear();
                // All analysis tabs are removed, so tab indices match tabpage_info entries from
                // index 0 on.
                this.stcAnalysis.TabPages.Clear();

                // Synchronised streams from an earlier run are kept only when the analysis
                // settings ask to reuse them.
                if (!BrimeDex.Analysis.use_existing_synchronized_streams_for_analysys)
                {
                    SynchronizedStreams.Clear();
                }

                List<int> checkedStreams = new List<int>();
                for (int row = 0; row < this.dgImportedStreams.RowCount; row++)
                {
                    object selection = this.dgImportedStreams.Rows[row].Cells[0].Value;
                    if (selection != null && selection.Equals(true))
                    {
                        checkedStreams.Add(row);
                    }
                }

                int tabCounter = 0;
                // With no current row in the sensor grid, the method returns after tabs and texts
                // have been cleared, without running any analysis.
                if (this.dgSensorList.CurrentRow == null)
                {
                    return;
                }

                for (int n = 0; n < checkedStreams.Count; n++)
                {
                    int streamIndex = checkedStreams[n];
                    // Outliers are removed from the stored stream itself, so the change carries
                    // over to later runs.
                    if (BrimeDex.Analysis.remove_outliers_before_analysys)
                    {
                        BrimeDex.Analysis.removeOutliers(All_Streams_to_process[streamIndex]);
                    }

                    // A device ID not found in the sensor list gives an empty device name in the
                    // tab title.
                    int sensorIndex = AllClasses.DemoSensorList.GetSensorIndxFromDecID(All_Streams_to_process[streamIndex].DeviceID);
                    // The range check accepts only indices from 0 up to the sensor count minus
                    // one.
                    string deviceName = (sensorIndex > -1 && sensorIndex < AllClasses.DemoSensorList.Sensor.Count) ? AllClasses.DemoSensorList.Sensor[sensorIndex].Info.CustomizedDeviceName : "";
                    string quantityName = AllClasses.QuantityBank.GetQuantityNameFromDataFormat(All_Streams_to_process[streamIndex].DataFormat);
                    this.stcAnalysis.TabPages.Add(tabCounter.ToString(), deviceName + "-" + quantityName);

                    Chart distributionChart = new Chart();
                    this.graph_properties.chart_setup(distributionChart, "distribution_chart" + tabCounter.ToString(), new Size(this.stcAnalysis.Width - 15, this.stcAnalysis.Height - 30), new object[]
                        {
                            new BrimeDex.BrimeDexCharts.chart_area_params("distribution", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, this.graph_properties.GetAxisFormatFromDecimalPointNum(All_Streams_to_process[streamIndex].DecimalPointNum), "0.0", quantityName + " (" + AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1U, All_Streams_to_process[streamIndex].DataFormat) + ")", "Distribution", 0, AxisEnabled.False, Color.Gray),
                            new BrimeDex.BrimeDexCharts.chart_serie_params("distribution", quantityName, SeriesChartType.Area, Color.Gray, 1, Color.Black, GradientStyle.None, 2, MarkerStyle.None, Color.Black, Color.Black, 1, ChartValueType.Double, ChartValueType.Double, AxisType.Primary, AxisType.Primary)
                        });

                    // The RemoveOffset cell is treated as checked only when it holds the boxed
                    // value true; a null cell means unchecked.
                    object removeOffset = this.dgImportedStreams.Rows[streamIndex].Cells["RemoveOffset"].Value;
                    if (removeOffset != null && removeOffset.Equals(true))
                    {
                        double meanValue = All_Streams_to_process[streamIndex].Statistics.mean();
                        // Subtracts the mean from every value of the stored array; for example 2,
                        // 4 and 6 with mean 4 become -2, 0 and 2, and a second run changes nothing
                        // because the new mean is 0.
                        All_Streams_to_process[streamIndex].Statistics.dataArray = Array.ConvertAll<double, double>(All_Streams_to_process[streamIndex].Statistics.dataArray, x => x - meanValue);
                    }

                    // The distribution is written into the points of the series named after the
                    // quantity, which chart_setup created just above.
                    BrimeDex.Analysis.statistical_analysis_single_stream(All_Streams_to_process[streamIndex], 10, distributionChart.Series[quantityName].Points);
                    this.stcAnalysis.TabPages[this.stcAnalysis.TabPages.Count - 1].Controls.Add(distributionChart);
                    // One statistics text is added per tab, in tab order, so the selection handler
                    // can find a tab's text by its index.
                    tabpage_info.Add(BrimeDex.Analysis.CreateSingleStatisticsRichText(All_Streams_to_process[streamIndex]));
                    tabCounter++;
                }

                // Pairs are tried in checked order; the first pair where both streams have time
                // samples is the only one sent to a worker.
                if (checkedStreams.Count > 1)
                {
                    for (int first = 0; first < checkedStreams.Count - 1; first++)
                    {
                        int firstIndex = checkedStreams[first];
                        if (All_Streams_to_process[firstIndex].Time.Count > 0)
                        {
                            for (int second = first + 1; second < checkedStreams.Count; second++)
                            {
                                int secondIndex = checkedStreams[second];
                                if (All_Streams_to_process[secondIndex].Time.Count > 0)
                                {
                                    // A fresh synchronisation runs unless reuse is on and
                                    // synchronised streams already exist; otherwise the existing
                                    // ones go straight to the scatter plot.
                                    if (!BrimeDex.Analysis.use_existing_synchronized_streams_for_analysys || SynchronizedStreams.Count == 0)
                                    {
                                        this.tsslStatus.Text = "Busy Processing Streams ...";
                                        this.tspbProgressBar.Visible = true;
                                        // The second checked stream is passed first and the first
                                        // checked stream second.
                                        this.init_progress_bar_analysis(All_Streams_to_process[secondIndex], All_Streams_to_process[firstIndex], SynchronizedStreams);
                                        StatisticsProcessStreams_worker.RunWorkerAsync();
                                    }
                                    else
                                    {
                                        // Reusing the synchronised streams skips straight to the
                                        // scatter-plot worker.
                                        this.init_progress_bar_scatter_plot(SynchronizedStreams);
                                        this.tspbProgressBar.Visible = true;
                                        StatisticsScatterPlot_worker.RunWorkerAsync();
                                    }
                                    first = checkedStreams.Count; // one pair is analysed, so the outer loop ends too
                                    break;
                                }
                            }
                        }
                    }
                }

                // The first tab's statistics are shown at once, because adding tabs does not fill
                // the text box.
                this.stcAnalysis.Visible = true;
                if (this.stcAnalysis.TabCount > 0)
                {
                    // tabpage_info[0] exists whenever a tab was added above, since each tab adds
                    // one entry.
                    this.richtxtStat.Text = tabpage_info[0];
                }
                this.CursorStatusUpdate();
                this.tsslStatus.Text = "Processing ... ";
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Shows the statistics text for the selected analysis tab, found in tabpage_info by the
        /// tab's index.
        /// </summary>
        private void superTabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An import leaves tabpage_info empty, so after one no text is shown until
                // processing runs again; the tab titled Export has no text entry.
                if (tabpage_info.Count > 0 & this.stcAnalysis.SelectedIndex > -1 & this.stcAnalysis.SelectedTab.Text != "Export")
                {
                    this.richtxtStat.Text = tabpage_info[this.stcAnalysis.SelectedIndex];
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }
    }
}
