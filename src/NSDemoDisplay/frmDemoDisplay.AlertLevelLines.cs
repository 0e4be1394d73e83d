/*
 * Draws each alert level in lvlCollection on a chart as a horizontal line, labelled with its name
 * and value, on the first chart area's left or right Y axis. Before a line is added, that axis is
 * widened by whole grid intervals until the level is in view. MessageBoxWrapper keeps a static
 * flag that is false while a message box it opened is showing. The delegates share one signature
 * of a BackgroundWorker and a list of quantity data streams. AlertLevel holds the settings for one
 * line.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

using Ionic.Zip;

using System.ComponentModel;



namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        public partial class PlotLevels
        {
            /// <summary>
            /// The chart must have at least one chart area, since only ChartAreas[0] is used;
            /// lvlCollection is only read.
            /// </summary>
            public void refreshAlertLevels(System.Windows.Forms.DataVisualization.Charting.Chart chart)
            {


                double axisInterval;

                // Both axes are cleared first, so each call rebuilds the lines from lvlCollection
                // and repeated calls do not stack duplicates.
                chart.ChartAreas[0].AxisY.StripLines.Clear();
                chart.ChartAreas[0].AxisY2.StripLines.Clear();

                foreach (AlertLevel al in lvlCollection)
                {

                    System.Windows.Forms.DataVisualization.Charting.StripLine stripLine = new System.Windows.Forms.DataVisualization.Charting.StripLine();
                    // With Interval 0 and StripWidth 0 the strip is one line at IntervalOffset
                    // instead of a repeating band, so the visible mark is the 5-wide border.
                    stripLine.Interval = 0;
                    stripLine.IntervalOffset = al.level;

                    stripLine.BackColor = al.colorSetting;
                    stripLine.BorderColor = al.colorSetting;
                    
                    // Severity 1 gives a dashed line and 2 a dash-dot line; any other value keeps
                    // the strip line's default style.
                    switch (al.severity)
                    {
                        
                        case 1:     stripLine.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
                                    break;
                        case 2:     stripLine.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.DashDot;
                                    break;
                        default:    break;
                    }

                    stripLine.BorderWidth = 5;
                    stripLine.StripWidth = 0;
                    stripLine.ForeColor = System.Drawing.Color.Black;
                    // "G4" keeps four significant digits, so a level of 12.3456 is labelled
                    // "12.35".
                    stripLine.Text = al.name + "=" + al.level.ToString("G4");
                    
                    // An axis value other than 1 or 2 builds the strip line but adds it to neither
                    // axis.
                    if (1 == al.axis)
                    {
                        axisInterval = chart.ChartAreas[0].AxisY.Interval;

                        
                        // Step the maximum up by whole intervals until the level fits, so the grid
                        // stays aligned. The axisInterval > 0 test stops an endless loop when
                        // Interval is 0, which is also the chart's value for an automatic
                        // interval; then the axis is left as is.
                        while (axisInterval > 0 && chart.ChartAreas[0].AxisY.Maximum < al.level) //Exapnd axis to fit the line (Q)
                            chart.ChartAreas[0].AxisY.Maximum = chart.ChartAreas[0].AxisY.Maximum + axisInterval;
                        // Same stepping for the minimum: with minimum 0, interval 5 and level -7,
                        // the minimum goes to -5, then -10.
                        while (axisInterval > 0 && chart.ChartAreas[0].AxisY.Minimum > al.level)
                            chart.ChartAreas[0].AxisY.Minimum = chart.ChartAreas[0].AxisY.Minimum - axisInterval;


                        // Limits the grid to about ten divisions: for a range of 0 to 150 with
                        // interval 10, 15 > 10, so the interval becomes 15.
                        double range = chart.ChartAreas[0].AxisY.Maximum - chart.ChartAreas[0].AxisY.Minimum;
                        if ( axisInterval > 0 && range / axisInterval > 10 )
                            chart.ChartAreas[0].AxisY.Interval = range / 10;


                        chart.ChartAreas[0].AxisY.StripLines.Add(stripLine);

                    }
                    else
                    if (2 == al.axis)
                    {
                        // The right axis is handled the same way, using its own interval.
                        axisInterval = chart.ChartAreas[0].AxisY2.Interval;

                        while (axisInterval > 0 && chart.ChartAreas[0].AxisY2.Maximum < al.level) //Exapnd axis to fit the line (Q)
                            chart.ChartAreas[0].AxisY2.Maximum = chart.ChartAreas[0].AxisY2.Maximum + axisInterval;
                        while (axisInterval > 0 && chart.ChartAreas[0].AxisY2.Minimum > al.level)
                            chart.ChartAreas[0].AxisY2.Minimum = chart.ChartAreas[0].AxisY2.Minimum - axisInterval;


                        double range = chart.ChartAreas[0].AxisY2.Maximum - chart.ChartAreas[0].AxisY2.Minimum;
                        if (axisInterval > 0 && range / axisInterval > 10)
                            chart.ChartAreas[0].AxisY2.Interval = range / 10;


                        chart.ChartAreas[0].AxisY2.StripLines.Add(stripLine);
                    }
                }
            }
        }

        public static class MessageBoxWrapper
        {
            /// <summary>
            /// False only while Show is waiting on the modal box; as a static bool it also starts
            /// false until the first Show returns.
            /// </summary>
            public static bool IsNotOpen { get; set; }

            public static void Show(string messageBoxText)
            {
                IsNotOpen = false;
                MessageBox.Show(messageBoxText);
                IsNotOpen = true;
            }
        }

        //for async-----
        delegate void CrossPowerDensityPlotDelegate(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams);
        delegate void DynamiPlotDelegate(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams);
        delegate void ReconstructPlotDelegate(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams);
        delegate void AddChartToSuperTabpageDelegate(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams, System.Windows.Forms.DataVisualization.Charting.Chart scatter_chart);
        //---

        public struct AlertLevel
        {
            public string name;            
            /// <summary>
            /// Used as both the line's position in axis units and the value in its label.
            /// </summary>
            public double level;
            public System.Drawing.Color colorSetting;
            public int severity;
            public int axis; //left(1), right(2)
        }


        
    }


}
