/*
 * Handles the toolbar buttons, context-menu items and chart events of the demo display form:
 * clearing spectrum and analysis tabs, editing a device's properties and replotting, smoothing or
 * despiking a curve, removing a curve and placing annotations. Most chart actions work on the last
 * chart in main_charts. The curve context-menu handlers share Variables.SeriesIndxToRemove, which
 * marks the series to act on; a value at or above Constants.MaxSeriesNum means none. Applying the
 * FFT filter changes only the plotted points, and removing the filter rebuilds them from the
 * sensor's stored data stream. Most handlers catch any exception and show its message in the
 * status strip instead of letting it reach the form.
 */
using AForge.Math;
using Ionic.Zip;
using MySql.Data.MySqlClient;
using NSAllClasses;
using BrimeDex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.IsolatedStorage;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
        #region graph_control

        /// <summary>
        /// Keeps only the first spectrum tab and empties the spectrum chart of all its series.
        /// </summary>
        private void reset_spectrum_graphs_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The loop ends only because each Dispose lowers TabCount; index 1 is always the
                // next tab after the first.
                while (this.superTabSpectrumAnalysys.TabCount > 1)
                    this.superTabSpectrumAnalysys.TabPages[1].Dispose();
                while (this.spectrum_analysis_chart.Series.Count > 0)
                    this.spectrum_analysis_chart.Series.RemoveAt(0);
            }
            catch (Exception ex)
            {
                // An error shows its message in the status strip and puts the pointer back to the
                // default cursor.
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the properties dialog for the sensor in the selected grid row. If the dialog
        /// returns Yes, it refreshes that sensor's row colour and name and replots the last chart.
        /// </summary>
        private void uploadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Color new_color = default(Color);
            try
            {
                // Called once before the work and once after it.
                CursorStatusUpdate();
                // Column 1 of the row holding the first selected cell holds the hex sensor ID.
                // With no cell selected, indexing SelectedCells throws, and the catch block shows
                // the message.
                string Sensor_ID_hex = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                // Only an ID of exactly 11 characters is looked up; any other length skips
                // straight to the closing status update.
                if (Sensor_ID_hex.Length == 11)
                {
                    long sensor_indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(Sensor_ID_hex);
                    // An index at or above Constants.MaxSensorNum counts as not found, so no
                    // dialog opens.
                    if (sensor_indx < Constants.MaxSensorNum)
                    {
                        // The dialog gets the account credentials, the sensor's device and site
                        // IDs, the online-mode state from rbServer and the date pickers' range
                        // converted to UTC.
                        NSDeviceProperties.frmDeviceProperties f = new NSDeviceProperties.frmDeviceProperties(new NSDeviceProperties.frmDeviceProperties.DevicePropertiesInputArg { USERNAME = Constants.Account.USERNAME, PASSWORD = Constants.Account.PASSWORD, DeviceID_hex = AllClasses.DemoSensorList.Sensor[(int)sensor_indx].Info.DID_Hex, SiteID_hex = AllClasses.DemoSensorList.Sensor[(int)sensor_indx].Info.SID_Hex, OnlineModeEnable = rbServer.Enabled, OnlineMode = rbServer.Checked, From = dateTimePickerFrom.Value.ToUniversalTime(), To = dateTimePickerTo.Value.ToUniversalTime() });
                        if (f.ShowDialog() == DialogResult.Yes)
                        {
                            // -1 means the device has no row in the grid, so only the row colour
                            // update is skipped.
                            int device_row_indx = FindTheRowNumberInSensorListDataGridView(AllClasses.DemoSensorList.Sensor[(int)sensor_indx].Info.DID_Hex);
                            if (device_row_indx != -1)
                                UpdatedgSensorListRowColor(dgSensorList.Rows[device_row_indx], AllClasses.DemoSensorList.Sensor[(int)sensor_indx].Info.ColorCode);
                            // The X-axis label format is saved before PlotIfActive and written
                            // back after it, so the user's format survives the replot whatever the
                            // plot call leaves there.
                            var oAxisStr = main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format;
                            DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                            main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format = oAxisStr;
                            // Column 0 of the same selected row shows the sensor's customised name
                            // after the edit.
                            dgSensorList.Rows[dgSensorList.SelectedCells[0].RowIndex].Cells[0].Value = AllClasses.DemoSensorList.Sensor[(int)sensor_indx].Info.CustomizedDeviceName;
                        }
                    }
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens the filter options window modeless, so the main form stays usable while it is
        /// shown.
        /// </summary>
        private void toolStripButton20_Click(object sender, EventArgs e)
        {
            try
            {
                // The MouseEnter handler turns scaling off; the click puts the icon back to its
                // fitted size.
                tsbFilterOption.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                filter_options new_filtering_options = new filter_options();
                new_filtering_options.Show();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        private void toolStripButton21_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes spikes from the last chart, then rescales its Y axis to the values that
                // remain.
                tsbRemoveOutlier.ImageScaling = ToolStripItemImageScaling.SizeToFit;

                Analysis.RemoveChartSpikes(main_charts[main_charts.Count - 1], true);
                reset_charts_y_scale(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        private void toolStripButton22_Click(object sender, EventArgs e)
        {
            try
            {
                tsbFilter.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                // Analysis.using_butterworth_filter selects the trend filter: Butterworth when
                // true, FIR when false. Either result is followed by a Y rescale.
                if (Analysis.using_butterworth_filter)
                    Analysis.keepChartTrendBWT(main_charts[main_charts.Count - 1]);
                else
                    Analysis.keepChartTrendFIR(main_charts[main_charts.Count - 1]);
                reset_charts_y_scale(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Every toolbar button has a pair of hover handlers: MouseEnter sets scaling to None, so
        /// the icon shows at its image size, and MouseLeave sets it back to SizeToFit.
        /// </summary>
        private void toolStripButton1_MouseLeave(object sender, EventArgs e)
        {
            tsbSaveFigure.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton1_MouseEnter(object sender, EventArgs e)
        {
            tsbSaveFigure.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton2_MouseLeave(object sender, EventArgs e)
        {
            tsbAddChart.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton2_MouseEnter(object sender, EventArgs e)
        {
            tsbAddChart.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton3_MouseLeave(object sender, EventArgs e)
        {
            tsbRemoveChart.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton3_MouseEnter(object sender, EventArgs e)
        {
            tsbRemoveChart.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton4_MouseLeave(object sender, EventArgs e)
        {
            tsbRefresh.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton4_MouseEnter(object sender, EventArgs e)
        {
            tsbRefresh.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton5_MouseLeave(object sender, EventArgs e)
        {
            tsbZoomIn.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton5_MouseEnter(object sender, EventArgs e)
        {
            tsbZoomIn.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton6_MouseLeave(object sender, EventArgs e)
        {
            tsbBacColor.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton6_MouseEnter(object sender, EventArgs e)
        {
            tsbBacColor.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton7_MouseLeave(object sender, EventArgs e)
        {
            tsbRemoveAll.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton7_MouseEnter(object sender, EventArgs e)
        {
            tsbRemoveAll.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton8_MouseLeave(object sender, EventArgs e)
        {
            tsbColorMode.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton8_MouseEnter(object sender, EventArgs e)
        {
            tsbColorMode.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton9_MouseLeave(object sender, EventArgs e)
        {
            tsbZoomOut.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton9_MouseEnter(object sender, EventArgs e)
        {
            tsbZoomOut.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton10_MouseLeave(object sender, EventArgs e)
        {
            tsbNavigateToFirst.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton10_MouseEnter(object sender, EventArgs e)
        {
            tsbNavigateToFirst.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton11_MouseLeave(object sender, EventArgs e)
        {
            tsbNavigateback.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton11_MouseEnter(object sender, EventArgs e)
        {
            tsbNavigateback.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton12_MouseLeave(object sender, EventArgs e)
        {
            tsbEqualSpread.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton12_MouseEnter(object sender, EventArgs e)
        {
            tsbEqualSpread.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton13_MouseLeave(object sender, EventArgs e)
        {
            tsbleftAxis.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton13_MouseEnter(object sender, EventArgs e)
        {
            tsbleftAxis.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton14_MouseLeave(object sender, EventArgs e)
        {
            tsbRightAxis.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton14_MouseEnter(object sender, EventArgs e)
        {
            tsbRightAxis.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton15_MouseLeave(object sender, EventArgs e)
        {
            tsbAutoAxisRange.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton15_MouseEnter(object sender, EventArgs e)
        {
            tsbAutoAxisRange.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton16_MouseLeave(object sender, EventArgs e)
        {
            tsbManualAxisRange.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton16_MouseEnter(object sender, EventArgs e)
        {
            tsbManualAxisRange.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton17_MouseLeave(object sender, EventArgs e)
        {
            tsbNavigateForward.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton17_MouseEnter(object sender, EventArgs e)
        {
            tsbNavigateForward.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton18_MouseLeave(object sender, EventArgs e)
        {
            tsbNavigateToLast.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton18_MouseEnter(object sender, EventArgs e)
        {
            tsbNavigateToLast.ImageScaling = ToolStripItemImageScaling.None;
        }

        /// <summary>
        /// From here the Enter handler comes before the Leave handler; the pairs behave the same as
        /// those above.
        /// </summary>
        private void toolStripButton19_MouseEnter(object sender, EventArgs e)
        {
            tsbSpectrumAnalysis.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton19_MouseLeave(object sender, EventArgs e)
        {
            tsbSpectrumAnalysis.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton20_MouseEnter(object sender, EventArgs e)
        {
            tsbFilterOption.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton20_MouseLeave(object sender, EventArgs e)
        {
            tsbFilterOption.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton21_MouseEnter(object sender, EventArgs e)
        {
            tsbRemoveOutlier.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton21_MouseLeave(object sender, EventArgs e)
        {
            tsbRemoveOutlier.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void toolStripButton22_MouseEnter(object sender, EventArgs e)
        {
            tsbFilter.ImageScaling = ToolStripItemImageScaling.None;
        }

        private void toolStripButton22_MouseLeave(object sender, EventArgs e)
        {
            tsbFilter.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        /// <summary>
        /// Removes the marked series from the last chart. It also clears that chart's annotations
        /// and, when an axis is left with no series, clears that axis too.
        /// </summary>
        private void CurveRemovetoolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Removing at index 0 until the count reaches zero empties the annotation
                // collection.
                while (main_charts[main_charts.Count - 1].Annotations.Count > 0)
                    main_charts[main_charts.Count - 1].Annotations.RemoveAt(0);
                dgSensorListAutoSelect();
                // A value at or above Constants.MaxSeriesNum means no series is marked, so nothing
                // is removed or replotted.
                if (Variables.SeriesIndxToRemove < Constants.MaxSeriesNum)
                {
                    // The sensor is found by its decimal DID; an index not below Sensor.Count
                    // means it was not found. In that case the removal is skipped, but the chart
                    // is still replotted below.
                    int sensor_indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[Variables.SeriesIndxToRemove].SensorDID);
                    if (sensor_indx < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        int measurement_indx = AllClasses.DemoSensorList.Sensor[sensor_indx].GetMeasIndexFromDataFormatNum(DemoSeriesList.Series[Variables.SeriesIndxToRemove].DataFormat);
                        uint new_did = AllClasses.DemoSensorList.Sensor[sensor_indx].Info.DID;
                        // Finds the list entry matching this sensor's DID, the series' data format
                        // and the last chart's name. This entry, not SeriesIndxToRemove, is the
                        // one removed.
                        int indx = DemoSeriesList.FindTheIndx(new_did, DemoSeriesList.Series[Variables.SeriesIndxToRemove].DataFormat, main_charts[main_charts.Count - 1].Name);
                        // This early return skips the reset at the end, so SeriesIndxToRemove
                        // keeps its value.
                        if (indx == -1)
                        {
                            CursorStatusUpdate();
                            return;
                        }
                        // The axis flags are read before RemoveEntry, since the entry is gone
                        // afterwards.
                        bool LeftFlg = DemoSeriesList.Series[indx].LeftAxis;
                        bool RightFlg = DemoSeriesList.Series[indx].RightAxis;
                        dgSensorListAutoSelect();
                        DemoSeriesList.RemoveEntry((uint)indx);
                        // If the removed series was on the left axis and no left series remain,
                        // the whole left axis is cleared; the right axis is checked in the same
                        // way.
                        if ((LeftFlg == true) & (DemoSeriesList.GetTotNumOfSeries("Left") == 0))
                            RemoveAllCurves("Left");
                        if ((RightFlg == true) & (DemoSeriesList.GetTotNumOfSeries("Right") == 0))
                            RemoveAllCurves("Right");
                    }
                    var oAxisStr = main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format;
                    DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]);
                    main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.LabelStyle.Format = oAxisStr;
                    // Resets the mark to the no-series value, so a later menu action has nothing
                    // to work on until a series is marked again.
                    Variables.SeriesIndxToRemove = (int)Constants.MaxSeriesNum;
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Smooths the marked series in place with a Butterworth-shaped low-pass filter applied in
        /// the frequency domain.
        /// </summary>
        private void CurveApplyFilter_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime s_time = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                DateTime e_time = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                int start = 0;
                int end = 0;
                List<DataPointCollection> original_datapoints = new List<DataPointCollection>();

                // The marked index is used as the position in the last chart's Series collection.
                int indx = Variables.SeriesIndxToRemove;
                if (indx >= Constants.MaxSeriesNum)
                {
                    CursorStatusUpdate();
                    return;
                }
                // A series of fewer than two points is left untouched. The filter needs at least
                // two points, because the sample spacing is read from points 0 and 1.
                if (main_charts[main_charts.Count - 1].Series[indx].Points.Count > 1)
                {
                    start = 0;
                    end = main_charts[main_charts.Count - 1].Series[indx].Points.Count - 1;
                    AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());
                    // Pads the length to a power of two, which the radix-2 FFT needs. Example: 100
                    // points give end 99; log2(99) ≈ 6.63 truncates to 6, so the length is 2^7 =
                    // 128. With 64 points, end is 63, and the truncated log 5 gives 2^6 = 64.
                    end = start + (int)Math.Pow(2, 1 + (int)(Math.Log10((end - start)) / Math.Log10(2)));
                    Complex[] sample = new Complex[end - start];
                    TimeSpan span = DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[indx].Points[start + 1].XValue) - DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[indx].Points[start].XValue);
                    double fs = 1000.0 / span.TotalMilliseconds;
                    // The padding ramps linearly from the last Y back to the first Y, so the
                    // repeating signal seen by the FFT has no step at the wrap. Example: first 10,
                    // last 4, 100 points in 128 slots gives a step of 6/28. When the point count
                    // already equals the padded length, the divisor is zero and the step is
                    // infinite or NaN, but no padding slot uses it.
                    double padding_step = (main_charts[main_charts.Count - 1].Series[indx].Points[start].YValues[0] - main_charts[main_charts.Count - 1].Series[indx].Points[main_charts[main_charts.Count - 1].Series[indx].Points.Count - 1].YValues[0]) / (end - start - main_charts[main_charts.Count - 1].Series[indx].Points.Count);

                    for (int i = start; i < end; i++)
                    {
                        // The input is real, so every imaginary part starts at zero.
                        sample[i - start].Im = 0;
                        if (i < main_charts[main_charts.Count - 1].Series[indx].Points.Count)
                            sample[i - start].Re = main_charts[main_charts.Count - 1].Series[indx].Points[i].YValues[0];
                        else
                            sample[i - start].Re = sample[i - start - 1].Re + padding_step;
                    }
                    // Transforms the samples in place; sample now holds frequency bins.
                    FourierTransform.FFT(sample, FourierTransform.Direction.Forward);

                    int filter_order = Analysis.filter_order;
                    // The lower half of the bins is scaled by 1/sqrt(1+(f/fc)^(2n)), with fc =
                    // cutting ratio × N/2 and n = filter_order. Example: N = 128 and ratio 0.25
                    // give fc = 16; bin 16 is scaled by 0.707, and with order 2 bin 32 is scaled
                    // by 1/sqrt(17) ≈ 0.243.
                    for (int i = start; i < start + (end - start + 1) / 2; i++)
                        sample[i - start] *= 1 / Math.Sqrt(1 + Math.Pow(((double)(i - start)) / (Analysis.filter_cutting_freq_ratio * (double)(end - start) / 2.0), 2 * (double)filter_order));
                    // The upper bins stand for negative frequencies: i − end maps bin 127 of 128
                    // to −1. The exponent 2×order is an even integer, so the negative base raised
                    // to it gives the same gain as the positive frequency.
                    for (int i = start + (end - start + 1) / 2; i < end; i++)
                        sample[i - start] *= 1 / Math.Sqrt(1 + Math.Pow(((double)(i - start - end)) / (Analysis.filter_cutting_freq_ratio * (double)(end - start) / 2.0), 2 * (double)filter_order));

                    // Back to the time domain; only the real parts are used from here.
                    FourierTransform.FFT(sample, FourierTransform.Direction.Backward);
                    // Each original point keeps its X and takes the filtered real value; the
                    // padded tail is dropped. Removing and inserting at the same index keeps the
                    // point order.
                    for (int i = 0; i < main_charts[main_charts.Count - 1].Series[indx].Points.Count; i++)
                    {
                        double x_value = main_charts[main_charts.Count - 1].Series[indx].Points[i].XValue;
                        main_charts[main_charts.Count - 1].Series[indx].Points.RemoveAt(i);
                        main_charts[main_charts.Count - 1].Series[indx].Points.InsertXY(i, x_value, sample[i].Re);
                    }
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Undoes filtering by clearing the marked series and replotting it from the sensor's whole
        /// stored stream for that data format.
        /// </summary>
        private void CurveRemoveFilter_Click(object sender, EventArgs e)
        {
            try
            {
                // Removing Filter:
                CursorStatusUpdate();
                // The index is not checked against Constants.MaxSeriesNum here; an out-of-range
                // value throws, and the catch block shows the message.
                int indx = Variables.SeriesIndxToRemove;
                uint device_DID = DemoSeriesList.Series[indx].SensorDID;
                int sensor_indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(device_DID);
                AllClasses.QuantityDataStream stream = AllClasses.DemoSensorList.Sensor[sensor_indx].Data.GetStream(DemoSeriesList.Series[indx].DataFormat);
                uint data_format = DemoSeriesList.Series[indx].DataFormat;
                int s_time = 0;
                // The replot covers stream indices 0 to Count−1. An empty stream gives −1, so the
                // series stays cleared and nothing is plotted.
                int e_time = stream.Time.Count - 1;
                main_charts[main_charts.Count - 1].Series[indx].Points.Clear();
                if (s_time <= e_time)
                    Plot_Given_Indx_sample(main_charts[main_charts.Count - 1], DemoSeriesList.Series[indx], stream, s_time, e_time);
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Removes isolated spikes: a point is dropped when both the jump into it and the jump out
        /// of it stand out from the mean jump.
        /// </summary>
        private void removeOutliersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                int indx = Variables.SeriesIndxToRemove;
                if (main_charts[main_charts.Count - 1].Series[indx].Points.Count > 0)
                {
                    List<double> jumps = new List<double>();
                    List<double> value = new List<double>();

                    // jumps[j] holds the absolute jump from point j to point j+1. value collects
                    // the Y values from the second point onward.
                    for (int i = 1; i < main_charts[main_charts.Count - 1].Series[indx].Points.Count; i++)
                    {
                        jumps.Add(Math.Abs(main_charts[main_charts.Count - 1].Series[indx].Points[i].YValues[0] - main_charts[main_charts.Count - 1].Series[indx].Points[i - 1].YValues[0]));
                        value.Add(main_charts[main_charts.Count - 1].Series[indx].Points[i].YValues[0]);
                    }
                    // Mean and spread are taken over all jumps, before any point is removed.
                    double mnv = new statistic.statistics(jumps.ToArray()).mean();
                    double sdv = new statistic.statistics(jumps.ToArray()).s();
                    // k is the current chart index of original point i. It starts at 1, and each
                    // removal cancels the following increment, so points that have shifted left
                    // are still addressed correctly.
                    int k = 1;
                    for (int i = 1; i < jumps.Count; i++)
                    {
                        // jumps[i−1] and jumps[i] are the jumps into and out of point i, and both
                        // must exceed half of sdv × outlier_range. Example: Y = 0,0,0,0,9,0,0,0,0
                        // gives jumps 0,0,0,9,9,0,0,0 with mean 2.25. Only i = 4 has both
                        // deviations at 6.75, so with a threshold between 2.25 and 6.75 only the 9
                        // is removed. The test uses the original jumps, which are not recomputed
                        // after a removal.
                        if ((Math.Abs(jumps[i - 1] - mnv) > (sdv * Analysis.outlier_range * 0.5)) & (Math.Abs(jumps[i] - mnv) > (sdv * Analysis.outlier_range * 0.5)))
                        {
                            main_charts[main_charts.Count - 1].Series[indx].Points.RemoveAt(k);
                            k--;
                        }
                        k++;
                    }
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        #endregion graph_control

        /// <summary>
        /// Disposes every analysis tab and clears the statistics text. On error, the cursor is not
        /// reset here.
        /// </summary>
        private void button1_Click_4(object sender, EventArgs e)
        {
            try
            {
                // The loop ends only because each Dispose lowers TabCount; index 0 is always the
                // next page.
                while (stcAnalysis.TabCount > 0)
                {
                    stcAnalysis.TabPages[0].Dispose();
                }
                richtxtStat.Text = "";
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void cmsCurveRemove_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            try
            {
                // When the curve context menu closes, the last chart's context menu is rebuilt by
                // graph_properties.
                graph_properties.refresh_chart_ContextMenu(main_charts[main_charts.Count - 1]);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;
            }
        }

        private void Annotation_Click(object sender, EventArgs e)
        {
        }

        private void chart1_KeyDown_1(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Delete key acts: it removes the selected annotations of the last chart.
                if (e.KeyData == Keys.Delete)
                    for (int i = 0; i < main_charts[main_charts.Count - 1].Annotations.Count; i++)
                    {
                        if (main_charts[main_charts.Count - 1].Annotations[i].IsSelected)
                            main_charts[main_charts.Count - 1].Annotations.RemoveAt(i);
                    }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// The same Delete behaviour as above, for a chart passed in by the caller. Delete and
        /// Escape both put the pointer back to the default cursor.
        /// </summary>
        private void chart_KeyDown(object sender, KeyEventArgs e, Chart chart)
        {
            try
            {
                if (e.KeyData == Keys.Delete)
                {
                    for (int i = 0; i < chart.Annotations.Count; i++)
                    {
                        if (chart.Annotations[i].IsSelected)
                            chart.Annotations.RemoveAt(i);
                    }
                    Cursor = Cursors.Default;
                }
                if (e.KeyData == Keys.Escape)
                    this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // The "Info" table is fetched first; only then is the progress bar shown and the
                // background update check started. RunWorkerAsync throws if the worker is still
                // busy, and the catch block shows that message.
                NSDataBaseAccess.MyDataBaseAccess.get_mysql_table_in_xml("Info");
                tspbProgressBar.Visible = true;
                tsslStatus.Text = "Check for Updates";
                UpdateSetUpFileCheck_worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void remoteConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Site ID
                RemoteConfig f = new RemoteConfig(cmbxSiteID.Text);
                // Opens remote configuration for the site in the site combo box, modeless.
                f.Show();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void setReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void chart1_AnnotationPositionChanging(object sender, AnnotationPositionChangingEventArgs e)
        {
            try
            {
                // These instances exist only to supply their types for comparison.
                // GetType().Equals matches the exact type only, so a derived annotation type would
                // report nothing.
                HorizontalLineAnnotation hLine = new HorizontalLineAnnotation();
                VerticalLineAnnotation vLine = new VerticalLineAnnotation();

                // Only horizontal and vertical line annotations report a position. The chart
                // raises the event, so the annotation being dragged comes with the arguments. The
                // status bar shows Y as a number and X converted from an OLE Automation date to a
                // DateTime. Conversion errors are swallowed so that dragging is not interrupted.
                if (e.Annotation.GetType().Equals(hLine.GetType()))
                {
                    hLine = (HorizontalLineAnnotation)e.Annotation;
                    try
                    { tsslStatus.Text = "Y = " + hLine.Y.ToString("0.###"); }
                    catch { }
                }
                else if (e.Annotation.GetType().Equals(vLine.GetType()))
                {
                    vLine = (VerticalLineAnnotation)e.Annotation;
                    try
                    { tsslStatus.Text = "X = " + DateTime.FromOADate(vLine.X).ToString(); }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds an editable, movable callout to the last chart, anchored to clicked_point_on_chart
        /// and placed first at that point. If no point has been stored, using it throws, and the
        /// catch block shows the message.
        /// </summary>
        private void textToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CalloutAnnotation callout = new CalloutAnnotation();
                callout.CalloutStyle = CalloutStyle.Borderline;
                callout.CalloutAnchorCap = LineAnchorCapStyle.Arrow;
                callout.LineColor = Color.Black;
                callout.LineDashStyle = ChartDashStyle.Solid;
                callout.LineWidth = 2;
                callout.BackColor = SystemColors.Info;
                callout.BackSecondaryColor = Color.White;
                callout.AllowTextEditing = true;
                callout.AllowResizing = true;
                callout.AllowAnchorMoving = true;
                callout.AllowMoving = true;
                callout.AllowSelecting = true;
                callout.AnchorDataPoint = clicked_point_on_chart;
                callout.AnchorX = clicked_point_on_chart.XValue;
                callout.AnchorY = clicked_point_on_chart.YValues[0];
                callout.X = callout.AnchorX;
                callout.Y = callout.AnchorY;
                callout.ForeColor = Color.Black;
                callout.Font = new Font("Arial", 10);
                // The colons are quoted so they stay literal instead of becoming the culture's
                // time separator; the value shows at most three decimals.
                callout.Text = "   Time: " + DateTime.FromOADate(clicked_point_on_chart.XValue).ToString("yyyy-MM-dd HH':'mm':'ss") + "    Value: " + clicked_point_on_chart.YValues[0].ToString("0.###");
                main_charts[main_charts.Count - 1].Annotations.Add(callout);
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }
    }
}
