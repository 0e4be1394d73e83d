/*
 * Drives time navigation, Y-axis range controls and site selection for the display form. The
 * navigation handlers move the shared DemoSeriesList window (BeginTime, EndTime and
 * WindowLenInSec, kept in UTC) forward or back, or to the first or last sample. In server or local
 * mode they also refill each active slot from its source, and then they redraw the newest chart in
 * main_charts through PlotIfActive. Constants.DoNotRunDateTimeEventHandler is raised while code
 * sets the date pickers and lowered when the work is done. Picking a site clears every curve and
 * the sensor lists, loads that site's sensor info, and rebuilds the filter combo box and the
 * filtered sensor grid.
 */
using AForge.Math;
using DocumentFormat.OpenXml.Spreadsheet;
using Ionic.Zip;
using MySql.Data.MySqlClient;
using NSAllClasses;
using NSMyFileOperation;
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using CheckBox = System.Windows.Forms.CheckBox;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
using DateTimePicker = System.Windows.Forms.DateTimePicker;
using Form = System.Windows.Forms.Form;
using NumericUpDown = System.Windows.Forms.NumericUpDown;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Windows.Forms.Timer;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        #region "========== Subs/Functions of Event Handlers =========="

        #region NAVIGATION
        /// <summary>
        /// Clears one axis of the newest chart. It resets that axis's quantity info, hides the
        /// axis, removes the matching slots out of the MaxSeriesNum slots and then clears the axis
        /// data type. Only "Left" or "Right" in any letter case does anything; any other string
        /// leaves everything as it is. A slot is removed if it is on the chosen axis or is not on
        /// the other axis. So a slot with neither flag set goes with either call, and a slot
        /// flagged for both axes also goes with either call.
        /// </summary>
        public void RemoveAllCurves(string LeftOrRight)
        {
            if (LeftOrRight.Equals("Right", StringComparison.OrdinalIgnoreCase))
            {
                DemoSeriesList.RightAxisQuantityInfo = new AllClasses.QuantityInfo();
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY2.Enabled = AxisEnabled.False;
                for (int i = 0; i < Constants.MaxSeriesNum; i++)
                {
                    if (DemoSeriesList.Series[i].RightAxis || !DemoSeriesList.Series[i].LeftAxis)
                    {
                        // RemoveEntry takes the slot number as uint. The loop index starts at zero
                        // and only grows, so the cast keeps its value.
                        DemoSeriesList.RemoveEntry((uint)i);
                        remove_series_from_chart(main_charts[main_charts.Count - 1], i);
                        // The chart's Series collection is indexed by the same slot number as
                        // DemoSeriesList.Series. The loop therefore relies on the chart holding at
                        // least MaxSeriesNum series in slot order.
                        main_charts[main_charts.Count - 1].Series[i].IsVisibleInLegend = false;
                    }
                }
                DemoSeriesList.RightAxisDataType = null;
            }
            if (LeftOrRight.Equals("Left", StringComparison.OrdinalIgnoreCase))
            {
                DemoSeriesList.LeftAxisQuantityInfo = new AllClasses.QuantityInfo();
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.Enabled = AxisEnabled.False;
                for (int i = 0; i < Constants.MaxSeriesNum; i++)
                {
                    if (DemoSeriesList.Series[i].LeftAxis || !DemoSeriesList.Series[i].RightAxis)
                    {
                        DemoSeriesList.RemoveEntry((uint)i);
                        remove_series_from_chart(main_charts[main_charts.Count - 1], i);
                        main_charts[main_charts.Count - 1].Series[i].IsVisibleInLegend = false;
                    }
                }
                DemoSeriesList.LeftAxisDataType = null;
            }
        }

        /// <summary>
        /// Each checked axis radio button clears its own side. Any exception, for example from an
        /// empty main_charts list, is shown in the status strip instead of leaving the handler.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbLeftAxis.Checked) { RemoveAllCurves("Left"); }
                if (rbRightAxis.Checked) { RemoveAllCurves("Right"); }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Moves the window later by XAXIS_RANGE_STEP_FRACTION of its length and keeps the length
        /// the same. For example, with a step fraction of 0.5 and a 600 s window, BeginTime and
        /// EndTime each move 300 s forward. In server mode the active slots are then reloaded for
        /// the new range before the chart is redrawn.
        /// </summary>
        private void btnNaviForward_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();

                // The flag is lowered again only at the end of the try block. If a step before
                // that throws, the catch leaves the flag raised.
                Constants.DoNotRunDateTimeEventHandler = true; //So that setting windows size does not advance the graph.

                PauseButtonCtrl();

                // The window length normally comes from the spin box. In server mode it is
                // replaced by the span between the pickers and written back, so the spin box and
                // the pickers agree. The cast to uint drops any fraction, so a From-To span of
                // 3600.7 s gives 3600.
                DemoSeriesList.WindowLenInSec = (uint)this.udWindowSize.Value;
                if (rbServer.Checked)
                {
                    DemoSeriesList.WindowLenInSec = (uint)(dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                    // Setting Value outside the spin box's Minimum to Maximum range throws, and
                    // the catch below turns that into a status message.
                    this.udWindowSize.Value = DemoSeriesList.WindowLenInSec;
                }
                DemoSeriesList.EndTime = DemoSeriesList.EndTime.AddSeconds(Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);
                DemoSeriesList.BeginTime = DemoSeriesList.BeginTime.AddSeconds(Constants.XAXIS_RANGE_STEP_FRACTION * DemoSeriesList.WindowLenInSec);
                // DemoSeriesList keeps its times in UTC and the pickers show local time, so the
                // new BeginTime is converted before it is shown. Only the From picker is set here.
                dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                UpdateGraphWindowSize();
                if (rbServer.Checked)
                {
                    // In server mode, each active slot's data for the new picker range is loaded
                    // from the database before plotting. The returned bool is not checked, so the
                    // plot runs whether or not the load succeeded.
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if (DemoSeriesList.Series[i].Active)
                        {
                            var DID = DemoSeriesList.Series[i].SensorDID;
                            int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                            var DataFormat = DemoSeriesList.Series[i].DataFormat;
                            LocalFillDataForOneDeviceFromDataBase(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat);
                        }
                    }
                }
                // Redraws the newest chart from DemoSeriesList using the moved window.
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                Constants.DoNotRunDateTimeEventHandler = false; //So that setting windows size does not advance the graph.
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Passes the UTC range and the slot's data format to the shared database loader, with a
        /// trailing 0u argument, and returns the loader's success flag unchanged.
        /// </summary>
        bool LocalFillDataForOneDeviceFromDataBase(uint DID, DateTime StartDateTime, DateTime EndDateTime, uint DataFormat)
        {
            return NSDataBaseAccess.MyDataBaseAccess.FillDataForOneDeviceFromDataBase(DID, StartDateTime, EndDateTime, DataFormat, 0u);
        }
        /// <summary>
        /// Runs the same steps as the forward handler, but both ends of the window move earlier.
        /// For example, a step fraction of 0.5 on a 600 s window moves BeginTime and EndTime 300 s
        /// back.
        /// </summary>
        private void btnNaviBackward_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                Constants.DoNotRunDateTimeEventHandler = true; //So that setting windows size does not advance the graph.
                PauseButtonCtrl();
                DemoSeriesList.WindowLenInSec = (uint)this.udWindowSize.Value;
                if (rbServer.Checked)
                {
                    DemoSeriesList.WindowLenInSec = (uint)(dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                    this.udWindowSize.Value = DemoSeriesList.WindowLenInSec;
                }
                // Negating the fraction gives a negative number of seconds, so AddSeconds moves
                // both times earlier by the same amount.
                DemoSeriesList.EndTime = DemoSeriesList.EndTime.AddSeconds((-Constants.XAXIS_RANGE_STEP_FRACTION) * DemoSeriesList.WindowLenInSec);
                DemoSeriesList.BeginTime = DemoSeriesList.BeginTime.AddSeconds((-Constants.XAXIS_RANGE_STEP_FRACTION) * DemoSeriesList.WindowLenInSec);
                dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                UpdateGraphWindowSize();
                if (rbServer.Checked)
                {
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if (DemoSeriesList.Series[i].Active)
                        {
                            var DID = DemoSeriesList.Series[i].SensorDID;
                            int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                            var DataFormat = DemoSeriesList.Series[i].DataFormat;
                            LocalFillDataForOneDeviceFromDataBase(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat);
                        }
                    }
                }
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                Constants.DoNotRunDateTimeEventHandler = false; //So that setting windows size does not advance the graph.
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// This sub `WILL` disable the event handler
        /// </summary>
        public void FA_NaviGoToFirstLocalOrServer()
        {
            // Finds the earliest valid sample time among the active slots. In server mode it asks
            // the server database, and in any other mode the local one. It then points the pickers
            // at a window that starts at that time, reloads every active slot for that window and
            // plots.
            Constants.DoNotRunDateTimeEventHandler = true;
            DateTime Time_Earliest;
            DateTime Time_One;
            bool DataShowedSuccessfully;
            bool atleastOne;
            Time_Earliest = DateTime.Now.ToUniversalTime();
            // The search starts 1000 years after the current UTC time, so any real sample time
            // found replaces it.
            Time_Earliest = Time_Earliest.ToUniversalTime().AddYears(1000);
            Time_One = Time_Earliest;
            // DataShowedSuccessfully stays true until a valid earlier time is found, and only then
            // becomes false. A false value is what lets the method go on to move the window.
            DataShowedSuccessfully = true;
            atleastOne = false;
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                if (DemoSeriesList.Series[i].Active)
                {
                    atleastOne = true;
                    var DID = DemoSeriesList.Series[i].SensorDID;
                    int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                    var DataFormat = DemoSeriesList.Series[i].DataFormat;
                    NSAllClasses.AllClasses.ValidatedDateTime Time_Validated = new AllClasses.ValidatedDateTime(); ;
                    if (rbServer.Checked)
                    {
                        Time_Validated = NSDataBaseAccess.MyDataBaseAccess.FindTheDateTimeOfEarliestSampleFromDataBase_in_UTC(AllClasses.DemoSensorList.Sensor[Indx]);
                    }
                    else
                    {
                        Time_Validated = NSDataBaseAccess.MyDataBaseAccess.FindTheDateTimeOfEarliestSampleFromLocalDB_in_UTC(AllClasses.DemoSensorList.Sensor[Indx]);
                    }
                    // Invalid results are skipped, so a sensor with no samples has no effect on
                    // the earliest time.
                    if (Time_Validated.Valid)
                    {
                        Time_One = Time_Validated.value;
                        if (Time_One < Time_Earliest)
                        {
                            Time_Earliest = Time_One;
                            DataShowedSuccessfully = false;
                        }
                    }
                }
            }
            // If no active slot gave a valid time, the window and plot stay as they were, and the
            // flag is lowered before returning.
            if (DataShowedSuccessfully == true)
            {
                if ((MessageBoxWrapper.IsNotOpen && atleastOne))
                {
                    ;
                }
                Constants.DoNotRunDateTimeEventHandler = false;
                return;
            }
            // The found time is in UTC and the pickers hold local time. To is set to From plus the
            // current window length, so an earliest sample at 08:00 local with a 3600 s window
            // gives From 08:00 and To 09:00.
            dateTimePickerFrom.Value = Time_Earliest.ToLocalTime();
            dateTimePickerTo.Value = dateTimePickerFrom.Value.AddSeconds(DemoSeriesList.WindowLenInSec);
            UpdateGraphWindowSize();
            // For each active slot, server mode loads from the database and local mode loads
            // through the file loader. The window fields are rewritten from the pickers on every
            // pass.
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                if (DemoSeriesList.Series[i].Active)
                {
                    uint DID = DemoSeriesList.Series[i].SensorDID;
                    int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                    uint DataFormat = DemoSeriesList.Series[i].DataFormat;
                    if (rbServer.Checked)
                    { LocalFillDataForOneDeviceFromDataBase(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat); }
                    ;
                    if (rblocal.Checked)
                    { MyFileOperation.FillDataForOneDeviceFromExcelFile(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat); }
                    ;
                    DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
                    DemoSeriesList.WindowLenInSec = (uint)(dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                    DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
                }
            }
            // Both ends are set once more after the loop, so the window matches the pickers even
            // when no slot is active.
            DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
            DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            Constants.DoNotRunDateTimeEventHandler = false;
        }
        /// <summary>
        /// This sub `WILL` disable the event handler
        /// No file operations
        /// </summary>
        public void FA_NaviGoToFirstLiveData()
        {
            // In live mode, takes the earliest first sample time across the in-memory streams of
            // the slots and opens a window of WindowLenInSec seconds from there. Nothing is loaded
            // from a database or file. The search starts at the current UTC time, so only samples
            // older than now can move the start.
            Constants.DoNotRunDateTimeEventHandler = true;
            PauseButtonCtrl();
            DemoSeriesList.WindowLenInSec = (uint)this.udWindowSize.Value;
            DateTime First_Time = DateTime.Now.ToUniversalTime();
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                // Only slots with a nonzero SensorDID are considered. The Active flag is not
                // checked here, so a slot with a sensor that is not active still counts.
                if (DemoSeriesList.Series[i].SensorDID > 0)
                {
                    int SelectedSensorIndex = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[i].SensorDID);
                    // Only an index below the list's count is a found sensor.
                    if (SelectedSensorIndex < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        // Value.Count is checked before Time[0] is read, so a stream with no
                        // values is skipped. The same stream is fetched up to three times for the
                        // one slot.
                        if (AllClasses.DemoSensorList.Sensor[SelectedSensorIndex].Data.GetStream(DemoSeriesList.Series[i].DataFormat).Value.Count > 0 && AllClasses.DemoSensorList.Sensor[SelectedSensorIndex].Data.GetStream(DemoSeriesList.Series[i].DataFormat).Time[0] < First_Time)
                        {
                            First_Time = AllClasses.DemoSensorList.Sensor[SelectedSensorIndex].Data.GetStream(DemoSeriesList.Series[i].DataFormat).Time[0];
                        }
                    }
                }
            }

            // If no stream had an earlier sample, BeginTime is now and EndTime falls
            // WindowLenInSec seconds in the future. For example, a 600 s window then ends ten
            // minutes ahead.
            DemoSeriesList.BeginTime = First_Time;
            DemoSeriesList.EndTime = DemoSeriesList.BeginTime.AddSeconds(DemoSeriesList.WindowLenInSec);
            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            Constants.DoNotRunDateTimeEventHandler = false;
        }

        /// <summary>
        /// Server and local modes search the stored data sources. Any other mode works only on the
        /// streams already in memory.
        /// </summary>
        private void btnNaviGoToFirst_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if (rbServer.Checked | rblocal.Checked)
                {
                    FA_NaviGoToFirstLocalOrServer();
                }
                else
                {
                    FA_NaviGoToFirstLiveData();
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// This sub `WILL NOT` disable the event handler
        /// No file operations
        /// </summary>
        public void FA_NaviGoToLastLiveData()
        {
            // Follows the same steps as the first-sample live search, but for the newest sample.
            // It starts at the current UTC time minus 100 years and keeps the latest last sample
            // time of each slot with a nonzero DID. EndTime is set to that time and BeginTime to
            // one window earlier. The date-time handler flag is not touched here.
            PauseButtonCtrl();
            DemoSeriesList.WindowLenInSec = (uint)this.udWindowSize.Value;
            DateTime Last_Time;
            Last_Time = DateTime.Now.ToUniversalTime();
            Last_Time = Last_Time.ToUniversalTime().AddYears(-100);
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                if (DemoSeriesList.Series[i].SensorDID > 0)
                {
                    int SelectedSensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[i].SensorDID);
                    // An index equal to the list count means the DID was not found. The method
                    // then returns at once, so the window and plot stay unchanged even if other
                    // slots have data.
                    if (SelectedSensorIndx == AllClasses.DemoSensorList.Sensor.Count) return;
                    AllClasses.QuantityDataStream Stream = AllClasses.DemoSensorList.Sensor[SelectedSensorIndx].Data.GetStream(DemoSeriesList.Series[i].DataFormat);
                    // A stream counts only if the index is below MaxSensorNum and the stream holds
                    // values. Its newest time is the last item of Time.
                    if (SelectedSensorIndx < Constants.MaxSensorNum && Stream.Value.Count > 0 && Stream.Time[Stream.Time.Count - 1] > Last_Time) Last_Time = Stream.Time[Stream.Time.Count - 1];
                }
            }
            // If no stream qualified, EndTime stays 100 years before now and the plot shows that
            // empty span.
            DemoSeriesList.EndTime = Last_Time;
            DemoSeriesList.BeginTime = DemoSeriesList.EndTime.AddSeconds(-1 * DemoSeriesList.WindowLenInSec);
            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
        }
        /// <summary>
        /// This sub `WILL` disable the event handler
        /// </summary>
        public void FA_NaviGoToLastLocalOrServer()
        {
            // Mirrors the first-sample search for stored data, but keeps the latest valid sample
            // time. The search starts at the local clock minus 1000 years, so any valid sample
            // found is later. In server mode it asks the server database, and in any other mode
            // the local one.
            Constants.DoNotRunDateTimeEventHandler = true;
            DateTime Time_Latest;
            DateTime Time_One;
            bool DataShowedSuccessfully;
            bool atleastOne;
            Time_Latest = DateTime.Now.AddYears(-1000);
            Time_One = Time_Latest;
            DataShowedSuccessfully = true;
            atleastOne = false;
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                if (DemoSeriesList.Series[i].Active)
                {
                    atleastOne = true;
                    var DID = DemoSeriesList.Series[i].SensorDID;
                    int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                    var DataFormat = DemoSeriesList.Series[i].DataFormat;
                    NSAllClasses.AllClasses.ValidatedDateTime Time_Validated = new AllClasses.ValidatedDateTime();
                    if (rbServer.Checked)
                    {
                        Time_Validated = NSDataBaseAccess.MyDataBaseAccess.FindTheDateTimeOfLatestSampleFromDataBase_in_UTC(AllClasses.DemoSensorList.Sensor[Indx]);
                    }
                    else
                    {
                        Time_Validated = NSDataBaseAccess.MyDataBaseAccess.FindTheDateTimeOfLatestSampleFromLocalDB_in_UTC(AllClasses.DemoSensorList.Sensor[Indx]);
                    }
                    if (Time_Validated.Valid)
                    {
                        Time_One = Time_Validated.value;
                        if (Time_One > Time_Latest)
                        {
                            Time_Latest = Time_One;
                            DataShowedSuccessfully = false;
                        }
                    }
                }
            }
            // If no active slot gave a valid time, nothing moves, and the flag is lowered before
            // returning.
            if (DataShowedSuccessfully == true)
            {
                if ((MessageBoxWrapper.IsNotOpen && atleastOne))
                {
                    ;
                }
                Constants.DoNotRunDateTimeEventHandler = false;
                return;
            }
            // The latest time ends the window and From lies WindowLenInSec seconds before it. For
            // example, a latest sample at 17:00 local with an 1800 s window gives From 16:30 and
            // To 17:00.
            dateTimePickerFrom.Value = Time_Latest.AddSeconds(-1 * (DemoSeriesList.WindowLenInSec)).ToLocalTime();
            dateTimePickerTo.Value = Time_Latest.ToLocalTime();
            UpdateGraphWindowSize();
            for (int i = 0; i < Constants.MaxSeriesNum; i++)
            {
                if (DemoSeriesList.Series[i].Active)
                {
                    uint DID = DemoSeriesList.Series[i].SensorDID;
                    int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
                    uint DataFormat = DemoSeriesList.Series[i].DataFormat;
                    if (rbServer.Checked)
                    { LocalFillDataForOneDeviceFromDataBase(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat); }
                    ;
                    if (rblocal.Checked)
                    { MyFileOperation.FillDataForOneDeviceFromExcelFile(DID, dateTimePickerFrom.Value.ToUniversalTime(), dateTimePickerTo.Value.ToUniversalTime(), DataFormat); }
                    ;
                    DemoSeriesList.EndTime = dateTimePickerTo.Value;
                    DemoSeriesList.WindowLenInSec = (uint)(dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                    DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
                }
            }
            // After the loop, both ends are set from the pickers in UTC. This replaces the values
            // written on each pass, including the EndTime taken from the local picker value.
            DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
            DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            Constants.DoNotRunDateTimeEventHandler = false;
        }

        /// <summary>
        /// Server and local modes search the stored data. Any other mode takes the newest sample
        /// from memory and leaves the date-time flag as it is.
        /// </summary>
        private void btnNaviGoToLast_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if (rbServer.Checked | rblocal.Checked)
                {
                    FA_NaviGoToLastLocalOrServer();
                }
                else
                {
                    FA_NaviGoToLastLiveData();
                }
                CursorStatusUpdate();

            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        #endregion

        #region Axis Range Control
        /// <summary>
        /// Choosing manual ranging only swaps which toolbar button is enabled. The AxisAutoRanging
        /// flag itself is flipped in the auto handler below.
        /// </summary>
        private void rbAxisRangingManual_CheckedChanged(object sender, EventArgs e)
        {
            this.tsbAutoAxisRange.Enabled = true;
            this.tsbManualAxisRange.Enabled = false;
        }

        /// <summary>
        /// The spin box step is the current span plus one, times YAXIS_RANGE_STEP_FRACTION, rounded
        /// up to the next hundredth. For example, min 0, max 99 and a fraction of 0.1 give (99 + 1
        /// − 0) × 0.1 = 10 per click, and a product of 2.341 becomes 2.35. The step is worked out
        /// from the stored range before the new value is saved.
        /// </summary>
        private void udLeftAxisMax_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                double Increment = Math.Ceiling((DemoSeriesList.LeftAxisMax + 1 - DemoSeriesList.LeftAxisMin) * Constants.YAXIS_RANGE_STEP_FRACTION * 100) / 100;
                // Adding one keeps the step above zero when min equals max. A negative result,
                // which happens when max is more than one below min, makes the Increment setter
                // throw, and the catch reports it.
                udLeftAxisMax.Increment = (decimal)Increment;
                DemoSeriesList.LeftAxisMax = (double)this.udLeftAxisMax.Value;

                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Uses the same step rule as the left maximum, applied to the right axis range, before the
        /// new right maximum is stored and the chart is redrawn.
        /// </summary>
        private void udRightAxisMax_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                double Increment = Math.Ceiling((DemoSeriesList.RightAxisMax + 1 - DemoSeriesList.RightAxisMin) * Constants.YAXIS_RANGE_STEP_FRACTION * 100) / 100;
                udRightAxisMax.Increment = (decimal)Increment;
                DemoSeriesList.RightAxisMax = (double)this.udRightAxisMax.Value;
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// The step is worked out from the left range as it stands before this change, then the new
        /// minimum is stored and the chart redrawn.
        /// </summary>
        private void udLeftAxisMin_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                double Increment = Math.Ceiling((DemoSeriesList.LeftAxisMax + 1 - DemoSeriesList.LeftAxisMin) * Constants.YAXIS_RANGE_STEP_FRACTION * 100) / 100;
                udLeftAxisMin.Increment = (decimal)Increment;
                DemoSeriesList.LeftAxisMin = (double)this.udLeftAxisMin.Value;
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Uses the same step rule for the right axis minimum. The range used is the one held
        /// before the new value is stored.
        /// </summary>
        private void udRightAxisMin_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                double Increment = Math.Ceiling((DemoSeriesList.RightAxisMax + 1 - DemoSeriesList.RightAxisMin) * Constants.YAXIS_RANGE_STEP_FRACTION * 100) / 100;
                udRightAxisMin.Increment = (decimal)Increment;
                DemoSeriesList.RightAxisMin = (double)this.udRightAxisMin.Value;
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// AxisAutoRanging is flipped rather than set from the button's Checked state.
        /// CheckedChanged fires both when the button becomes checked and when it becomes unchecked,
        /// and the flag flips each time. When auto ranging is on, all six spin boxes are hidden.
        /// When it is off, each axis that has series gets its boxes filled from the current range
        /// and shown.
        /// </summary>
        private void rbAxisRangingAuto_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.tsbAutoAxisRange.Enabled = false;
                this.tsbManualAxisRange.Enabled = true;
                DemoSeriesList.AxisAutoRanging = !DemoSeriesList.AxisAutoRanging;
                if (DemoSeriesList.AxisAutoRanging)
                {
                    udLeftAxisMax.Visible = false;
                    udLeftAxisMin.Visible = false;
                    udLeftAxisTick.Visible = false;
                    udRightAxisMax.Visible = false;
                    udRightAxisMin.Visible = false;
                    udRightAxisTick.Visible = false;
                }
                else
                {
                    if (DemoSeriesList.CheckIfAnyLeftAxisExists())
                    {
                        // When a new value differs from the old one, setting it raises the
                        // ValueChanged handlers above, which store it back into DemoSeriesList and
                        // redraw. A value outside the box's limits throws.
                        udLeftAxisMax.Value = (decimal)DemoSeriesList.GetLeftAxisMax();
                        udLeftAxisMin.Value = (decimal)DemoSeriesList.GetLeftAxisMin();
                        udLeftAxisTick.Value = (decimal)DemoSeriesList.GetLeftAxisTick();
                        udLeftAxisMax.Visible = true;
                        udLeftAxisMin.Visible = true;
                        udLeftAxisTick.Visible = true;
                    }
                    if (DemoSeriesList.CheckIfAnyRightAxisExists())
                    {
                        udRightAxisMax.Value = (decimal)DemoSeriesList.GetRightAxisMax();
                        udRightAxisMin.Value = (decimal)DemoSeriesList.GetRightAxisMin();
                        udRightAxisTick.Value = (decimal)DemoSeriesList.GetRightAxisTick();
                        udRightAxisMax.Visible = true;
                        udRightAxisMin.Visible = true;
                        udRightAxisTick.Visible = true;
                    }
                }
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
        #endregion

        #region SITE SELECTION/SUMMARY/UPDATE
        /// <summary>
        /// Empties the sensor grid's bound table if there is one, clears the rows of both grids,
        /// removes the curves on both axes and empties the lists of sensors and quantities to show.
        /// </summary>
        private void ClearAllVisualItemForRefresh()
        {
            // The cast gives null when the grid has no DataSource. A DataSource of any other type
            // throws InvalidCastException.
            DataTable QuantityTable = (DataTable)dgSensorList.DataSource;
            if (QuantityTable != null) QuantityTable.Clear();
            dgSensorList.Rows.Clear();
            dgQuantity.Rows.Clear();
            RemoveAllCurves("Left");
            RemoveAllCurves("Right");
            SensorListToBeShown.Clear();
            QuantityListToBeShown.Clear();
        }

        /// <summary>
        /// Picking a site name sets the ID box to the same index and resets the pickers to the last
        /// 24 hours of local time. It then clears everything shown and starts with an empty
        /// DemoSensorList. In server mode it stops with a message if the user may not view that
        /// site. Otherwise it loads the site's sensors, rebuilds the filter list, fills the sensor
        /// grid and updates the two device counts.
        /// </summary>
        private void cmbxSiteName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lDoingcmbxSiteID) // This check allows the program to skip the 2nd event fire due to the code setting the combo box.
                {
                    return;
                }
                // lDoingcmbxSiteName stays raised while this handler sets the ID box. It is
                // lowered on each normal path out but not in the catch.
                lDoingcmbxSiteName = true;
                int Index = cmbxSiteName.SelectedIndex;
                // An index of -1, meaning nothing is selected, and any index past the ID list are
                // ignored.
                if (Index < SiteIDListToBeShown.Count & Index > (-1))
                {
                    cmbxSiteID.Text = SiteIDListToBeShown[Index];
                    cmbxSiteName.Text = SiteNameListToBeShown[Index];
                    dateTimePickerFrom.Value = DateTime.Now.AddDays(-1);
                    dateTimePickerTo.Value = DateTime.Now;
                    AutomaticUpdateSensorList(0);
                    ClearAllVisualItemForRefresh();

                    AllClasses.DemoSensorList = new AllClasses.SensorList(); //empty the sensor list contents.
                    if (rbServer.Checked)
                    {
                        if (!CheckUserAuthorizationForASiteID(this.cmbxSiteID.Text))
                        {
                            if (MessageBoxWrapper.IsNotOpen)
                            {
                                 // An Admin account is told the site does not exist, and any other
                                 // user is told they lack access.
                                 if (Constants.Account.USERNAME.Equals("Admin", StringComparison.OrdinalIgnoreCase)) MessageBoxWrapper.Show("This Site does not exist!");
                                 else MessageBoxWrapper.Show("You are not authorized to view this Site!"); 
                            }
                            lDoingcmbxSiteName = false;
                            return;
                        }
                    }
                    // The returned info list is not kept. The filter list, the grid and the total
                    // count below are all built from AllClasses.DemoSensorList.
                    GetTheSensorInfoFromAGivenSourceForAGivenSite(cmbxSiteID.Text);
                    cmbxFilter.Text = "All";
                    PopulateTheFilterComboBox();
                    PopulateThedgvSensorList(cmbxFilter.Text);
                    txtDeviceNumAll.Text = (AllClasses.DemoSensorList.Sensor.Count).ToString();
                    // After PopulateThedgvSensorList the grid still has its new-row line, so
                    // subtracting one gives the number of sensor rows actually shown.
                    txtDeviceNumFiltered.Text = (dgSensorList.RowCount - 1).ToString();
                }

                lDoingcmbxSiteName = false;
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// In server mode, a typed site ID found in the list whose name box differs from the saved
        /// name is treated as a rename. The saved name and the combo item are replaced, the server
        /// is asked to store the new name, and a message reports the result. An ID that is not in
        /// the list only produces the not-found or not-authorized message. The grid is refilled in
        /// server mode only when the ID is found, and in local mode always.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if (rbServer.Checked)
                {
                    // IndexOf gives -1 when the ID is not in the list, and the range check below
                    // sends that case to the else branch.
                    int Index = SiteIDListToBeShown.IndexOf(cmbxSiteID.Text);
                    if (Index < SiteIDListToBeShown.Count & Index > (-1))
                    {
                        if (!cmbxSiteName.Text.Equals(SiteNameListToBeShown[Index], StringComparison.Ordinal))
                        {
                            // The flag keeps the ID box's change handler from resetting the typed
                            // name.
                            lDoingcmbxSiteName = true;
                            cmbxSiteID.Text = SiteIDListToBeShown[Index];
                            lDoingcmbxSiteName = false;
                            SiteNameListToBeShown[Index] = cmbxSiteName.Text; //Update Saved info.
                            // The item is removed and put back at the same index, so the list
                            // shows the new name and stays aligned with SiteIDListToBeShown.
                            cmbxSiteName.Items.RemoveAt(Index);
                            // Mono keeps the typed-over item selected and clears the text when it is
                            // removed; put the new name back.
                            cmbxSiteName.Text = SiteNameListToBeShown[Index];
                            cmbxSiteName.Items.Insert(Index, cmbxSiteName.Text);
                            if (rbServer.Checked)
                            {
                                // The message reports only whether ChangeSiteNameInServer returned
                                // true. The local list and combo box have already been changed
                                // either way.
                                if (NSDataBaseAccess.MyDataBaseAccess.ChangeSiteNameInServer(cmbxSiteID.Text, cmbxSiteName.Text))
                                {
                                    if (MessageBoxWrapper.IsNotOpen) { MessageBoxWrapper.Show("Site Name has sucessfully been updated to " + cmbxSiteName.Text); }
                                }
                                else
                                {
                                    if (MessageBoxWrapper.IsNotOpen) { MessageBoxWrapper.Show("The change was not sucessful. Please try again."); }
                                }
                            }
                        }
                        PopulateThedgvSensorList(cmbxFilter.Text);
                    }
                    else
                    {
                        if (CheckUserAuthorizationForASiteID(cmbxSiteID.Text) == false)
                        {
                            if (MessageBoxWrapper.IsNotOpen)
                            {
                                 if (Constants.Account.USERNAME.Equals("Admin", StringComparison.OrdinalIgnoreCase)) MessageBoxWrapper.Show("This Site does not exist!");
                                 else MessageBoxWrapper.Show("You are not authorized to view this Site!");
                            }
                        }
                    }
                    txtDeviceNumFiltered.Text = (dgSensorList.RowCount - 1).ToString();
                }
                if (rblocal.Checked)
                {
                    PopulateThedgvSensorList(cmbxFilter.Text);
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Returns an empty InfoListClass when neither server nor local mode is selected.
        /// </summary>
        private AllClasses.InfoListClass GetTheSensorInfoFromAGivenSourceForAGivenSite(string SiteID)
        {
            AllClasses.InfoListClass InfoListSelected = new AllClasses.InfoListClass();
            if (rbServer.Checked)
            {
                InfoListSelected = GetTheSensorInfoFromServerForAGivenSite(SiteID);
            }
            else if (rblocal.Checked)
            {
                InfoListSelected = GetTheSensorInfoFromlocalDataForAGivenSite(SiteID);
            }

            return InfoListSelected;
        }
        /// <summary>
        /// The filter is one of the fixed words "All", "Active" or "Inactive", or else a quantity
        /// name. For a quantity name, the sensor passes only if it is active and its
        /// Sync_DataFormat list holds that quantity's data format. The comparisons are ordinal and
        /// case-sensitive.
        /// </summary>
        private bool ThisSensorPassesThroughFilter(AllClasses.InfoClass SensorInfo, string QuantityFilter)
        {
            if (QuantityFilter.Equals("All", StringComparison.Ordinal)) { return true; }
            if (QuantityFilter.Equals("Active", StringComparison.Ordinal) & SensorInfo.DeviceStatus) { return true; }
            if (QuantityFilter.Equals("Inactive", StringComparison.Ordinal) & (!SensorInfo.DeviceStatus)) { return true; }
            if (SensorInfo.Sync_DataFormat.IndexOf(AllClasses.QuantityBank.GetQuantityDataFormatFromName(QuantityFilter)) != -1 & SensorInfo.DeviceStatus) { return true; }

            return false;
        }
        /// <summary>
        /// Scans column 1, which PopulateThedgvSensorList fills with the hex device ID. It returns
        /// the first row whose text matches exactly, or -1 if none does. Rows with a null value,
        /// such as the new-row line, are skipped.
        /// </summary>
        public int FindTheRowNumberInSensorListDataGridView(string DeviceID_hex)
        {
            for (int i = 0; i < dgSensorList.RowCount; i++)
            {
                if (dgSensorList[1, i].Value != null && dgSensorList[1, i].Value.ToString().Equals(DeviceID_hex))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Code 1 gives yellow and code 2 gives red. Any other code, 0 included, keeps the white
        /// that is set first.
        /// </summary>
        public static void UpdatedgSensorListRowColor(DataGridViewRow row, uint ColorCode)
        {
            row.DefaultCellStyle.BackColor = System.Drawing.Color.White;
            if (ColorCode == 1) { row.DefaultCellStyle.BackColor = System.Drawing.Color.Yellow; }
            if (ColorCode == 2) { row.DefaultCellStyle.BackColor = System.Drawing.Color.Red; }
        }
        /// <summary>
        /// Rebuilds the grid from DemoSensorList. Each sensor that passes the filter gets a row
        /// cloned from the template, holding its custom name, hex ID and type, and coloured by its
        /// alert code.
        /// </summary>
        private void PopulateThedgvSensorList(string QuantityFilter)
        {
            dgSensorList.Rows.Clear();
            for (int i = 0; i < AllClasses.DemoSensorList.Sensor.Count; i++)
            {
                // After Rows.Clear, the only row left is the grid's new-row line, so Rows[0] is
                // that line and serves as the template. A grid that does not allow added rows
                // would have no row 0 here and would throw.
                DataGridViewRow row = (DataGridViewRow)this.dgSensorList.Rows[0].Clone();
                // Mono's Clone shares row 0's style and keeps its cells' selection; the new row
                // starts apart and unselected as in .NET.
                row.DefaultCellStyle = new DataGridViewCellStyle(row.DefaultCellStyle);
                foreach (DataGridViewCell cell in row.Cells) cell.Selected = false;
                if (ThisSensorPassesThroughFilter(AllClasses.DemoSensorList.Sensor[i].Info, QuantityFilter))
                {
                    row.Cells[0].Value = AllClasses.DemoSensorList.Sensor[i].Info.CustomizedDeviceName;
                    row.Cells[1].Value = AllClasses.DemoSensorList.Sensor[i].Info.DID_Hex;
                    row.Cells[2].Value = AllClasses.DemoSensorList.Sensor[i].Info.DeviceType;
                    // An acknowledged alert forces code 0, so that row stays white whatever
                    // ColorCode holds.
                    UpdatedgSensorListRowColor(row, AllClasses.DemoSensorList.Sensor[i].Info.AlertAcked ? 0u : AllClasses.DemoSensorList.Sensor[i].Info.ColorCode);
                    dgSensorList.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Lists the three fixed filters first, then the name of each quantity found in the sensor
        /// list. A quantity is skipped if QuantityBank marks it as not showable or its name is
        /// empty.
        /// </summary>
        private void PopulateTheFilterComboBox()
        {
            cmbxFilter.Items.Clear();
            cmbxFilter.Text = "Active";
            cmbxFilter.Items.Add("Active");
            cmbxFilter.Items.Add("Inactive");
            cmbxFilter.Items.Add("All");
            AllClasses.DemoSensorList.FindAllPossibleQuantitiesExists(); //Populate DemoSensorList.AllQuanitiesDataFormat

            for (int i = 0; i < AllClasses.DemoSensorList.AllQuanitiesDataFormat.Count; i++)
            {
                if (AllClasses.QuantityBank.Showable(AllClasses.DemoSensorList.AllQuanitiesDataFormat[i]))
                {
                    if (AllClasses.QuantityBank.GetQuantityNameFromDataFormat(AllClasses.DemoSensorList.AllQuanitiesDataFormat[i]).Length > 0)
                    {
                        cmbxFilter.Items.Add(AllClasses.QuantityBank.GetQuantityNameFromDataFormat(AllClasses.DemoSensorList.AllQuanitiesDataFormat[i]));
                    }
                }
            }

        }
        #endregion

        #region Button Events
        /// <summary>
        /// Acts only when the grid's selected sensor ID is 11 characters long, a quantity is
        /// selected in the grid, and the ID maps to a sensor index below MaxSensorNum.
        /// </summary>
        private void btnRSTMax_Click(object sender, EventArgs e)
        {
            try
            {
                string SensorHexID = GetDataGridSensorID();
                if (SensorHexID.Length == 11 && GetDataGridQuantity().Length > 0)
                {
                    var SensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(SensorHexID);
                    if (SensorIndx < Constants.MaxSensorNum)
                    {
                        uint dataformat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());

                        if (dataformat == 9101)
                        {
                            bool Valid = AllClasses.QuantityBank.CheckIfDataIsAsync(dataformat);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;

            }

        }
        #endregion
        #endregion

    }
}
