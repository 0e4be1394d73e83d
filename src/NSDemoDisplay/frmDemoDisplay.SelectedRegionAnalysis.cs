/*
 * Handles a mouse release on the main chart by running an analysis on the part of the newest chart
 * in main_charts that is currently visible on its X axis. Three modes are checked in a fixed
 * order: the crosshair cursor, then a visible spectrum cursor image, then a visible power cursor
 * image. Each mode is switched off as it starts, so it applies to a single release. Both spectrum
 * modes narrow the first non-empty series to index bounds inside the view. They add a tab holding
 * a new chart, add a series to spectrum_analysis_chart, and have
 * Analysis.ReturnFFTofSelectedRegion fill both. The power mode instead fills the four series of
 * power_analysis_chart with an offset signal, two running sums and a derived product.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using Ionic.Zip;
using Task = System.Threading.Tasks.Task;
using BrimeDex;
using static BrimeDex.BrimeDexCharts;
namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        // This function creates an FFT chart for the selected region 
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // The three triggers are the crosshair cursor and the two cursor images; if none
                // is active there is nothing to analyse.
                if (!(spectrum_analysis_cursor_image.Visible || power_analysys_cursor_image.Visible || this.Cursor.Equals(Cursors.Cross)))
                    return;//no need to run if we are in singleview + cursor tool disabled.

                // Crosshair mode takes its FFT length N from the selection size rather than using
                // a fixed length.
                if (this.Cursor.Equals(Cursors.Cross))
                {
                    // Resetting the cursor first makes crosshair mode one-shot; once the cursor is
                    // no longer Cross, later releases skip this branch.
                    this.Cursor = Cursors.Default;
                    DateTime Start, End;
                    Start = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                    End = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                    int New_Start = 0, New_End = 0, i;
                    List<DataPointCollection> new_points = new List<DataPointCollection>();

                    // Series indices run up to Constants.MaxSeriesNum whatever the chart holds; an
                    // index past its series count throws, the catch below handles it, and the loop
                    // moves on. Only the first non-empty series is analysed, because the branch
                    // returns after it.
                    for (i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        try
                        {
                            if (main_charts[main_charts.Count - 1].Series[i].Points.Count > 0)
                            {
                                New_Start = 0;
                                New_End = main_charts[main_charts.Count - 1].Series[i].Points.Count - 1;

                                // Walks the bounds inward to the first and last points inside the
                                // current X view, where X values are OLE Automation dates in days.
                                // There is no bounds check, so a view with no points in it drives
                                // an index out of range and lands in the catch.
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue < main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue > main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum)
                                    --New_End;
                                // Skips a leading point whose X exceeds the next point's X by more
                                // than a day, for example 45002.0 followed by 45000.5. The end
                                // bound gets the same test against its previous point.
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue > 1)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue > 1)
                                    --New_End;
                                // Moves each bound off a run of equal X values, so the region
                                // starts and ends at a point with a distinct time stamp.
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue)
                                    --New_End;

                                // Collects consecutive X gaps inside the region. The loop stops at
                                // ix < New_End - 1, so the last gap taken is between New_End - 2
                                // and New_End - 1.
                                List<double> diffs = new List<double>();
                                for (int ix = New_Start; ix < New_End - 1; ix++)
                                {
                                    if ((main_charts[main_charts.Count - 1].Series[i].Points.Count - 1) > ix)
                                        diffs.Add(main_charts[main_charts.Count - 1].Series[i].Points[ix + 1].XValue - main_charts[main_charts.Count - 1].Series[i].Points[ix].XValue);
                                }
                                // With no gaps, which means a region of two points or fewer, the
                                // handler returns without adding a tab. The cursor has already
                                // been reset above.
                                if (diffs.Count == 0) return;
                                statistic.statistics st = new statistic.statistics(diffs.ToArray());
                                // Q2 of the gaps sets how close a neighbouring sample must be to
                                // count as part of the same stretch.
                                double Q2 = st.Q2();
                                // Widens the start leftward while the gap to the previous point is
                                // under 2 * Q2, stopping at index 0. For example, with Q2 = 0.0001
                                // a previous gap of 0.00015 pulls the start back one point, while
                                // a gap of 0.0003 stops it. This only runs when New_Start is above
                                // 1.
                                if (New_Start > 1)
                                    while ((main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_Start - 1].XValue) < 2 * Q2)
                                    {
                                        New_Start--;
                                        if (New_Start == 0)
                                            break;
                                    }
                                // The same widening is applied past the end. The loop stops at
                                // the last point.
                                if (New_End < main_charts[main_charts.Count - 1].Series[i].Points.Count - 1)
                                    while ((main_charts[main_charts.Count - 1].Series[i].Points[New_End + 1].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue) < 2 * Q2)
                                    {
                                        New_End++;
                                        if (New_End == main_charts[main_charts.Count - 1].Series[i].Points.Count - 1)
                                            break;
                                    }

                                // FFT_Point carries two target collections to the FFT call: the
                                // points of the new tab's chart and of the newest comparison
                                // series.
                                List<DataPointCollection> FFT_Point = new List<DataPointCollection>();
                                Chart spectrum_chart = new Chart();
                                // The tab title and series name are the widened region's first and
                                // last time stamps, in the current culture's default DateTime
                                // format.
                                string name = DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue).ToString() + " To " + DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue).ToString();
                                // The tab key is the tab count before the add, so keys run 0, 1, 2
                                // as tabs are added; the new page is then reached as the last tab.
                                superTabSpectrumAnalysys.TabPages.Add(superTabSpectrumAnalysys.TabCount.ToString(), name);
                                // The per-region chart is sized to the new tab page. Its Y title
                                // follows the log checkbox, so it matches the scale the FFT is
                                // asked to produce.
                                graph_properties.chart_setup(spectrum_chart, "spectrum_chart", new Size(superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Width, superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Height), new chart_area_params("spectrum_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, "e0", "e0", "Frequency", chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude", -30, AxisEnabled.False, Color.Gray), new chart_serie_params("spectrum_chart", name, SeriesChartType.Spline, Color.OrangeRed, 2, Color.OrangeRed, GradientStyle.VerticalCenter, 2, MarkerStyle.Circle, Color.OrangeRed, Color.Black));
                                // Recolours existing comparison series by index. Red is min(255,
                                // j*100) and blue works out to 255 for every j, so j = 0 gives
                                // (0,0,255), j = 1 gives (100,0,255), and j = 3 onward gives
                                // (255,0,255).
                                for (int j = 0; j < spectrum_analysis_chart.Series.Count; j++)
                                    spectrum_analysis_chart.Series[j].Color = Color.FromArgb(Math.Min(255, j * 100), 0, Math.Min(255, Math.Max(255, (j * 100) - 255)));
                                // Passing null for the area parameters leaves the comparison
                                // chart's area as it is. The code below treats the chart's last
                                // series as the one for this region.
                                graph_properties.chart_setup(spectrum_analysis_chart, "CompareSpectrums", spectrum_analysis_chart.Size, null, new chart_serie_params("CompareSpectrums", name, SeriesChartType.Spline, Color.OrangeRed, 2, Color.OrangeRed, GradientStyle.VerticalCenter, 2, MarkerStyle.Circle, Color.OrangeRed, Color.Black));
                                tabSpectrumAnalysys.Controls.Add(spectrum_chart);
                                // A WinForms control has a single parent, so this second Add moves
                                // the chart from tabSpectrumAnalysys onto the new tab page.
                                superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Controls.Add(spectrum_chart);
                                FFT_Point.Add(spectrum_chart.Series[spectrum_chart.Series.Count - 1].Points);
                                FFT_Point.Add(spectrum_analysis_chart.Series[spectrum_analysis_chart.Series.Count - 1].Points);
                                // N is the largest power of two not above the region's point
                                // count, because the cast truncates the logarithm. For example,
                                // New_Start = 10 and New_End = 1009 give 1000 points, log2 is
                                // about 9.97, so N = 512.
                                int N = (int)Math.Pow(2, (int)Math.Log((New_End - New_Start + 1), 2));
                                // On a false return, the tab and comparison series just created
                                // are taken back. If that leaves the comparison chart with no
                                // series, its area is set up afresh with the log-dependent Y
                                // title.
                                if (!Analysis.ReturnFFTofSelectedRegion(main_charts[main_charts.Count - 1].Series[i].Points, New_Start, New_End, FFT_Point, chkbxLogdisplay.Checked, N))
                                {
                                    superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Dispose();
                                    spectrum_analysis_chart.Series.Remove(spectrum_analysis_chart.Series[spectrum_analysis_chart.Series.Count - 1]);
                                    if (spectrum_analysis_chart.Series.Count == 0)
                                        graph_properties.chart_setup(spectrum_analysis_chart, "CompareSpectrums", spectrum_analysis_chart.Size, new chart_area_params("CompareSpectrums", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, "0.00e0", "0.00e0", "Frequency (Hz)", chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude", -90, AxisEnabled.False, Color.Black), null);
                                }
                                else
                                    spectrum_analysis_chart.ChartAreas["CompareSpectrums"].AxisY.Title = chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude";

                                // Shows the first spectrum sub-tab, switches the main panel to the
                                // spectrum page, then zooms the main chart back out before
                                // leaving.
                                superTabSpectrumAnalysys.SelectedIndex = 0;
                                tcMainPanel.SelectedTab = tabSpectrumAnalysys;
                                ZoomOut();
                                return;
                            }
                        }
                        catch
                        {
                            // Reached for any exception within one series, including the index out
                            // of range when i passes the chart's series count. The loop then tries
                            // the next index.
                            tsslStatus.Text = "Reached MaximumSize Number of Charts";
                        }
                    }
                }

                // Spectrum-cursor mode uses the same region narrowing as crosshair mode, but
                // without the gap-based widening and with a fixed FFT length.
                if (spectrum_analysis_cursor_image.Visible)
                {
                    spectrum_analysis_cursor_image.Visible = false;
                    DateTime Start, End;
                    Start = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                    End = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                    int New_Start = 0, New_End = 0, i;
                    List<DataPointCollection> new_points = new List<DataPointCollection>();
                    for (i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        try
                        {
                            if (main_charts[main_charts.Count - 1].Series[i].Points.Count > 0)
                            {
                                New_Start = 0;
                                New_End = main_charts[main_charts.Count - 1].Series[i].Points.Count - 1;

                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue < main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue > main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum)
                                    --New_End;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue > 1)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue > 1)
                                    --New_End;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue)
                                    ++New_Start;
                                while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue)
                                    --New_End;

                                // The tab, chart and comparison series are built as in crosshair
                                // mode, with the unwidened bounds used in the name.
                                List<DataPointCollection> FFT_Point = new List<DataPointCollection>();
                                Chart spectrum_chart = new Chart();
                                string name = DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue).ToString() + " To " + DateTime.FromOADate(main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue).ToString();
                                superTabSpectrumAnalysys.TabPages.Add(superTabSpectrumAnalysys.TabCount.ToString(), name);
                                graph_properties.chart_setup(spectrum_chart, "spectrum_chart", new Size(superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Width, superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Height), new chart_area_params("spectrum_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, "e0", "e0", "Frequency", chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude", -30, AxisEnabled.False, Color.Gray), new chart_serie_params("spectrum_chart", name, SeriesChartType.Spline, Color.OrangeRed, 2, Color.OrangeRed, GradientStyle.VerticalCenter, 2, MarkerStyle.Circle, Color.OrangeRed, Color.Black));
                                for (int j = 0; j < spectrum_analysis_chart.Series.Count; j++)
                                    spectrum_analysis_chart.Series[j].Color = Color.FromArgb(Math.Min(255, j * 100), 0, Math.Min(255, Math.Max(255, (j * 100) - 255)));
                                graph_properties.chart_setup(spectrum_analysis_chart, "CompareSpectrums", spectrum_analysis_chart.Size, null, new chart_serie_params("CompareSpectrums", name, SeriesChartType.Spline, Color.OrangeRed, 2, Color.OrangeRed, GradientStyle.VerticalCenter, 2, MarkerStyle.Circle, Color.OrangeRed, Color.Black));
                                tabSpectrumAnalysys.Controls.Add(spectrum_chart);
                                superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Controls.Add(spectrum_chart);
                                FFT_Point.Add(spectrum_chart.Series[spectrum_chart.Series.Count - 1].Points);
                                FFT_Point.Add(spectrum_analysis_chart.Series[spectrum_analysis_chart.Series.Count - 1].Points);
                                // The FFT length here is fixed at 128 whatever the region size.
                                if (!Analysis.ReturnFFTofSelectedRegion(main_charts[main_charts.Count - 1].Series[i].Points, New_Start, New_End, FFT_Point, chkbxLogdisplay.Checked, 128))
                                {
                                    superTabSpectrumAnalysys.TabPages[superTabSpectrumAnalysys.TabCount - 1].Dispose();
                                    spectrum_analysis_chart.Series.Remove(spectrum_analysis_chart.Series[spectrum_analysis_chart.Series.Count - 1]);
                                    if (spectrum_analysis_chart.Series.Count == 0)
                                        graph_properties.chart_setup(spectrum_analysis_chart, "CompareSpectrums", spectrum_analysis_chart.Size, new chart_area_params("CompareSpectrums", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, "0.00e0", "0.00e0", "Frequency (Hz)", chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude", -90, AxisEnabled.False, Color.Black), null);
                                }
                                else
                                    spectrum_analysis_chart.ChartAreas["CompareSpectrums"].AxisY.Title = chkbxLogdisplay.Checked ? "Magnitude (DB)" : "Magnitude";

                                superTabSpectrumAnalysys.SelectedIndex = 0;
                                tcMainPanel.SelectedTab = tabSpectrumAnalysys;
                                ZoomOut();
                                return;
                            }
                        }
                        catch
                        {
                            tsslStatus.Text = "Reached MaximumSize Number of Charts";
                        }
                    }
                }

                // Power mode has no per-series catch, so an exception from a missing series index
                // goes to the outer catch and ends the handler.
                if (power_analysys_cursor_image.Visible)
                {
                    power_analysys_cursor_image.Visible = false;
                    DateTime Start, End;
                    Start = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum);
                    End = DateTime.FromOADate(main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum);
                    int New_Start = 0, New_End = 0, i;

                    // Both display series take date-time X values, and both chart areas label
                    // their X axes down to the millisecond, rotated to vertical.
                    power_analysis_chart.Series[0].XValueType = ChartValueType.DateTime;
                    power_analysis_chart.Series[1].XValueType = ChartValueType.DateTime;
                    power_analysis_chart.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Milliseconds;
                    power_analysis_chart.ChartAreas[0].AxisX.LabelStyle.Format = "MM/dd/yyyy HH:mm:ss.FFF";
                    power_analysis_chart.ChartAreas[0].AxisX.LabelStyle.Angle = -90;
                    power_analysis_chart.ChartAreas[1].AxisX.IntervalType = DateTimeIntervalType.Milliseconds;
                    power_analysis_chart.ChartAreas[1].AxisX.LabelStyle.Format = "MM/dd/yyyy HH:mm:ss.FFF";
                    power_analysis_chart.ChartAreas[1].AxisX.LabelStyle.Angle = -90;
                    // Each non-empty series clears and refills the four power series, so once the
                    // loop completes the chart shows the last non-empty series.
                    for (i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if (main_charts[main_charts.Count - 1].Series[i].Points.Count > 0)
                        {
                            New_Start = 0;
                            New_End = main_charts[main_charts.Count - 1].Series[i].Points.Count - 1;

                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue < main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMinimum)
                                ++New_Start;
                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue > main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.ViewMaximum)
                                --New_End;
                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue > 1)
                                ++New_Start;
                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue - main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue > 1)
                                --New_End;
                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_Start].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_Start + 1].XValue)
                                ++New_Start;
                            while (main_charts[main_charts.Count - 1].Series[i].Points[New_End].XValue == main_charts[main_charts.Count - 1].Series[i].Points[New_End - 1].XValue)
                                --New_End;
                            power_analysis_chart.Series[0].Points.Clear();
                            power_analysis_chart.Series[1].Points.Clear();
                            power_analysis_chart.Series[2].Points.Clear();
                            power_analysis_chart.Series[3].Points.Clear();
                            power_calibration_applied = 0;
                            // Runs from New_Start up to New_End - 1, so the point at New_End is
                            // not included. Series 0 is the raw Y minus 1000.
                            for (int j = New_Start; j < New_End; j++)
                            {
                                power_analysis_chart.Series[0].Points.AddXY(main_charts[main_charts.Count - 1].Series[i].Points[j].XValue, main_charts[main_charts.Count - 1].Series[i].Points[j].YValues[0] - 1000);
                                // Series 1 is a running sum starting at 0; each step adds (y_j +
                                // y_{j-1} - 2000) * dx * 50, which is 100 times the trapezoid area
                                // of the offset signal with dx in days. For example, raw values
                                // 1002 and 1004 with dx = 0.001 add 6 * 0.001 * 50 = 0.3. Points[j
                                // - New_Start - 1] is the previous series 1 point, because series
                                // 1 starts at New_Start.
                                if (j > New_Start)
                                    power_analysis_chart.Series[1].Points.AddXY(main_charts[main_charts.Count - 1].Series[i].Points[j].XValue
                                        , power_analysis_chart.Series[1].Points[j - New_Start - 1].YValues[0] + ((main_charts[main_charts.Count - 1].Series[i].Points[j].YValues[0] + main_charts[main_charts.Count - 1].Series[i].Points[j - 1].YValues[0] - 2000) * (main_charts[main_charts.Count - 1].Series[i].Points[j].XValue - main_charts[main_charts.Count - 1].Series[i].Points[j - 1].XValue) * 1e1 * 5));
                                else
                                    power_analysis_chart.Series[1].Points.AddXY(main_charts[main_charts.Count - 1].Series[i].Points[j].XValue, 0);
                            }
                            // Series 2 starts as a copy of series 1. Series 3 is a running sum of
                            // consecutive series 2 pairs times dx * 5e4, which is 1e5 times the
                            // trapezoid area. It starts at 0 and shares the X values of series 0.
                            for (int j = 0; j < power_analysis_chart.Series[0].Points.Count; j++)
                            {
                                power_analysis_chart.Series[2].Points.AddXY(power_analysis_chart.Series[1].Points[j].XValue, power_analysis_chart.Series[1].Points[j].YValues[0]);
                                if (j > 0)
                                    power_analysis_chart.Series[3].Points.AddXY(power_analysis_chart.Series[0].Points[j].XValue, power_analysis_chart.Series[3].Points[j - 1].YValues[0] + ((power_analysis_chart.Series[2].Points[j].YValues[0] + power_analysis_chart.Series[2].Points[j - 1].YValues[0]) * (power_analysis_chart.Series[2].Points[j].XValue - power_analysis_chart.Series[2].Points[j - 1].XValue) * 1e4 * 5));
                                else
                                    power_analysis_chart.Series[3].Points.AddXY(power_analysis_chart.Series[2].Points[j].XValue, 0);
                            }
                            // Series 2 is rebuilt from index 1, so it has one point fewer than
                            // series 0. Each value is the series 0 value times the slope of series
                            // 3 times 2e-7. Since dx cancels, this equals y0_j * (s1_j + s1_{j-1})
                            // * 0.01; for example, 3 * (10 + 20) * 0.01 = 0.9. Two equal X values
                            // make the slope 0/0, which is NaN rather than an exception.
                            power_analysis_chart.Series[2].Points.Clear();
                            for (int j = 1; j < power_analysis_chart.Series[0].Points.Count; j++)
                            {
                                power_analysis_chart.Series[2].Points.AddXY(power_analysis_chart.Series[0].Points[j].XValue, power_analysis_chart.Series[0].Points[j].YValues[0] * ((power_analysis_chart.Series[3].Points[j].YValues[0] - power_analysis_chart.Series[3].Points[j - 1].YValues[0]) * 2e-7 / (power_analysis_chart.Series[3].Points[j].XValue - power_analysis_chart.Series[3].Points[j - 1].XValue)));
                            }
                            // Switches the main panel to the power page after each processed
                            // series.
                            tcMainPanel.SelectedTab = PowerAnalysis;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes the branches, including one from the power branch, is
                // shown in the status strip.
                tsslStatus.Text = ex.Message;
                this.Cursor = Cursors.Default;//Default mouse cursor.
            }
            // Reached only on paths that do not return inside the try; the successful spectrum
            // paths return before it.
            this.Cursor = Cursors.Default;//Default mouse cursor.
        }
    }
}
