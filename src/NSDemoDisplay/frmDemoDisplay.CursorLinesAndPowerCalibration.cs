/*
 * Adds draggable dashed cursor lines to the newest chart in main_charts, removes them again,
 * recalibrates the power chart and rebuilds its derived series, switches the newest chart into
 * mouse zoom mode, and deletes checked rows from the imported-streams grid. The cursor handlers
 * read the series chosen by frmDemoDisplay.Variables.SeriesIndxToRemove, and the line colour is
 * taken from that series. The calibration handler relies on power_calibration_applied to carry the
 * last applied value from one change to the next. Most handlers catch any exception and show its
 * message in tsslStatus rather than letting it escape the event.
 */
using NSAllClasses;
using BrimeDex;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static NSDemoDisplay.frmDemoDisplay;
using Annotation = System.Windows.Forms.DataVisualization.Charting.Annotation;
using DataGridView = System.Windows.Forms.DataGridView;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
        : Form
    {
        #region members

        /// <summary>
        ///     Verticall line curosr
        /// </summary>
        private void verticalToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Every cursor handler acts on main_charts[main_charts.Count - 1], the last chart
                // in the list. An empty list throws here, and the catch block shows that message
                // in the status bar.
                VerticalLineAnnotation VerticalLineAnnotation1 = new VerticalLineAnnotation();

                // you can also specify string name of axis like "ChartArea1\X"
                VerticalLineAnnotation1.AxisX = main_charts[main_charts.Count - 1].ChartAreas[0].AxisX;
                // The vertical line is bound to the primary Y axis, whichever axis the selected
                // series uses.
                VerticalLineAnnotation1.AxisY = main_charts[main_charts.Count - 1].ChartAreas[0].AxisY;
                VerticalLineAnnotation1.IsSizeAlwaysRelative =
                    false; // it freesize and positioning in plot's units, not of chart. In all neccessary cases this property must be always false, almost exceptions
                // The line starts halfway across the current axis range. For example, Minimum 10
                // and Maximum 20 put it at 15.
                VerticalLineAnnotation1.AnchorX = (main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.Minimum +
                                                   main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.Maximum) / 2;
                VerticalLineAnnotation1.X = VerticalLineAnnotation1.AnchorX;
                // IsInfinitive stretches the line across the whole chart area, so only its X
                // position matters.
                VerticalLineAnnotation1.IsInfinitive = true;
                VerticalLineAnnotation1.ClipToChartArea =   main_charts[main_charts.Count - 1].ChartAreas[0].Name;
                // The cursor takes the colour of the selected series, so each line can be matched
                // to its trace.
                VerticalLineAnnotation1.LineColor       =   main_charts[main_charts.Count - 1].Series[frmDemoDisplay.Variables.SeriesIndxToRemove].Color;
                VerticalLineAnnotation1.LineWidth       =   3;
                VerticalLineAnnotation1.LineDashStyle   =   ChartDashStyle.Dash;
                VerticalLineAnnotation1.AllowAnchorMoving = true;
                VerticalLineAnnotation1.AllowMoving       = true;
                // The anchor is read as an OLE Automation date, so the status shows a date and
                // time. This only makes sense when the X values are dates.
                tsslStatus.Text                           = "X = " + DateTime.FromOADate(VerticalLineAnnotation1.AnchorX).ToString();
                // Each click adds another annotation. Earlier cursors stay until
                // removeToolStripMenuItem_Click clears them.
                main_charts[main_charts.Count - 1].Annotations.Add(VerticalLineAnnotation1);
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
            }
        }

        /// <summary>
        ///     Horizontal line curosr
        /// </summary>
        private void horizontalLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The line is placed at the mean of the first Y value of every point in the selected
            // series. A series with no points makes Average throw, which lands in the catch block.
            try
            {
                // create annotation
                double averageY =
                    main_charts[main_charts.Count - 1].Series[frmDemoDisplay.Variables.SeriesIndxToRemove].Points.Average(p => p.YValues[0]);

                HorizontalLineAnnotation HorizontalLineAnnotation1 = new HorizontalLineAnnotation();

                // you can also specify string name of axis like "ChartArea1\X"
                HorizontalLineAnnotation1.AxisX = main_charts[main_charts.Count - 1].ChartAreas[0].AxisX;
                // The Y axis follows the series' LeftAxis and RightAxis flags. These are checked
                // in this order, so when both are set the right axis (AxisY2) wins.
                if (DemoSeriesList.Series[frmDemoDisplay.Variables.SeriesIndxToRemove].LeftAxis)
                {
                    HorizontalLineAnnotation1.AxisY = main_charts[main_charts.Count - 1].ChartAreas[0].AxisY;
                }

                if (DemoSeriesList.Series[frmDemoDisplay.Variables.SeriesIndxToRemove].RightAxis)
                {
                    HorizontalLineAnnotation1.AxisY = main_charts[main_charts.Count - 1].ChartAreas[0].AxisY2;
                }

                HorizontalLineAnnotation1.IsSizeAlwaysRelative =
                    false; // it freesize and positioning in plot's units, not of chart. In all neccessary cases this property must be always false, almost exceptions
                // AnchorY is in units of the chosen Y axis because IsSizeAlwaysRelative is false,
                // so the average lands at the matching height.
                HorizontalLineAnnotation1.AnchorY      = averageY;
                HorizontalLineAnnotation1.Y            = HorizontalLineAnnotation1.AnchorY;
                HorizontalLineAnnotation1.IsInfinitive = true;
                HorizontalLineAnnotation1.ClipToChartArea =
                    main_charts[main_charts.Count - 1].ChartAreas[0].Name; // do not forget, freesized annotation MUST be clipped
                HorizontalLineAnnotation1.LineColor = main_charts[main_charts.Count - 1]
                                                             .Series[frmDemoDisplay.Variables.SeriesIndxToRemove].Color;
                HorizontalLineAnnotation1.LineWidth       = 3;
                HorizontalLineAnnotation1.LineDashStyle   = ChartDashStyle.Dash;
                HorizontalLineAnnotation1.AllowAnchorMoving = true;
                HorizontalLineAnnotation1.AllowMoving       = true;
                // The "0.###" format keeps at most three decimals. For example, 12.34567 is shown
                // as "Y = 12.346".
                tsslStatus.Text                             = "Y = " + HorizontalLineAnnotation1.AnchorY.ToString("0.###");
                main_charts[main_charts.Count - 1].Annotations.Add(HorizontalLineAnnotation1);
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
            }
        }


        /// <summary>
        ///     Remove the curosr from the chart
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears every annotation on the newest chart at once, vertical and horizontal
                // cursors alike. Individual cursors cannot be removed one by one.
                main_charts[main_charts.Count - 1].Annotations.Clear();
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
            }
        }

        #endregion


        private void toolStripButton24_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///     The calibration value applied to Series[0] of the power chart; 0 while its samples
        ///     are as the power tool drew them.
        /// </summary>
        private double power_calibration_applied = 0;

        /// <summary>
        ///     Set the calibration value
        /// </summary>

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Each sample y of Series[0] becomes (y - v) * 9.8 / v, where v is the control value.
            // For example, y = 12 and v = 10 give 1.96. Undoing with the old value c gives 1.96 *
            // 10 / 9.8 + 10 = 12, which returns the raw sample. Repeated changes therefore never
            // compound.
            for (int i = 0; i < power_analysis_chart.Series[0].Points.Count; i++)
            {
                // A calibration applied before is undone first, so each value starts from the
                // samples as the power tool drew them.
                if (power_calibration_applied != 0)
                    power_analysis_chart.Series[0].Points[i].YValues[0] = power_analysis_chart.Series[0].Points[i].YValues[0] * power_calibration_applied / 9.8 + power_calibration_applied;
                // v is converted from decimal to double. A v of 0 is stored as 0 in
                // power_calibration_applied, so the next change skips the undo step.
                power_analysis_chart.Series[0].Points[i].YValues[0] -= (double)numericUpDown1.Value;
                power_analysis_chart.Series[0].Points[i].YValues[0] *= 9.8 / (double)numericUpDown1.Value;
                // Series[1] is a running sum over Series[0] using the trapezoid form (a[i] +
                // a[i-1]) * dx * 50000. For example, a = 1 then 3 with dx = 0.00001 adds 4 *
                // 0.00001 * 50000 = 2. Point 0 of Series[1] is not rewritten. Series[1] needs at
                // least as many points as Series[0].
                if (i > 0)
                {
                    // This line needs Series[0][i - 1] already recalibrated, which the previous
                    // pass of the same loop guarantees. Moving this sum into a separate loop that
                    // runs before the calibration would mix raw and calibrated values.
                    power_analysis_chart.Series[1].Points[i].YValues[0] = power_analysis_chart.Series[1].Points[i - 1].YValues[0] +
                                                                          (power_analysis_chart.Series[0].Points[i].YValues[0] +
                                                                           power_analysis_chart.Series[0].Points[i - 1].YValues[0]) *
                                                                          (power_analysis_chart.Series[0].Points[i].XValue - power_analysis_chart.Series[0].Points[i - 1].XValue) *
                                                                          50000;
                }
            }

            // Saved only after the loop, so the undo step above always uses the value from the
            // previous change.
            power_calibration_applied = (double)numericUpDown1.Value;

            // Series[2] and Series[3] are emptied and rebuilt from scratch on each change. They
            // are never patched in place like Series[0] and Series[1].
            power_analysis_chart.Series[2].Points.Clear();
            power_analysis_chart.Series[3].Points.Clear();

            for (int i = 0; i < power_analysis_chart.Series[0].Points.Count; i++)
            {
                // Each Series[2] point is the Series[1] value times (9.8 + the calibrated
                // Series[0] value), at the same X.
                power_analysis_chart.Series[2].Points.AddXY(power_analysis_chart.Series[1].Points[i].XValue,
                                                            power_analysis_chart.Series[1].Points[i].YValues[0] *
                                                            (9.8 + power_analysis_chart.Series[0].Points[i].YValues[0]));

                if (i > 0)
                {
                    // Series[3] is a running trapezoid sum of Series[1], using the same 50000
                    // factor as Series[1]. It takes its X from the Series[2] point just added.
                    power_analysis_chart.Series[3].Points.AddXY(power_analysis_chart.Series[2].Points[i].XValue,
                                                                power_analysis_chart.Series[3].Points[i - 1].YValues[0] +
                                                                (power_analysis_chart.Series[1].Points[i].YValues[0] +
                                                                 power_analysis_chart.Series[1].Points[i - 1].YValues[0]) *
                                                                (power_analysis_chart.Series[1].Points[i].XValue - power_analysis_chart.Series[1].Points[i - 1].XValue) *
                                                                50000);
                }
                else
                {
                    // The running sum starts at zero on the first sample.
                    power_analysis_chart.Series[3].Points.AddXY(power_analysis_chart.Series[1].Points[i].XValue, 0);
                }
            }

            // Both chart areas are rescaled because the rewritten values can fall outside the
            // previous axis ranges.
            power_analysis_chart.ChartAreas[0].RecalculateAxesScale();
            power_analysis_chart.ChartAreas[1].RecalculateAxesScale();
        }


        private void power_accel_Click(object sender, EventArgs e)
        {
            try
            {
                // The zoom-in button is disabled while this mode is on and zoom-out is enabled, so
                // the user can leave the zoomed view.
                tsbSpectrumAnalysis.ImageScaling   =  ToolStripItemImageScaling.SizeToFit;
                power_analysys_cursor_image.Visible = true;

                tsbZoomIn.Enabled  = false;
                tsbZoomOut.Enabled = true;

                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.Zoomable                  =  true;
                // The X view cannot be zoomed below 2 seconds, and small scroll steps are also
                // counted in seconds.
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.MinSize                   =  2;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.MinSizeType               =  DateTimeIntervalType.Seconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType    =  DateTimeIntervalType.Seconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType        =  DateTimeIntervalType.Seconds;
                // The X cursor snaps in steps of 0.0005 milliseconds. Enabling user selection lets
                // a mouse drag pick the range to zoom.
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IntervalType                      =  DateTimeIntervalType.Milliseconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.Interval                          =  0.0005;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IsUserEnabled                     = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IsUserSelectionEnabled            = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScrollBar.IsPositionedInside        = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable                  = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollMinSize        = 0.01;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollSize           = 0.01;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled                     = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled            = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside        = true;

                //Left Y Axis
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable             = true;
                // The Y cursor interval of 0.0001 is set only here. The other assignments in these
                // two blocks repeat values already set above, so the end state does not change.
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.Interval                     = 0.0001;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled                = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled       = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside   = true;

                //Right Y Axis
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled                       = true;
                // Only the primary AxisY and CursorY are configured in this block.
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled              = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable                    = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside          = true;
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
            }
        }


        private void remove_selected_rows_Click(object sender, EventArgs e)
        {
            try
            {
                // The scan restarts from row 0 after every removal, because removing a row shifts
                // the indices of every row after it. For example, with rows 1 and 2 checked, the
                // first pass removes row 1, the old row 2 becomes row 1 and goes on the second
                // pass, and a third pass finds nothing and ends the loop.
                bool rowRemoved = true;
                while (rowRemoved)
                {
                    rowRemoved = false;
                    for (int i = 0; i < dgImportedStreams.RowCount; i++)
                    {
                        // Column 0 holds the check box. A cell whose Value is null throws here,
                        // which stops the removal part way and reports the message.
                        if (dgImportedStreams.Rows[i].Cells[0].Value.Equals(true))
                        {
                            // The stream list and the grid rows are removed at the same index,
                            // which keeps them aligned only while both stay in the same order.
                            All_Streams_to_process.RemoveAt(i);
                            dgImportedStreams.Rows.RemoveAt(i);
                            rowRemoved = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure resets the form cursor to the default arrow as well as showing the
                // message.
                tsslStatus.Text = exception.Message;
                Cursor          = Cursors.Default;
            }
        }

        private void options_Click(object sender, EventArgs e)
        {
            try
            {
                // Show is non-modal, so each click opens another independent options window and
                // this form stays usable.
                OptionsForStatisticalAnalysis Form = new OptionsForStatisticalAnalysis();
                Form.Show();
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
                Cursor          = Cursors.Default;
            }
        }

        private void button1_Click_3(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the same options window as options_Click, with the same error handling.
                OptionsForStatisticalAnalysis Form = new OptionsForStatisticalAnalysis();
                Form.Show();
            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
                Cursor          = Cursors.Default;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButton19_Click_1(object sender, EventArgs e)
        {
            try
            {
                // This handler sets the same zoom and cursor settings on the newest chart as
                // power_accel_Click. The only difference is that it shows
                // spectrum_analysis_cursor_image instead of the power cursor image.
                tsbSpectrumAnalysis.ImageScaling        =  ToolStripItemImageScaling.SizeToFit;
                spectrum_analysis_cursor_image.Visible  = true;

                tsbZoomIn.Enabled  = false;
                tsbZoomOut.Enabled = true;

                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.Zoomable                    =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.MinSize                     =  2;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.MinSizeType                 =  DateTimeIntervalType.Seconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType      =  DateTimeIntervalType.Seconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType          =  DateTimeIntervalType.Seconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IntervalType                        =  DateTimeIntervalType.Milliseconds;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.Interval                            =  0.0005;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IsUserEnabled                       =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorX.IsUserSelectionEnabled              =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisX.ScrollBar.IsPositionedInside          =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable                    =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollMinSize          =  0.01;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.SmallScrollSize             =  0.01;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled                       =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled              =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside          =  true;

                //Left Y Axis
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable           = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.Interval                   = 0.0001;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled              = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled     = true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;

                //Right Y Axis
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserEnabled               =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].CursorY.IsUserSelectionEnabled      =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScaleView.Zoomable            =  true;
                main_charts[main_charts.Count - 1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside  =  true;

            }
            catch (Exception exception)
            {
                tsslStatus.Text = exception.Message;
                Cursor          = Cursors.Default;
            }
        }
    }
}
