/*
 * Drives the Graph tab of the main window by calling its event handlers by name through Priv,
 * pumping the message loop after each call. The data is one device whose three streams are built
 * in memory. The constructor clears the shared sensor lists and waits out the update-check worker
 * that an earlier window may have started. It then adds the device, creates the window, waits
 * until the window's load timer has stopped, and fills the sensor and quantity grids. Assertions
 * read what the handlers left behind in the window's newest chart, its status label and its series
 * list. Dispose closes the window and empties the shared sensor list again, so the next test also
 * starts with no devices.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSAllClasses;
using NSDemoDisplay;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>The Graph tab's tools (issue 9) through the main window's own handlers, on streams held in memory.</summary>
    public class ChartTests : IDisposable
    {
        /// <summary>
        /// The window under test, built by the constructor and closed by Dispose; xUnit creates a
        /// new instance of this class for every test, so each test gets its own window.
        /// </summary>
        readonly frmDemoDisplay form;

        public ChartTests()
        {
            AllClasses.DemoSensorList.Sensor.Clear();
            frmDemoDisplay.SensorListToBeShown.Clear();   // each test's window starts with an empty list, as the program's one window does
            // the form's constructor starts the shared update check; a second form waits for the first one's
            var check = typeof(frmDemoDisplay).Assembly.GetTypes().Select(t => t.GetField("UpdateSetUpFileCheck_worker")).First(f => f != null);
            // Waits for at most 100 pumps, then goes on even if the worker is still busy.
            for (int i = 0; i < 100 && ((System.ComponentModel.BackgroundWorker)check.GetValue(null)).IsBusy; i++)
                Priv.Pump(100);
            // The numeric IDs and their dashed forms match digit for digit, so code reading either
            // form finds the same device.
            var dev = new AllClasses.DeviceClass();
            dev.Info.DID = 0x01020304;
            dev.Info.DID_Hex = "01-02-03-04";
            dev.Info.SID = 0xAABB;
            dev.Info.SID_Hex = "AA-BB";
            dev.Info.CustomizedDeviceName = "Tilt pier 1";
            dev.Info.FirmwareVersion = 2;
            DateTime now = DateTime.UtcNow;
            foreach (uint df in new uint[] { 2001, 2002, 3002 })
            {
                var s = new AllClasses.QuantityDataStream { DataFormat = df, Coef = 0.01 };
                for (int i = 0; i < 300; i++)
                {
                    // Samples are one second apart and end one second before now: index 0 is at
                    // now minus 300 s and index 299 at now minus 1 s.
                    s.Time.Add(now.AddSeconds(i - 300));
                    // a slow sine with a spike every 50 samples
                    s.Value.Add((int)(500 * Math.Sin(i / 20.0)) + (i % 50 == 25 ? 3000 : 0) + (int)df);
                }
                dev.AddStream(s, -1);
            }
            AllClasses.DemoSensorList.Sensor.Add(dev);
            form = MainWindow.Create();
            // FormLoadTimer's first tick starts a fresh series list: the tests begin after it
            for (int i = 0; i < 50 && Priv.Get<Timer>(form, "FormLoadTimer").Enabled; i++)
                Priv.Pump(50);
            Priv.Pump(100);
            // The sensor grid is filled before the quantity grid, and the quantity grid is filled
            // for this one device by its numeric DID.
            Priv.Call(form, "AutomaticUpdateSensorList", 0);
            Priv.Call(form, "UpdateQuanitityListBox", dev.Info.DID);
            // Makes the device's row the current one, so handlers that act on the selected sensor
            // have one to use.
            Priv.Get<DataGridView>(form, "dgSensorList").CurrentCell = Priv.Get<DataGridView>(form, "dgSensorList")[1, 0];
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            AllClasses.DemoSensorList.Sensor.Clear();
        }

        /// <summary>
        /// The Graph tab draws in the last chart of main_charts; Subplot appends a new chart, so
        /// this property reads the newest one.
        /// </summary>
        Chart Main
        {
            get
            {
                var charts = Priv.Get<System.Collections.Generic.List<Chart>>(form, "main_charts");
                return charts[charts.Count - 1];
            }
        }

        string Status
        {
            get { return Priv.Get<ToolStripStatusLabel>(form, "tsslStatus").Text; }
        }

        /// <summary>
        /// Typed dynamic so tests can read EndTime, BeginTime, WindowLenInSec and AxisAutoRanging
        /// without naming the list's type.
        /// </summary>
        dynamic SeriesList
        {
            get { return Priv.Get<object>(form, "DemoSeriesList"); }
        }

        /// <summary>
        /// Only series that hold points count as curves; series without points are left out of
        /// every count below.
        /// </summary>
        Series[] Curves
        {
            get { return Main.Series.Where(s => s.Points.Count > 0).ToArray(); }
        }

        /// <summary>
        /// Calls a handler with a null sender, as if a control raised it, then pumps so that
        /// anything the handler queued has run before the test checks.
        /// </summary>
        void Click(string handler)
        {
            Priv.Call(form, handler, null, EventArgs.Empty);
            Priv.Pump(50);
        }

        /// <summary>
        /// Makes current the quantity row whose first cell shows the name. With no match the
        /// current cell stays as it was; with duplicates the last match wins.
        /// </summary>
        void SelectQuantity(string name)
        {
            var q = Priv.Get<DataGridView>(form, "dgQuantity");
            foreach (DataGridViewRow row in q.Rows)
            {
                if (row.Cells[0].Value != null && row.Cells[0].Value.ToString() == name)
                    q.CurrentCell = row.Cells[0];
            }
        }

        /// <summary>
        /// The axis radio button is set before the add handler runs, so passing right = true puts
        /// the curve on the secondary Y axis.
        /// </summary>
        void AddCurve(string quantity, bool right = false)
        {
            SelectQuantity(quantity);
            Priv.Get<RadioButton>(form, right ? "rbRightAxis" : "rbLeftAxis").Checked = true;
            Click("toolStripButton2_Click_1");
        }

        [Fact]
        public void AddCurves_OnBothAxes_RefusesAMismatchedQuantity_AndRemoves()
        {
            AddCurve("Tilt X");
            Assert.Single(Curves);
            Assert.Equal(300, Curves[0].Points.Count);
            AddCurve("Internal Temperature", true);
            Assert.Equal(2, Curves.Length);
            Assert.Equal(AxisType.Secondary, Curves[1].YAxisType);
            // Tilt Y shares "Tilt" with the left axis but not with the right one
            AddCurve("Tilt Y", true);
            Assert.Equal(2, Curves.Length);
            Assert.StartsWith("Incompatible data: Right axis", Status);
            AddCurve("Tilt X");
            // Adding the same quantity to the left axis a second time is refused with a status
            // message and no new curve.
            Assert.Equal("This selection already exists!", Status);
            SelectQuantity("Internal Temperature");
            // Removes the curve of the selected quantity, which leaves only Tilt X.
            Click("toolStripButton3_Click");
            Assert.Single(Curves);
            Click("ts_find_points_Click");
            // With find-points on, a right press over point 10 selects that curve for the curve
            // menu's Remove item.
            MouseOn(Curves[0], 10, MouseButtons.Right);
            Click("CurveRemovetoolStripMenuItem1_Click");
            Assert.Empty(Curves);
            AddCurve("Tilt X");
            // This button clears every curve at once.
            Click("toolStripButton7_Click_1");
            Assert.Empty(Curves);
        }
    
        /// <summary>Moves the mouse over point i of a curve with a button held, as the chart raises it.</summary>
        void MouseOn(Series s, int i, MouseButtons button)
        {
            ChartArea a = Main.ChartAreas[0];
            // Takes the Y axis the curve is drawn against, so points on the secondary axis map to
            // the right pixel height.
            Axis ay = s.YAxisType == AxisType.Secondary ? a.AxisY2 : a.AxisY;
            int x = (int)a.AxisX.ValueToPixelPosition(s.Points[i].XValue);
            int y = (int)ay.ValueToPixelPosition(s.Points[i].YValues[0]);
            Priv.Call(form, "Chart1_MouseMove", Main, new MouseEventArgs(button, 0, x, y, 0));
        }

        [Fact]
        public void Refresh_ReplotsTheCurvesOfTheWindow()
        {
            AddCurve("Tilt X");
            // Only the drawn points are emptied and the streams keep their data, so the refresh
            // must bring all 300 points back.
            Curves[0].Points.Clear();
            Click("toolStripButton4_Click");
            Assert.Equal(300, Curves[0].Points.Count);
        }

        [Fact]
        public void Navigation_BackForwardFirstLastAndFitAll()
        {
            AddCurve("Tilt X");
            DateTime end = SeriesList.EndTime;
            // Back moves the window end earlier and forward returns it to the saved end. The next
            // two buttons jump to the first and last samples, index 0 and index 299, and the last
            // one fits all 300 points.
            Click("toolStripButton11_Click");
            Assert.True((DateTime)SeriesList.EndTime < end);
            Click("toolStripButton17_Click");
            Assert.Equal(end, (DateTime)SeriesList.EndTime);
            var stream = AllClasses.DemoSensorList.Sensor[0].Data.GetStream(2001);
            Click("toolStripButton10_Click");
            Assert.Equal(stream.Time[0], (DateTime)SeriesList.BeginTime);
            Click("toolStripButton18_Click");
            Assert.Equal(stream.Time[299], (DateTime)SeriesList.EndTime);
            Click("toolStripButton12_Click");
            Assert.Equal(300, Curves[0].Points.Count);
        }

        [Fact]
        public void FirstAndFitAll_AfterTheDevicesAreCleared_PassOverTheCurveWhoseSensorIsGone()
        {
            AddCurve("Tilt X");
            // Clearing every device leaves a curve whose sensor is gone. First and fit-all must
            // skip that curve and leave the status at Ready and the default cursor.
            Click("allDevicesToolStripMenuItem_Click");
            Click("toolStripButton10_Click");
            Assert.Equal("Ready", Status);
            Click("toolStripButton12_Click");
            Assert.Equal("Ready", Status);
            Assert.Equal(Cursors.Default, form.Cursor);
        }

        [Fact]
        public void TimeWindow_WeekMonthAndWindowSize()
        {
            var from = Priv.Get<DateTimePicker>(form, "dateTimePickerFrom");
            var to = Priv.Get<DateTimePicker>(form, "dateTimePickerTo");
            // Setting Checked raises the radio button's CheckedChanged handler at once, so the
            // pickers move without any click.
            Priv.Get<RadioButton>(form, "rbTimeRangeWeek").Checked = true;
            Assert.Equal(7, Math.Round((to.Value - from.Value).TotalDays));
            Priv.Get<RadioButton>(form, "rbTimeRangeMonth").Checked = true;
            // A month spans 28 to 31 days, depending on which calendar month it is.
            Assert.InRange((to.Value - from.Value).TotalDays, 28, 31);
            Priv.Get<NumericUpDown>(form, "udWindowSize").Value = 120;
            // The new size takes effect only through the change button.
            Click("btnChangeWinSize_Click");
            Assert.Equal(120u, (uint)SeriesList.WindowLenInSec);
        }

        [Fact]
        public void ManualAxisRange_SetsMinMaxAndTick_AutoRestores()
        {
            AddCurve("Tilt X");
            // With manual ranging on, each up-down writes straight to the left Y axis's maximum,
            // minimum and interval.
            Priv.Get<RadioButton>(form, "rbAxisRangingManual").Checked = true;
            Priv.Get<NumericUpDown>(form, "udLeftAxisMax").Value = 20;
            Priv.Get<NumericUpDown>(form, "udLeftAxisMin").Value = -20;
            Priv.Get<NumericUpDown>(form, "udLeftAxisTick").Value = 5;
            Axis y = Main.ChartAreas[0].AxisY;
            Assert.Equal(new double[] { 20, -20, 5 }, new[] { y.Maximum, y.Minimum, y.Interval });
            // Switching back to auto is checked through the series list's flag, not through the
            // axis.
            Priv.Get<RadioButton>(form, "rbAxisRangingAuto").Checked = true;
            Assert.True((bool)SeriesList.AxisAutoRanging);
        }

        [Fact]
        public void ZoomInByDragging_ZoomOutResets()
        {
            AddCurve("Tilt X");
            // Turns on the zoom tool. The zoom is then applied to the axis view directly, as a
            // drag would do, and the zoom-out button must undo it.
            Click("toolStripButton5_Click");
            Axis x = Main.ChartAreas[0].AxisX;
            x.ScaleView.Zoom(Curves[0].Points[100].XValue, Curves[0].Points[200].XValue);
            Assert.True(x.ScaleView.IsZoomed);
            Click("toolStripButton9_Click");
            Assert.False(x.ScaleView.IsZoomed);
        }

        [Fact]
        public void ColourMode_ChangesTheMarkerBorders()
        {
            AddCurve("Tilt X");
            var before = Curves[0].MarkerBorderColor;
            Click("toolStripButton8_Click");
            Assert.NotEqual(before, Curves[0].MarkerBorderColor);
        }

        [Fact]
        public void FindPoints_HighlightsThePointUnderTheMouse()
        {
            AddCurve("Tilt X");
            Click("ts_find_points_Click");
            // MouseButtons.None makes this a plain hover; a border width of 2 on point 150 marks
            // it as highlighted.
            MouseOn(Curves[0], 150, MouseButtons.None);
            Assert.Equal(2, Curves[0].Points[150].BorderWidth);
        }

        [Fact]
        public void WholeChart_TrendAndSpikes()
        {
            AddCurve("Tilt X");
            // The raw maximum comes from a spike, so smoothing or despiking should lower it by
            // well over 10.
            Func<double> max = () => Curves[0].Points.Max(p => p.YValues[0]);
            double raw = max();
            Click("toolStripButton22_Click");          // keep trend
            Assert.True(max() < raw - 10);
            // Each tool changes what is drawn, so a refresh before the next tool puts the raw
            // curve back first.
            Click("toolStripButton4_Click");
            Click("toolStripButton1_Click_1");        // remove trend
            // After the trend is removed the curve is centred on zero, so its mean should fall
            // under 5.
            Assert.True(Math.Abs(Curves[0].Points.Average(p => p.YValues[0])) < 5);
            Click("toolStripButton4_Click");
            Click("toolStripButton21_Click");         // remove spikes
            Assert.True(max() < raw - 10);
            Click("toolStripButton4_Click");
            Click("toolStripButton2_Click");          // keep spikes
            // Keeping only the spikes leaves few points away from zero. The stream has six spikes,
            // and at most 12 points may stay above 10 in size.
            Assert.True(Curves[0].Points.Count(p => Math.Abs(p.YValues[0]) > 10) <= 12);
        }

        [Fact]
        public void CurveMenu_FilterRemoveFilterAndOutliers()
        {
            AddCurve("Tilt X");
            Func<double> max = () => Curves[0].Points.Max(p => p.YValues[0]);
            double raw = max();
            Click("ts_find_points_Click");
            // Point 25 is a spike. The right press selects curve 0, and the index is read back
            // from SeriesIndxToRemove in the form's nested Variables class.
            MouseOn(Curves[0], 25, MouseButtons.Right);
            Assert.Equal(0, Priv.Get<int>(typeof(frmDemoDisplay).Assembly.GetTypes().First(t => t.FullName == "NSDemoDisplay.frmDemoDisplay+Variables"), "SeriesIndxToRemove"));
            Click("CurveApplyFilter_Click");
            Assert.True(max() < raw - 10);
            Click("CurveRemoveFilter_Click");
            // Removing the filter must restore the exact raw values, so the maximum is compared
            // for equality.
            Assert.Equal(raw, max());
            Click("removeOutliersToolStripMenuItem_Click");
            Assert.True(max() < raw - 10);
        }

        [Fact]
        public void Annotations_TextVerticalHorizontal_DeleteKeyAndRemove()
        {
            AddCurve("Tilt X");
            Click("ts_find_points_Click");
            MouseOn(Curves[0], 150, MouseButtons.Right);
            // Each menu item adds one annotation at the right-clicked point, in this order: a
            // callout, a vertical line and a horizontal line. The index checks below rely on that
            // order.
            Click("textToolStripMenuItem_Click");
            Click("verticalToolStripMenuItem1_Click");
            Click("horizontalLineToolStripMenuItem_Click");
            Assert.Equal(3, Main.Annotations.Count);
            Assert.IsType<CalloutAnnotation>(Main.Annotations[0]);
            // Dragging either line shows its position in the status bar.
            ChartArea a = Main.ChartAreas[0];
            int x = (int)a.AxisX.ValueToPixelPosition(Curves[0].Points[150].XValue);
            int y = (int)a.AxisY.ValueToPixelPosition(((HorizontalLineAnnotation)Main.Annotations[2]).AnchorY);
            Drag(x + 30, y, x + 30, y + 20);
            Assert.StartsWith("Y = ", Status);
            // Grabs the vertical line at the point's x, 60 px below the line's height, and drags
            // it 20 px right.
            Drag(x, y + 60, x + 20, y + 60);
            Assert.StartsWith("X = ", Status);
            // The Delete key removes only the selected annotation.
            Main.Annotations[1].IsSelected = true;
            Priv.Call(form, "chart1_KeyDown_1", Main, new KeyEventArgs(Keys.Delete));
            Assert.Equal(2, Main.Annotations.Count);
            // Remove clears all the annotations that are left.
            Click("removeToolStripMenuItem_Click");
            Assert.Empty(Main.Annotations);
        }

        /// <summary>Drags with the left button from one pixel to another, as the chart raises it.</summary>
        void Drag(int x0, int y0, int x1, int y1)
        {
            // The status is reset first, so any text a test sees was written by the drag.
            Priv.Get<ToolStripStatusLabel>(form, "tsslStatus").Text = "Ready";
            // These are the chart's protected mouse overrides, which raise its mouse events as
            // real input would.
            Priv.Call(Main, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            Priv.Call(Main, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            Priv.Call(Main, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
        }

        [Fact]
        public void Subplot_MovesTheChartOutAndStartsAFreshOne()
        {
            AddCurve("Tilt X");
            Chart old = Main;
            // Hands the current chart, with its curve, to a window whose MDI parent is a SubPlot,
            // and appends a new empty chart that becomes Main.
            Click("Subplot_Click");
            Assert.NotSame(old, Main);
            Assert.Empty(Curves);
            Assert.Equal(300, old.Series.First(s => s.Points.Count > 0).Points.Count);
            Assert.IsType<SubPlot>(old.FindForm().MdiParent);
        }

        [Fact]
        public void TableInMemory_ListsTheStream_AndCopies()
        {
            SelectQuantity("Tilt X");
            Click("inMemoryToolStripMenuItem_Click");
            DataGridView table = Priv.Get<DataGridView>(form, "dgvMyTabCtrl1DataTable");
            // The table must hold at least one row for each of the 300 samples.
            Assert.True(table.Rows.Count >= 300);
            Click("btnCopyToClipborad_Click");
            Assert.Contains("\t", Clipboard.GetText());
        }

        [Fact]
        public void Spectrum_OfADraggedSpan_AddsATabAndACurve_ResetClears()
        {
            AddCurve("Tilt X");
            var tabs = Priv.Get<TabControl>(form, "superTabSpectrumAnalysys");
            Chart compare = Priv.Get<Chart>(form, "spectrum_analysis_chart");
            // Log display is turned on before the first spectrum, so the comparison chart's Y axis
            // is titled in decibels.
            Priv.Get<CheckBox>(form, "chkbxLogdisplay").Checked = true;
            Click("toolStripButton19_Click_1");
            // Zooming to points 10 through 200 takes the place of a drag; the mouse-up handler
            // then works on the visible span.
            Main.ChartAreas[0].AxisX.ScaleView.Zoom(Curves[0].Points[10].XValue, Curves[0].Points[200].XValue);
            Priv.Call(form, "chart1_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(2, tabs.TabCount);
            Assert.Equal(64, compare.Series[0].Points.Count);
            Assert.Equal("Magnitude (DB)", compare.ChartAreas[0].AxisY.Title);
            // The FFT cursor: a span whose even samples run on to the last point.
            Click("event_FFT_Click");
            Main.ChartAreas[0].AxisX.ScaleView.Zoom(Curves[0].Points[100].XValue, Curves[0].Points[250].XValue);
            Priv.Call(form, "chart1_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(3, tabs.TabCount);
            Assert.Equal(2, compare.Series.Count);
            // Six and more spectra to compare.
            for (int n = 0; n < 6; n++)
            {
                Click("toolStripButton19_Click_1");
                // Each start point moves ten samples later, so the spans differ. After six more
                // spectra there are 8 in all, which gives 9 tabs counting the one present before
                // any spectrum.
                Main.ChartAreas[0].AxisX.ScaleView.Zoom(Curves[0].Points[11 + 10 * n].XValue, Curves[0].Points[200].XValue);
                Priv.Call(form, "chart1_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
            Assert.Equal(9, tabs.TabCount);
            Assert.Equal(8, compare.Series.Count);
            Assert.All(compare.Series, c => Assert.NotEmpty(c.Points));
            // Reset leaves only the starting tab and empties the comparison chart.
            Click("reset_spectrum_graphs_Click");
            Assert.Equal(1, tabs.TabCount);
            Assert.Empty(compare.Series);
        }

        [Fact]
        public void Power_CalibrationValue_ScalesTheDrawnSamplesOnce()
        {
            AddCurve("Tilt X");
            Click("power_accel_Click");
            Main.ChartAreas[0].AxisX.ScaleView.Zoom(Curves[0].Points[10].XValue, Curves[0].Points[200].XValue);
            Priv.Call(form, "chart1_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Series acceleration = Priv.Get<Chart>(form, "power_analysis_chart").Series[0];
            double[] drawn = acceleration.Points.Select(p => p.YValues[0]).ToArray();
            // The span from point 10 to point 200 gives 190 drawn acceleration values.
            Assert.Equal(190, drawn.Length);
            NumericUpDown calibration = Priv.Get<NumericUpDown>(form, "numericUpDown1");
            // Setting 500 and then 2000 checks that the second value rescales the original
            // samples, not the ones already scaled with 500.
            calibration.Value = 500;
            calibration.Value = 2000;
            for (int i = 0; i < drawn.Length; i++)
                Assert.Equal((drawn[i] - 2000) * 9.8 / 2000, acceleration.Points[i].YValues[0], 9);
        }

        [Fact]
        public void Spectrum_OfAnEmptySpan_AddsNothing()
        {
            AddCurve("Tilt X");
            var tabs = Priv.Get<TabControl>(form, "superTabSpectrumAnalysys");
            Click("toolStripButton19_Click_1");
            double x = Curves[0].Points[299].XValue;
            // The span lies past the last sample and holds no points, so no spectrum tab is added.
            Main.ChartAreas[0].AxisX.ScaleView.Zoom(x + 0.01, x + 0.02);
            Priv.Call(form, "chart1_MouseUp", Main, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(1, tabs.TabCount);
        }

        [Fact]
        public void CurveMenu_WithoutASelectedCurve_ChangesNothing()
        {
            AddCurve("Tilt X");
            double raw = Curves[0].Points.Max(p => p.YValues[0]);
            // Index 15 names no curve, since only one is drawn, so neither the filter nor the
            // remove item may change curve 0.
            typeof(frmDemoDisplay).Assembly.GetTypes().First(t => t.FullName == "NSDemoDisplay.frmDemoDisplay+Variables").GetField("SeriesIndxToRemove").SetValue(null, 15);
            Click("CurveApplyFilter_Click");
            Click("CurveRemovetoolStripMenuItem1_Click");
            Assert.Equal(raw, Curves[0].Points.Max(p => p.YValues[0]));
        }

        [Fact]
        public void FilterOptions_OK_SetsTheTrendFilter()
        {
            Click("toolStripButton20_Click");
            // The dialog is found among the application's open forms; Single throws if the click
            // opened none or more than one.
            Form dialog = Application.OpenForms.OfType<filter_options>().Single();
            try
            {
                Priv.Get<RadioButton>(dialog, "rbFIR").Checked = true;
                Priv.Get<NumericUpDown>(dialog, "udCutOff").Value = 0.2m;
                Priv.Get<Button>(dialog, "btnOK").PerformClick();
                Assert.False(BrimeDex.Analysis.using_butterworth_filter);
                Assert.Equal(0.2, BrimeDex.Analysis.filter_cutting_freq_ratio);
            }
            finally
            {
                // These analysis settings are static, so they are reset to true and 0.1 after the
                // test, even when an assertion fails.
                BrimeDex.Analysis.using_butterworth_filter = true;
                BrimeDex.Analysis.filter_cutting_freq_ratio = 0.1;
                dialog.Dispose();
            }
        }
    }
}
