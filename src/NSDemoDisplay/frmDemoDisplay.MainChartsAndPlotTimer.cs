/*
 * Builds and drives the main plotting charts of the demo display form and handles the serial port,
 * update check and role-based visibility around them. create_new_main_chart builds a styled Chart
 * with one "Default" area, a hidden legend and fifteen line series, adds it to main_charts and
 * docks it in chat_panel; init_charts calls it once and sets up the report and spectrum charts.
 * PlotTimer_Tick keeps the port button in step with the port state, refreshes the sensor list and
 * quantity list, moves the time window forward and, for the local source, refills series from the
 * local database before each chart in main_charts is plotted. ProcessOpenClosePort enables
 * PlotTimer once the port opens, so plotting only starts after a successful open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using NSSerialTerminal;
using NSAllClasses;
using NSDemoDisplay;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        

            /// <summary>
            /// Creates one more main chart with a unique name, fixed styling, a "Default" area and
            /// legend, fifteen line series and the form's chart event handlers, then docks it in
            /// chat_panel. Every later step reads the chart back as the last entry of main_charts,
            /// so it relies on the Add below having already run.
            /// </summary>
            public void create_new_main_chart()
            {
                var new_chart = new Chart();
                // Names continue from the last chart rather than from the count: Substring(11)
                // skips the eleven characters of "main_chart_", so if the last chart is
                // "main_chart_4" the new one is "main_chart_5". This parse expects the last
                // chart's name to follow that pattern.
                if (main_charts.Count == 0)
                    new_chart.Name = "main_chart_0";
                else
                    new_chart.Name = "main_chart_" + ((int.Parse(main_charts[main_charts.Count() - 1].Name.Substring(11)) + 1).ToString());

                // Added before configuration so that main_charts[main_charts.Count - 1] in the
                // following lines refers to this new chart.
                main_charts.Add(new_chart);
           
                (main_charts[main_charts.Count - 1]).Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
                (main_charts[main_charts.Count - 1]).BackImageAlignment = ChartImageAlignmentStyle.Top;
                (main_charts[main_charts.Count - 1]).BackImageTransparentColor = System.Drawing.SystemColors.Control;
                (main_charts[main_charts.Count - 1]).BackImageWrapMode = ChartImageWrapMode.Scaled;
                (main_charts[main_charts.Count - 1]).BackSecondaryColor = System.Drawing.SystemColors.Control;
                (main_charts[main_charts.Count - 1]).BorderlineColor = Color.Black;
                (main_charts[main_charts.Count - 1]).BorderlineDashStyle = ChartDashStyle.Solid;
                (main_charts[main_charts.Count - 1]).BorderlineWidth = 2;
          
                // The area is named "Default"; every series below, reset_charts_y_scale and
                // remove_series_from_chart find it by that name, so renaming it breaks those
                // lookups.
                ChartArea chartArea1 = new ChartArea();
                // The 3D angles, perspective and lighting only apply when the area's 3D mode is
                // enabled, which this method does not turn on.
                chartArea1.Area3DStyle.Inclination = 40;
                chartArea1.Area3DStyle.IsClustered = true;
                chartArea1.Area3DStyle.IsRightAngleAxes = false;
                chartArea1.Area3DStyle.LightStyle = LightStyle.Realistic;
                chartArea1.Area3DStyle.Perspective = 9;
                chartArea1.Area3DStyle.Rotation = 25;
                chartArea1.Area3DStyle.WallWidth = 3;
                // Label auto-fit is switched off on all four axes so the bold 9-point labels keep
                // their size instead of being shrunk or rotated by the chart.
                chartArea1.AxisX.IsLabelAutoFit = false;
                chartArea1.AxisX.LabelStyle.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                // Color.FromArgb with four arguments takes alpha first, so these axis lines, grid
                // lines and border are dark gray at alpha 64 of 255, that is mostly transparent.
                chartArea1.AxisX.LineColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
                chartArea1.AxisX.LineDashStyle = ChartDashStyle.Dot;
                chartArea1.AxisX.LineWidth = 3;
                chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
                chartArea1.AxisX.TitleForeColor = Color.Maroon;
                chartArea1.AxisX2.IsLabelAutoFit = false;
                chartArea1.AxisX2.LabelStyle.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                chartArea1.AxisY.IsLabelAutoFit = false;
                chartArea1.AxisY.LabelStyle.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                chartArea1.AxisY.LineColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
                chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
                chartArea1.AxisY.TitleFont = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                chartArea1.AxisY2.IsLabelAutoFit = false;
                chartArea1.AxisY2.LabelStyle.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                chartArea1.AxisY2.TitleFont = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                chartArea1.BackColor = Color.Transparent;
                chartArea1.BackImageTransparentColor = Color.Transparent;
                chartArea1.BackSecondaryColor = Color.White;
                chartArea1.BorderColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
                chartArea1.BorderDashStyle = ChartDashStyle.Solid;
                // Enables the X cursor and drag selection so the user can mark a range along the
                // time axis with the mouse.
                chartArea1.CursorX.IsUserEnabled = true;
                chartArea1.CursorX.IsUserSelectionEnabled = true;
                chartArea1.Name = "Default";
                chartArea1.ShadowColor = Color.Transparent;
                (main_charts[main_charts.Count-1]).ChartAreas.Add(chartArea1);

                // legend 
                Legend legend1 = new Legend();
                // The legend is created disabled; it exists so that each series' Legend =
                // "Default" names a legend that is present in the chart.
                legend1.AutoFitMinFontSize = 6;
                legend1.BackColor = Color.Transparent;
                legend1.Docking = Docking.Top;
                legend1.Enabled = false;
                legend1.Font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point,  ((byte)(0)));
                legend1.IsTextAutoFit = false;
                legend1.Name = "Default";
                (main_charts[main_charts.Count - 1]).Legends.Add(legend1);
                (main_charts[main_charts.Count - 1]).Location = new Point(0, 42);
                (main_charts[main_charts.Count - 1]).Palette = ChartColorPalette.None;
               
                // Fifteen line series named Series1 to Series15, each with its own color and
                // marker; they are added in this order, so series index i is named "Series" plus
                // (i + 1).
                Series series1 = new Series();
                Series series2 = new Series();
                Series series3 = new Series();
                Series series4 = new Series();
                Series series5 = new Series();
                Series series6 = new Series();
                Series series7 = new Series();
                Series series8 = new Series();
                Series series9 = new Series();
                Series series10 = new Series();
                Series series11 = new Series();
                Series series12 = new Series();
                Series series13 = new Series();
                Series series14 = new Series();
                Series series15 = new Series();
                // Only series1 sets BorderColor, and only series2 sets ShadowOffset; the rest
                // differ only in color and marker style.
                series1.BorderColor = Color.Red;
                series1.ChartArea = "Default";
                series1.ChartType = SeriesChartType.Line;
                series1.Color = Color.Red;
                series1.Legend = "Default";
                series1.MarkerBorderColor = Color.Black;
                series1.MarkerColor = Color.Red;
                series1.MarkerSize = 3;
                series1.MarkerStyle = MarkerStyle.Circle;
                series1.Name = "Series1";
                series1.ShadowColor = Color.Transparent;
                series2.ChartArea = "Default";
                series2.ChartType = SeriesChartType.Line;
                series2.Color = Color.Blue;
                series2.Legend = "Default";
                series2.MarkerBorderColor = Color.Black;
                series2.MarkerColor = Color.Blue;
                series2.MarkerSize = 3;
                series2.MarkerStyle = MarkerStyle.Square;
                series2.Name = "Series2";
                series2.ShadowColor = Color.Transparent;
                series2.ShadowOffset = 2;
                series3.ChartArea = "Default";
                series3.ChartType = SeriesChartType.Line;
                series3.Color = Color.SpringGreen;
                series3.Legend = "Default";
                series3.MarkerBorderColor = Color.Black;
                series3.MarkerColor = Color.SpringGreen;
                series3.MarkerSize = 3;
                series3.MarkerStyle = MarkerStyle.Diamond;
                series3.Name = "Series3";
                series3.ShadowColor = Color.Transparent;
                series4.ChartArea = "Default";
                series4.ChartType = SeriesChartType.Line;
                series4.Color = Color.DeepPink;
                series4.Legend = "Default";
                series4.MarkerBorderColor = Color.Black;
                series4.MarkerColor = Color.DeepPink;
                series4.MarkerSize = 3;
                series4.MarkerStyle = MarkerStyle.Triangle;
                series4.Name = "Series4";
                series4.ShadowColor = Color.Transparent;
                series5.ChartArea = "Default";
                series5.ChartType = SeriesChartType.Line;
                series5.Color = Color.Black;
                series5.Legend = "Default";
                series5.MarkerBorderColor = Color.Black;
                series5.MarkerColor = Color.Black;
                series5.MarkerSize = 3;
                series5.MarkerStyle = MarkerStyle.Cross;
                series5.Name = "Series5";
                series5.ShadowColor = Color.Transparent;
                series6.ChartArea = "Default";
                series6.ChartType = SeriesChartType.Line;
                series6.Color = Color.Orange;
                series6.Legend = "Default";
                series6.MarkerBorderColor = Color.Black;
                series6.MarkerColor = Color.Orange;
                series6.MarkerSize = 3;
                series6.MarkerStyle = MarkerStyle.Star4;
                series6.Name = "Series6";
                series6.ShadowColor = Color.Transparent;
                series7.ChartArea = "Default";
                series7.ChartType = SeriesChartType.Line;
                series7.Color = Color.Gold;
                series7.Legend = "Default";
                series7.MarkerBorderColor = Color.Black;
                series7.MarkerColor = Color.Gold;
                series7.MarkerSize = 3;
                series7.MarkerStyle = MarkerStyle.Star5;
                series7.Name = "Series7";
                series7.ShadowColor = Color.Transparent;
                series8.ChartArea = "Default";
                series8.ChartType = SeriesChartType.Line;
                series8.Color = Color.Cyan;
                series8.Legend = "Default";
                series8.MarkerBorderColor = Color.Black;
                series8.MarkerColor = Color.Cyan;
                series8.MarkerSize = 3;
                series8.MarkerStyle = MarkerStyle.Star6;
                series8.Name = "Series8";
                series8.ShadowColor = Color.Transparent;
                series9.ChartArea = "Default";
                series9.ChartType = SeriesChartType.Line;
                series9.Color = Color.SkyBlue;
                series9.Legend = "Default";
                series9.MarkerBorderColor = Color.Black;
                series9.MarkerColor = Color.SkyBlue;
                series9.MarkerSize = 3;
                series9.MarkerStyle = MarkerStyle.Star6;
                series9.Name = "Series9";
                series9.ShadowColor = Color.Transparent;
                series10.ChartArea = "Default";
                series10.ChartType = SeriesChartType.Line;
                series10.Color = Color.DarkViolet;
                series10.Legend = "Default";
                series10.MarkerBorderColor = Color.Black;
                series10.MarkerColor = Color.DarkViolet;
                series10.MarkerSize = 3;
                series10.MarkerStyle = MarkerStyle.Star10;
                series10.Name = "Series10";
                series10.ShadowColor = Color.Transparent;
                series11.ChartArea = "Default";
                series11.ChartType = SeriesChartType.Line;
                // Series 11, 13, 14 and 15 take explicit RGB colors instead of named colors; the
                // three-argument FromArgb gives them full opacity.
                series11.Color = Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
                series11.Legend = "Default";
                series11.MarkerBorderColor = Color.Black;
                series11.MarkerColor = Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
                series11.MarkerSize = 3;
                series11.MarkerStyle = MarkerStyle.Star10;
                series11.Name = "Series11";
                series11.ShadowColor = Color.Transparent;
                series12.ChartArea = "Default";
                series12.ChartType = SeriesChartType.Line;
                series12.Color = Color.Olive;
                series12.Legend = "Default";
                series12.MarkerBorderColor = Color.Black;
                series12.MarkerColor = Color.Olive;
                series12.MarkerSize = 3;
                series12.MarkerStyle = MarkerStyle.Star10;
                series12.Name = "Series12";
                series12.ShadowColor = Color.Transparent;
                series13.ChartArea = "Default";
                series13.ChartType = SeriesChartType.Line;
                series13.Color = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
                series13.Legend = "Default";
                series13.MarkerBorderColor = Color.Black;
                series13.MarkerColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
                series13.MarkerSize = 3;
                series13.MarkerStyle = MarkerStyle.Star10;
                series13.Name = "Series13";
                series13.ShadowColor = Color.Transparent;
                series14.ChartArea = "Default";
                series14.ChartType = SeriesChartType.Line;
                series14.Color = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
                series14.Legend = "Default";
                series14.MarkerBorderColor = Color.Black;
                series14.MarkerColor = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
                series14.MarkerSize = 3;
                series14.MarkerStyle = MarkerStyle.Star10;
                series14.Name = "Series14";
                series14.ShadowColor = Color.Transparent;
                series15.ChartArea = "Default";
                series15.ChartType = SeriesChartType.Line;
                series15.Color = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
                series15.Legend = "Default";
                series15.MarkerBorderColor = Color.Black;
                series15.MarkerColor = Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
                series15.MarkerSize = 3;
                series15.MarkerStyle = MarkerStyle.Star10;
                series15.Name = "Series15";
                series15.ShadowColor = Color.Transparent; 
                (main_charts[main_charts.Count - 1]).Series.Add(series1);
                (main_charts[main_charts.Count - 1]).Series.Add(series2);
                (main_charts[main_charts.Count - 1]).Series.Add(series3);
                (main_charts[main_charts.Count - 1]).Series.Add(series4);
                (main_charts[main_charts.Count - 1]).Series.Add(series5);
                (main_charts[main_charts.Count - 1]).Series.Add(series6);
                (main_charts[main_charts.Count - 1]).Series.Add(series7);
                (main_charts[main_charts.Count - 1]).Series.Add(series8);
                (main_charts[main_charts.Count - 1]).Series.Add(series9);
                (main_charts[main_charts.Count - 1]).Series.Add(series10);
                (main_charts[main_charts.Count - 1]).Series.Add(series11);
                (main_charts[main_charts.Count - 1]).Series.Add(series12);
                (main_charts[main_charts.Count - 1]).Series.Add(series13);
                (main_charts[main_charts.Count - 1]).Series.Add(series14);
                (main_charts[main_charts.Count - 1]).Series.Add(series15);
                (main_charts[main_charts.Count - 1]).SuppressExceptions = true;
                (main_charts[main_charts.Count - 1]).TabIndex = 40;

                (main_charts[main_charts.Count - 1]).AnnotationPositionChanging += new EventHandler<AnnotationPositionChangingEventArgs>(chart1_AnnotationPositionChanging);
                (main_charts[main_charts.Count - 1]).Click += new EventHandler(chart1_Click);
                (main_charts[main_charts.Count - 1]).KeyDown += new KeyEventHandler(chart1_KeyDown_1);
                (main_charts[main_charts.Count - 1]).MouseMove += new MouseEventHandler(Chart1_MouseMove);
                (main_charts[main_charts.Count - 1]).MouseUp += new MouseEventHandler(chart1_MouseUp);

                // Passes the chart, its name and current size plus a two-element object array
                // whose slots are both null; here the chart is not yet docked, so Size is still
                // its initial size.
                graph_properties.chart_setup(new_chart, new_chart.Name, main_charts[main_charts.Count - 1].Size, new object[2]);
                // The chart becomes visible only once it is placed in chat_panel; docking to fill
                // is set after it has a parent.
                chat_panel.Controls.Add(main_charts[main_charts.Count - 1]);
                new_chart.Dock = DockStyle.Fill;

                (main_charts[main_charts.Count - 1]).Series.SuspendUpdates();
                                       
        }
        
        /// <summary>
        /// Resets the stored cursor coordinates, creates the first main chart, then configures the
        /// report chart and the spectrum comparison chart.
        /// </summary>
        private void init_charts()
        {
                Variables.CursorCordX = 0;
                Variables.CursorCordY = 0;

                // Called once here, so main_charts holds a single chart ("main_chart_0") after
                // startup unless create_new_main_chart is called again.
                create_new_main_chart();
                graph_properties.report_chart_setup(ReportChart);
                // The spectrum chart's Y title is chosen from chkbxLogdisplay at this moment
                // ("Magnitude (DB)" when checked, "Magnitude" otherwise); this call does not
                // change it later if the box is toggled.
                graph_properties.chart_setup(spectrum_analysis_chart, "CompareSpectrums", spectrum_analysis_chart.Size, new object[] { new BrimeDex.BrimeDexCharts.chart_area_params("CompareSpectrums",
                    System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto,
                    System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount,
                    "0.00e0", "0.00e0",
                    "Frequency (Hz)",
                    chkbxLogdisplay.Checked?"Magnitude (DB)":"Magnitude",-90,
                     AxisEnabled.False,
                    System.Drawing.Color.Black
                   ), null });

        }
        
        /// <summary>
        /// Restores automatic Y scaling on both the primary and secondary Y axes of the chart's
        /// "Default" area; NaN for Interval, Maximum and Minimum means the chart computes them from
        /// the data.
        /// </summary>
        private void reset_charts_y_scale(Chart chart_name)
        {
            chart_name.ChartAreas["Default"].AxisY.Interval = double.NaN;
            chart_name.ChartAreas["Default"].AxisY.Maximum = double.NaN;
            chart_name.ChartAreas["Default"].AxisY.Minimum = double.NaN;

            chart_name.ChartAreas["Default"].AxisY2.Interval = double.NaN;
            chart_name.ChartAreas["Default"].AxisY2.Maximum = double.NaN;
            chart_name.ChartAreas["Default"].AxisY2.Minimum = double.NaN;
            // The scale is recalculated and the chart refreshed at once, so the new range shows
            // without waiting for the next data change.
            chart_name.ChartAreas["Default"].RecalculateAxesScale();
            chart_name.Refresh();
        }
        /// <summary>
        /// Runs with a BackgroundWorker: fetches update information into the startup folder,
        /// updates the quantity bank, then compares the running assembly's file version with the
        /// second entry of the result.
        /// </summary>
        private void UpdateSetUpFileCheck(BackgroundWorker worker)
        {
                List<string> UpdateResult = UpdateMe.update.getUpdateInfo("http://updates.example/Software/BrimeDex/",
                    "UM.txt", Application.StartupPath + "\\", 1, worker);
                UpdateQuantityBank(worker);

                string MyCurrentVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(
                       System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
                // A null result skips the check; otherwise any difference in the version string,
                // older or newer, shows the balloon.
                if (UpdateResult != null && MyCurrentVersion != UpdateResult[1])
                {
                    // Invoke moves the balloon call onto the form's UI thread, since this method
                    // receives a worker and is run away from that thread; the tip shows for 4000
                    // ms.
                    Invoke((MethodInvoker)(() => notifyIcon1.ShowBalloonTip(4000, "New Updates Available!",
                    "Click here to download last version",ToolTipIcon.Info)));

                }
        }
       
        /// <summary>
        /// Grants extra controls by role: the fixed administrator user name (compared without case)
        /// sees the calculation controls and the registration menu; other users get only the
        /// registration menu, and only if one of their allowed sites has account type
        /// "Administrator".
        /// </summary>
        private void LoadAdminPrivilegesInDemoDisplay()
        {
            if (Constants.Account.USERNAME.Equals("Admin", StringComparison.OrdinalIgnoreCase))
            {
                lblCalculationResult.Visible = true;
                cmbxCalculation.Visible = true;
                registerationToolStripMenuItem.Enabled = true;
            }
            else
            {
                // Linear search that stops at the first site whose account type matches
                // "Administrator" ignoring case; Indx equals Count when none matches, including
                // when the list is empty.
                int Indx = 0;
                while (Indx < Constants.Account.AllowedSiteIDs.Count &&
                    !(Constants.Account.AllowedSiteIDs[Indx].AccountType.Equals("Administrator", StringComparison.OrdinalIgnoreCase)))
                {
                    Indx++;
                }
                if (Indx < Constants.Account.AllowedSiteIDs.Count)
                {
                    registerationToolStripMenuItem.Enabled = true;
                }
                else
                {
                    registerationToolStripMenuItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// When the software profile is set to motion detection only, hides the data, sensor,
        /// curve, time and filter panels, menu and play button and shows only the serial port
        /// group, moved and resized to a fixed spot, with the extra label and picture; otherwise
        /// only that label and picture are hidden.
        /// </summary>
        private void ChangeVisualConmponentInDemoDisplayIfNecessary()
        {
            if (NSSoftwareProfile.SoftwareProfile.Constants.OnlyMotionDetection == true)
            {
                gbSerialPort.Visible = true;
                gbDataSource.Visible = false;
                tcMainPanel.Visible = false;
                gbSensorList.Visible = false;
                gbCurve.Visible = false;
                gbTimeRange.Visible = false;
                gbDisplayFilter.Visible = false;
                menuStrip1.Visible = false;
                lblSignInOut.Visible = false;
                gbSerialPort.Location = new Point(59, 20);
                gbSerialPort.Size = new Size(150, 44);

                gbSiteSelection.Visible = false;
                btnPlayPause.Visible = false;
                lblTalraToText.Visible = true;
                pictureBox3.Visible = true;
            }
            else
            {
                pictureBox3.Visible = false;
                lblTalraToText.Visible = false;
            }
        }

        /// <summary>
        /// Hides the calculation result and selector again; the registration menu item is left as
        /// it is.
        /// </summary>
        private void VoidAdminPrivilegesInDemoDisplay()
        {
            lblCalculationResult.Visible = false;
            cmbxCalculation.Visible = false;
        }



        /// <summary>
        /// Disables both the server radio button and the matching menu item, so the server source
        /// cannot be chosen from either control.
        /// </summary>
        public void DisableServerRadio()
        {
            rbServer.Enabled = false;
            ServerToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Toggles the serial port through the terminal form and keeps the button text in step. The
        /// branch is chosen from the button text, so "&amp;Open" or "Open" means the port is
        /// treated as closed.
        /// </summary>
        public void ProcessOpenClosePort(object sender)
        {
            try
            {
                if (btnOpenClosePort.Text == "&Open" |
                    btnOpenClosePort.Text == "Open")
                {
                    // On a successful open, plotting starts (PlotTimer enabled), sensors are added
                    // to the list automatically, the SensorID column becomes read-only and the
                    // sensor list is refreshed with argument 0. On failure an error box is shown
                    // and nothing else changes.
                    bool ret = new_frmTerminal.FASerialPortOpenClose(sender, null);
                    if (ret == true)
                    {
                        btnOpenClosePort.Text = "&Close";
                        PlotTimer.Enabled = true;
                        AllClasses.DemoSensorList.AutomaticSensorAddToList = true;
                        dgSensorList.Columns["SensorID"].ReadOnly = true;
                        AutomaticUpdateSensorList(0);
                    }
                    else
                        MessageBox.Show(this, "Could not open the COM port. Most likely it is already in " +
                            "use, has been removed, or is unavailable.", "COM Port Unavalible", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // In the close branch the return value is not checked; the button text returns
                    // to "&Open" whatever the call reports, and the close branch changes nothing
                    // apart from this call and the button text.
                    bool ret = new_frmTerminal.FASerialPortOpenClose(sender, null);
                    btnOpenClosePort.Text = "&Open";
                }


            }
            catch (Exception ex)
            {
                // Any exception from the port call is shown in the status strip instead of being
                // raised to the caller.
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Toggles the port and then brings the terminal form forward; exceptions end up in the
        /// status strip.
        /// </summary>
        private void btnOpenClosePort_Click(object sender, EventArgs e)
        {

            try
            {
                ProcessOpenClosePort(sender);
                new_frmTerminal.Select();
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }


        }


        public void CreateMotionDetectionTabIfItDoesNotExist()
        { }

        /// <summary>
        /// Each tick keeps the port button in line with the actual port state, refreshes the sensor
        /// and quantity lists for the USB or local source, moves the time window to end now,
        /// refills local data when needed and plots every main chart.
        /// </summary>
        private void PlotTimer_Tick(object sender, EventArgs e)
        {
           

            // Contains("Open") matches both "Open" and "&Open", so either spelling is replaced
            // when the port is found open.
            if (frmTerminal.comport.IsOpen && btnOpenClosePort.Text.Contains("Open"))
                btnOpenClosePort.Text = "Close";
            // When the port has closed while the button still says close, the text is reset and a
            // 4000 ms error balloon is shown; it repeats on every tick until the button text no
            // longer contains "Close".
            if (!frmTerminal.comport.IsOpen && btnOpenClosePort.Text.Contains("Close"))
            {
                btnOpenClosePort.Text = "Open";
                this.notifyIcon2.Visible = true;
                notifyIcon2.ShowBalloonTip(
                     4000,
                    "Serial Port Issue!",
                     "Serial Communication Port Is Closed, Check USBSink Connection and Press Open Button Again!",
                      ToolTipIcon.Error);
            }

            // The flag is cleared after the message is posted, so the message is written once per
            // raised flag rather than on every tick.
            if (Constants.tltpFileOpen_Flag == true)
            {
                Constants.tltpFileOpen_Flag = false;
                tsslStatus.Text = "At least one log file is open which cannot be written.";
            }

            if (rbUSBSink.Checked | rblocal.Checked)
            {
                DateTime CurrTime = DateTime.Now;
                // Runs only on ticks whose wall-clock second is a multiple of five (0, 5, 10 ...);
                // if the timer ticks more than once a second, it can run several times in that
                // second.
                if (CurrTime.Second % 5 == 0) //we check each 5 seconds for update in database
                {
                    AutomaticUpdateSensorList(1);
                }

                ShowTheMaxRSTbottonIfNeeded();

                // Refreshes the quantity list for the sensor in the row of the first selected
                // cell, but only when sensors are listed, a cell is selected and column 1 of that
                // row has a value.
                if (SensorListToBeShown.Count > 0)
                {
                    // Only the first selected cell's row is used, and column 1 holds the hex
                    // sensor ID. After a reload the grid may have no selected cell at all.
                    if (dgSensorList.SelectedCells.Count > 0)
                        if (dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value != null)
                        {
                            // Column 1 holds the sensor ID in hexadecimal; it is turned into an
                            // index into the sensor list, and the quantity list is keyed by that
                            // sensor's DID.
                            string HexSensorID = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                            int Indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(HexSensorID);
                            // Only an index below the sensor list count is used; an index at or
                            // past the end skips the update.
                            if (Indx < AllClasses.DemoSensorList.Sensor.Count)
                            {
                                UpdateQuanitityListBox(AllClasses.DemoSensorList.Sensor[Indx].Info.DID);
                            }
                        }
                }
            } //update time windows


            // The window is kept in UTC: with udWindowSize at 30 and EndTime 10:00:30, BeginTime
            // is 10:00:00.
            DemoSeriesList.EndTime = DateTime.Now.ToUniversalTime();
            DemoSeriesList.WindowLenInSec = (UInt32)udWindowSize.Value;
            DemoSeriesList.BeginTime = DemoSeriesList.EndTime.ToUniversalTime().AddSeconds(-1 * DemoSeriesList.WindowLenInSec);
            if (Variables.SelectedDataSource == Constants.LOCAL_DATA_SOURCE)
            {
                // For the local data source the pickers show the window in local time, and the
                // chart window size is updated while clear_all_chart_series_anyway is true; the
                // flag is set back to false after the refill below.
                dateTimePickerFrom.Value = DemoSeriesList.BeginTime.ToLocalTime();
                dateTimePickerTo.Value = DemoSeriesList.EndTime.ToLocalTime();
                clear_all_chart_series_anyway = true;
                UpdateGraphWindowSize();


                DateTime CurrTime = DateTime.Now;
                // Refills run only on ticks whose second is a multiple of six (0, 6, 12 ...), so
                // the local database is read far less often than the chart is plotted.
                if (CurrTime.Second % 6 == 0)
                {
                    {
                        // For each of the MaxSeriesNum slots marked active, loads that series'
                        // sensor data for the picker range from the local SQL database, using the
                        // series' DID and data format.
                        for (int i = 0; i < Constants.MaxSeriesNum; i++)
                            if (DemoSeriesList.Series[i].Active == true)
                            {
                                uint SeriesNumericDid = DemoSeriesList.Series[i].SensorDID;
                                int Indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(SeriesNumericDid);

                                UInt32 SensorDataFormat = DemoSeriesList.Series[i].DataFormat;
                                NSDataBaseAccess.MyDataBaseAccess.FillDataForOneDeviceFromLocaSqlDataBase(
                                    SeriesNumericDid,
                                    dateTimePickerFrom.Value.ToUniversalTime(),
                                    dateTimePickerTo.Value.ToUniversalTime(),
                                    SensorDataFormat,
                                    0);
                            }
                    }
                }
                clear_all_chart_series_anyway = false;

            }

            // The pickers are set again for every source, this time from local now minus the
            // window length, so after the local branch they show the same window recomputed from
            // the current local time.
            dateTimePickerTo.Value = DateTime.Now;
            dateTimePickerFrom.Value = dateTimePickerTo.Value.AddSeconds(-1 * (UInt32)udWindowSize.Value);

          
            // Every chart in main_charts is passed to PlotIfActive on each tick, not only the
            // first one.
            for (int j = 0; j < main_charts.Count; j++)
            {
                DemoSeriesList.PlotIfActive(main_charts[j]);
            }
        }


        /// <summary>
        /// Clears a series' points by swapping it for a new empty series with the same name, area,
        /// color, marker style, labels and legend text, inserted at the same index so the order of
        /// series is kept. Type, legend and marker size are always reset to Line, "Default" and 3.
        /// </summary>
        public static void remove_series_from_chart(Chart ChartName, Int32 Series_Indx)
        {
            Series series0 = new Series();
            series0.ChartArea = ChartName.Series[Series_Indx].ChartArea;
            series0.ChartType = SeriesChartType.Line;
            series0.Color = ChartName.Series[Series_Indx].Color;
            series0.Legend = "Default";
            series0.MarkerBorderColor = ChartName.Series[Series_Indx].MarkerBorderColor;

            series0.MarkerColor = ChartName.Series[Series_Indx].MarkerColor;
            series0.MarkerSize = 3;
            series0.MarkerStyle = ChartName.Series[Series_Indx].MarkerStyle;
            series0.Name = ChartName.Series[Series_Indx].Name;
            series0.ShadowColor = Color.Transparent;

            series0.AxisLabel = ChartName.Series[Series_Indx].AxisLabel;
            series0.Label = ChartName.Series[Series_Indx].Label;
            series0.LegendText = ChartName.Series[Series_Indx].LegendText;

            // Remove happens before insert so that the new series, which has the same name, does
            // not clash with the old one in the collection.
            ChartName.Series.RemoveAt(Series_Indx);
            ChartName.Series.Insert(Series_Indx, series0);
        }


    }
}
