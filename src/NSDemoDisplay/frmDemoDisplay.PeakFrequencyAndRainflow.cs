/*
 * Plots one sensor's peak frequency over time from DFTs of database data, and fetches and charts a
 * rainflow cycle histogram from a web service. It also hosts the sensor-list menu handlers
 * (properties dialog, XML import and export), the axis tick controls, and helpers that hand-draw
 * 3D-projected series in a PostPaint handler. The peak plot walks the From/To range in fixed
 * slices: it loads each slice into the sensor list, reads the stream back, transforms it, and adds
 * one chart point per transform. The rainflow path validates the chosen quantities and sensor,
 * awaits the remote call, parses its text lines into a DataTable and binds a column chart. State
 * is shared through DemoSensorList, DemoSeriesList, main_charts and the form's controls, and most
 * handlers wrap their work in a pair of CursorStatusUpdate calls for the busy cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Data;
using AForge.Math;
using System.IO.Compression;
using NSDataBaseAccess;
using static NSAllClasses.AllClasses;


namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {

        /// <summary>
        /// Builds a new peak-frequency line chart for the first selected sensor and the quantity
        /// chosen in the grid, placing it in splitContainer12.Panel2. The chart grows slice by
        /// slice while the loop below runs.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            // Removes the chart from any earlier click, so the panel holds one chart at a time.
            splitContainer12.Panel2.Controls.Clear();
            int slice_minutes;
            // slice_minutes is the slice length in minutes. It is one peak-search window, and 1440 is one
            // day. Example: index 7 gives 7*1440 = 10080 minutes, one week. Any index not listed,
            // including -1 for no selection, falls back to 6 minutes.
            switch (comboBoxTimeFrame.SelectedIndex)
            {
                case 0:
                    slice_minutes = 15;
                    break;
                case 1:
                    slice_minutes = 30;
                    break;
                case 2:
                    slice_minutes = 60;
                    break;
                case 3:
                    slice_minutes = 240;
                    break;
                case 4:
                    slice_minutes = 360;
                    break;
                case 5:
                    slice_minutes = 720;
                    break;
                case 6:
                    slice_minutes = 1440;
                    break;
                case 7:
                    slice_minutes = 7 * 1440;
                    break;
                case 8:
                    slice_minutes = 2 * 7 * 1440;
                    break;
                case 9:
                    slice_minutes = 30 * 1440;
                    break;
                case 10:
                    slice_minutes = 3 * 30 * 1440;
                    break;
                case 11:
                    slice_minutes = 6 * 30 * 1440;
                    break;
                case 12:
                    slice_minutes = 365 * 1440;
                    break;
                default:
                    slice_minutes = 6;
                    break;
            }
            

            // The band edges and the minimum DFT length are read from their boxes below.
            double number;
            // The TryParse calls only validate the three boxes; the parsed values are discarded
            // and the boxes are converted again with Convert where they are used.
            short length;
            if (!double.TryParse(maskedTextBoxMinFreq.Text, out number) || !double.TryParse(maskedTextBoxMaxFreq.Text, out number) || !short.TryParse(maskedTextBoxMinDFTLen.Text, out length))
            {
                MessageBox.Show("Please enter numbers for the frequency band and the minimum DFT length!");
                return;
            }

            //start the busy cursor
            CursorStatusUpdate();
            
            //find the sensor first
           List<string> SensorSelectedID = GetDataGridSensorID_new();
           // Only the first selected sensor is plotted.
           if (SensorSelectedID.Count == 0)
           {
               MessageBox.Show("Please select a device in the Sensor List!");
               // The second call undoes the busy cursor started above, since this path returns
               // before the one at the end.
               CursorStatusUpdate();
               return;
           }
           int SensorSelectedIndx = DemoSensorList.GetSensorIndxFromHexID(SensorSelectedID[0]);

            // When the index is not below Sensor.Count nothing is plotted, but the busy cursor is
            // still ended at the bottom.
            if (SensorSelectedIndx < DemoSensorList.Sensor.Count)
            {
                DeviceClass dev = DemoSensorList.Sensor[SensorSelectedIndx];
                // DF is the data-format code of the quantity chosen in the grid, and plotting goes
                // ahead only if this device records it.
                uint DF = QuantityBank.GetQuantityDataFormatFromName(this.GetDataGridQuantity());

                if (dev.DoesThisQuantityExist(DF))
                {
                    Chart chart = new Chart();
                    chart.Dock = DockStyle.Fill;
                    graph_properties.chart_setup(chart, "Time Series", chart.Size,
                        new BrimeDex.BrimeDexCharts.chart_area_params("Time Series", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount, "MM-dd-yyyy HH:mm:ss", "0.000", "Time", "PeakFreq(Hz) " + dev.Info.CustomizedDeviceName, -90, AxisEnabled.False, Color.Black),
                        null);
                    // Clearing the series leaves the chart with only the one series added next.
                    // The area is renamed to the same string the series names as its ChartArea, so
                    // the two strings must stay equal.
                    chart.Series.Clear();

                    chart.ChartAreas.Last().Name = "PeakFreq(Hz) " + dev.Info.CustomizedDeviceName;
                    chart.Series.Add(new Series());
                    chart.Series.Last().ChartArea = "PeakFreq(Hz) " + dev.Info.CustomizedDeviceName;
                    chart.Series.Last().ChartType = SeriesChartType.Line;
                    chart.Series.Last().MarkerStyle = MarkerStyle.Circle;
                    chart.Series.Last().MarkerSize = 3;
                    chart.Series.Last().MarkerBorderWidth = 1;
                    chart.Series.Last().BorderWidth = 1;
                    chart.Series.Last().XValueType = ChartValueType.DateTime;
                    chart.Series.Last().MarkerColor = Color.Black;
                    chart.Series.Last().BorderColor = Color.Black;
                    chart.Series.Last().Color = Color.OrangeRed;

                    // Sets the X axis interval, label format and vertical label angle on the last
                    // area after setup.
                    chart.ChartAreas.Last().AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
                    chart.ChartAreas.Last().AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
                    chart.ChartAreas.Last().AxisX.LabelStyle.Format = "MM-dd-yyyy HH:mm:ss";
                    chart.ChartAreas.Last().AxisX.LabelStyle.Angle = -90;

                    // Asks the chart to swallow rendering exceptions where it can instead of
                    // throwing them.
                    chart.SuppressExceptions = true;

                    // The chart is added to the panel before the loop, so each chart.Update below
                    // can show the points gathered so far.
                    splitContainer12.Panel2.Controls.Add(chart);

                    // The window walks in UTC steps of slice_minutes minutes from the From picker. A
                    // slice may run past the To picker, because only its start is checked against
                    // it.
                    DateTime Timestart = dateTimePickerFrom.Value.ToUniversalTime();
                    // TimeStop always stays exactly slice_minutes minutes after Timestart, since both
                    // move by the same amount at the end of each pass.
                    DateTime TimeStop = Timestart.AddMinutes(slice_minutes);
                    while (Timestart < dateTimePickerTo.Value.ToUniversalTime()){
                        // Both lists are rebuilt for every slice, so the indices in the plot loop
                        // refer to this slice alone.
                        List<double> Peaks = new List<double>();
                        List<DateTime> PeaksTime = new List<DateTime>();


                        // When the fill call returns false, the slice adds no points, but the
                        // window still advances below.
                        if (LocalFillDataForOneDeviceFromDataBase(dev.Info.DID, Timestart, TimeStop, DF)){
                            // The stream is read back from DemoSensorList after the fill call, so
                            // that call has to run first.
                            QuantityDataStream CompleteStream = DemoSensorList.Sensor[SensorSelectedIndx].Data.GetStream(DF);

                            List<Complex[]> DFT = new List<Complex[]>();
                            List<double> Sr = new List<double>();
                            
                            // This fills DFT, Sr and PeaksTime in step, one entry per transform.
                            // The minimum length comes from a masked box via Convert.ToInt16.
                            BrimeDex.Analysis.ReturnDFTofStream(CompleteStream, DFT, Sr, PeaksTime, Convert.ToInt16(maskedTextBoxMinDFTLen.Text));

                            for (int n = 0; n < DFT.Count; n++)
                            {
                                double PeakThisDFT = 0;
                                double PeakThisDFTVal = 0;
                                // Starting at k = 1 skips bin 0, and stopping below Length/2 scans
                                // only the first half of the spectrum. For a 64-point transform, k
                                // runs from 1 to 31.
                                for (int k = 1; k < (DFT[n].Length / 2); k++)
                                {
                                    // Worked example: k = 4, Sr[n] = 100, Length = 64 gives 4000 /
                                    // 100 / 64 = 0.625. The product k*1000 is an int, and the
                                    // divisions are done in double.
                                    double curfreq = k * 1000 / Sr[n] / DFT[n].Length;
                                    // Both band edges are excluded. The text boxes are parsed
                                    // again for every bin.
                                    if (curfreq < Convert.ToDouble(maskedTextBoxMaxFreq.Text) && curfreq > Convert.ToDouble(maskedTextBoxMinFreq.Text))
                                    {
                                        // While PeakThisDFT is still 0, the first in-band bin is
                                        // taken whatever its magnitude. After that, only a
                                        // strictly larger magnitude replaces it, so on a tie the
                                        // lower frequency stays.
                                        if (DFT[n][k].Magnitude > PeakThisDFTVal || PeakThisDFT == 0)
                                        {
                                            PeakThisDFT = curfreq;
                                            PeakThisDFTVal = DFT[n][k].Magnitude;
                                        }
                                    }
                                }
                                // A transform with no bin strictly inside the min/max band adds no
                                // peak, and its time is dropped from PeaksTime, so the plot loop
                                // below can pair the two lists by index.
                                if (PeakThisDFT > 0)
                                {
                                    // Example: with three transforms where only transform 1 finds
                                    // no peak, at n = 1 Peaks.Count is 1, so PeaksTime[1] is
                                    // removed. That leaves the times of transforms 0 and 2 beside
                                    // their two peaks.
                                    Peaks.Add(PeakThisDFT);
                                }
                                else
                                    PeaksTime.RemoveAt(Peaks.Count);
                            }
                        }

                        for (int p = 0; p < Peaks.Count; p++)
                        {
                            // The window was walked in UTC, so each time goes back to local time
                            // for the X axis.
                            chart.Series.Last().Points.AddXY(PeaksTime[p].ToLocalTime(), Peaks[p]);
                        }

                        // Both ends move by the same step, so a slice that loaded no data still
                        // moves the window on.
                        Timestart = Timestart.AddMinutes(slice_minutes);
                        TimeStop = TimeStop.AddMinutes(slice_minutes);

                        // Redraws after every slice, so points appear while later slices are still
                        // loading.
                        chart.Update();
                    }


                    // After all slices, the Y axis is pinned to the band read again from the two
                    // boxes.
                    chart.ChartAreas.Last().AxisY.Minimum = Convert.ToDouble(maskedTextBoxMinFreq.Text);
                    chart.ChartAreas.Last().AxisY.Maximum = Convert.ToDouble(maskedTextBoxMaxFreq.Text);
                }
            }

            //end the busy cursor
            CursorStatusUpdate();
        }

        

        /// <summary>
        /// Adds a point whose second Y value is used as depth by GetPointsFrom3D. A transparent
        /// colour hides the point from the chart's own rendering, and the returned index is the new
        /// point's position in the series.
        /// </summary>
        private int AddXY3d(Series s, double xVal, double yVal, double zVal)
        {
            int index = s.Points.AddXY(xVal, yVal, zVal);
            s.Points[index].Color = Color.Transparent;
            return index;
        }

        /// <summary>
        /// Draws each series of the first chart area itself: it projects the points through the
        /// area's 3D transform, then draws semi-transparent curves and dots. It returns early when
        /// there is no series or the first series has no points.
        /// </summary>
        void chart_PostPaint(object sender, ChartPaintEventArgs e)
        {
            Chart chart = sender as Chart;
            if (chart.Series.Count < 1)
                return;
            if (chart.Series[0].Points.Count < 1)
                return;

            ChartArea chartArea = chart.ChartAreas[0];

            //points
            e.ChartGraphics.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Holds one pixel list per series that belongs to the first area, in series order.
            var data = new List<List<PointF>>();
            foreach (var series in chart.Series)
			{
                if (series.ChartArea == chartArea.Name)
				{
                    data.Add(GetPointsFrom3D(chartArea, series, series.Points.ToList(), e.ChartGraphics));
                }
            }

            // Lines are drawn before points, so the dots sit on top of the curves.
            renderLines(data, e.ChartGraphics.Graphics, chart, true);
            renderPoints(data, e.ChartGraphics.Graphics, chart, 6.0f);
        }

        private List<PointF> GetPointsFrom3D(ChartArea ca, Series s, List<DataPoint> dPoints, ChartGraphics cg)
        {
            // X and the first Y value become axis positions, and the second Y value goes through
            // AxisY as Z, so every point needs at least two Y values.
            Point3D[] points3D = dPoints.Select(x => new Point3D((float)ca.AxisX.ValueToPosition(x.XValue), (float)ca.AxisY.ValueToPosition(x.YValues[0]), (float)ca.AxisY.ValueToPosition(x.YValues[1]))).ToArray();
            // TransformPoints applies the area's 3D projection to the array in place.
            ca.TransformPoints(points3D);
            // GetAbsolutePoint turns the area's relative coordinates into pixel coordinates for
            // drawing.
            return points3D.Select(x => cg.GetAbsolutePoint(new PointF(x.X, x.Y))).ToList();
        }

        /// <summary>
        /// Draws each series in the first area that has more than one point. It uses the series
        /// colour at alpha 64 and a 2.5-pixel pen, as a spline when curves is true and as straight
        /// segments otherwise.
        /// </summary>
        void renderLines(List<List<PointF>> data, Graphics graphics, Chart chart, bool curves)
        {
            for (var i = 0; i < chart.Series.Count; i++)
            {
                if (chart.Series[i].ChartArea == chart.ChartAreas[0].Name && data[i].Count > 1)
                {
                    using (Pen p = new Pen(Color.FromArgb(64, chart.Series[i].Color), 2.5f))
                    {
                        if (curves)
                            graphics.DrawCurve(p, data[i].ToArray());
                        else
                            graphics.DrawLines(p, data[i].ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Draws a filled circle of diameter width at each point of each series in the first area,
        /// in the series colour at alpha 64.
        /// </summary>
        void renderPoints(List<List<PointF>> data, Graphics graphics, Chart chart, float width)
        {
            for (var i = 0; i < chart.Series.Count; i++)
            {
                Series s = chart.Series[i];
                if (s.ChartArea == chart.ChartAreas[0].Name)
                {
                    for (var j = 0; j < s.Points.Count; j++)
                    {
                        using (SolidBrush br = new SolidBrush(Color.FromArgb(64, s.Color)))
                        {
                            // Subtracting half the width centres the circle on the projected
                            // point, for example a 6-pixel dot at x = 100 spans 97 to 103.
                            graphics.FillEllipse(br, data[i][j].X - width / 2, data[i][j].Y - width / 2, width, width);
                        }
                    }
                }
            }
        }



        private void splitContainer12_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cmsSensorProperties_MouseClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the device-properties dialog for the row of the first selected cell. The sensor's
        /// hex ID comes from column 1 of that row. Any exception is written to the status strip
        /// instead of being thrown.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate(); //turn busy cursor on
                string sensorID = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                int SelectedSensorIndx = DemoSensorList.GetSensorIndxFromHexID(sensorID);
                // Here the index is bounded by Constants.MaxSensorNum, not by the list's count.
                if (SelectedSensorIndx < Constants.MaxSensorNum)
                {
                    // The dialog gets the account credentials and the From/To range in UTC.
                    // OnlineMode is true when either the server or the local radio button is
                    // checked.
                    NSDeviceProperties.frmDeviceProperties frmDeviceProp = new NSDeviceProperties.frmDeviceProperties(new NSDeviceProperties.frmDeviceProperties.DevicePropertiesInputArg
                    {
                        USERNAME = Constants.Account.USERNAME,
                        PASSWORD = Constants.Account.PASSWORD,
                        DeviceID_hex = DemoSensorList.Sensor[SelectedSensorIndx].Info.DID_Hex,
                        SiteID_hex = DemoSensorList.Sensor[SelectedSensorIndx].Info.SID_Hex,
                        OnlineModeEnable = rbServer.Enabled,
                        OnlineMode = rbServer.Checked || rblocal.Checked,
                        From = dateTimePickerFrom.Value.ToUniversalTime(),
                        To = dateTimePickerTo.Value.ToUniversalTime()
                    });

                    DialogResult d = frmDeviceProp.ShowDialog();

                    // Only a Yes result refreshes the row colour, the plot and the displayed name.
                    if (d == DialogResult.Yes)
                    {
                        //change the color of row for that sensor, it has to be done here, and not in UpdateAlert - because the device properties may have changed the color too. 
                        int rowNumber = FindTheRowNumberInSensorListDataGridView(DemoSensorList.Sensor[SelectedSensorIndx].Info.DID_Hex);
                        if (rowNumber != -1)
                        {
                            UpdatedgSensorListRowColor(dgSensorList.Rows[rowNumber], DemoSensorList.Sensor[SelectedSensorIndx].Info.ColorCode);
                        }

                        //update the plot and the sensor name
                        toolStripButton4_Click(sender, e);
                        // Writes the possibly renamed device name into column 0 of the row of the
                        // first selected cell.
                        dgSensorList.Rows[dgSensorList.SelectedCells[0].RowIndex].Cells[0].Value = DemoSensorList.Sensor[SelectedSensorIndx].Info.CustomizedDeviceName;
                    }
                }
                CursorStatusUpdate(); //turn busy cursor off
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        private void generateAlertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CursorStatusUpdate();
            List<string> SensorSelectedID = GetDataGridSensorID_new();
            for (int id = 0; id < SensorSelectedID.Count; id++){
                if (this.GetDataGridQuantity().Length > 0){
                    int SensorSelectedIndx = DemoSensorList.GetSensorIndxFromHexID(SensorSelectedID[id]);

                    if (SensorSelectedIndx < DemoSensorList.Sensor.Count){
                        DeviceClass dev = DemoSensorList.Sensor[SensorSelectedIndx];
                        uint DF = QuantityBank.GetQuantityDataFormatFromName(this.GetDataGridQuantity());
                    }
                }
            }

            CursorStatusUpdate();
        }



        private void exportSensorListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CursorStatusUpdate();//start busy cursor
            MyDataBaseAccess.ExportLocalInfoTableToXml();
            CursorStatusUpdate();//end busy cursor
        }

        private void importSensorListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CursorStatusUpdate();//start busy cursor
            // The import runs only after a Yes answer, and then rblocalSelected(true) reloads from
            // the local source.
            if (MessageBox.Show("Are you sure you want to replace the new SenSor list with existing one?", "Import Sensor List", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MyDataBaseAccess.ImportLocalInfoTableFromXml();
                this.rblocalSelected(true);
            }
            CursorStatusUpdate();//end busy cursor
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CursorStatusUpdate();//start busy cursor
            // The remote export is keyed by the site text in cmbxSiteID, as is the append in the
            // next handler.
            MyDataBaseAccess.ExportremoteInfoTableToXml(cmbxSiteID.Text);
            CursorStatusUpdate();//end busy cursor
        }

        private void appendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CursorStatusUpdate();//start busy cursor
            MyDataBaseAccess.AppendremoteInfoTableToXml(cmbxSiteID.Text);
            CursorStatusUpdate();//end busy cursor
        }

        private void DgSensorList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double-click on the sensor list opens the same properties dialog as the context
            // menu.
            this.propertiesToolStripMenuItem_Click(sender, e);
        }

        private void button_RFC_1_Click(object sender, EventArgs e)
        {
            
        }

        private void label7_Click(object sender, EventArgs e)
        {

        }

        private void udLeftAxisTick_VisibleChanged(object sender, EventArgs e)
        {
            // The label's visibility follows the up-down control's visibility.
            lblLeftAxisTick.Visible = udLeftAxisTick.Visible;
        }

        private void udRightAxisTick_VisibleChanged(object sender, EventArgs e)
        {
            lblRightAxisTick.Visible = udRightAxisTick.Visible;
        }

        private void udLeftAxisTick_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // A tick larger than the left axis span is replaced by one fifth of the span. For
                // max 100 and min 20 the span is 80, so a tick of 90 becomes 16. Setting Value
                // raises this handler again, and that pass accepts 16. If the new value is outside
                // the control's range, the exception ends up in the status strip.
                if ((double)udLeftAxisTick.Value > Math.Abs(DemoSeriesList.GetLeftAxisMax() - DemoSeriesList.GetLeftAxisMin()))
                {
                    udLeftAxisTick.Value = (decimal)Math.Abs(DemoSeriesList.GetLeftAxisMax() - DemoSeriesList.GetLeftAxisMin()) / 5;
                }

                DemoSeriesList.LeftAxisTick = (double)udLeftAxisTick.Value;
                // Replots the newest chart in main_charts with the new tick.
                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]); //replot, the chart has already been cleared!
            }
            catch (Exception m)
            {
                tsslStatus.Text = m.Message;
            }
        }

        private void udRightAxisTick_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Same clamp as the left axis: a tick above the right span is replaced by span /
                // 5.
                if ((double)udRightAxisTick.Value > Math.Abs(DemoSeriesList.GetRightAxisMax() - DemoSeriesList.GetRightAxisMin()))
                {
                    udRightAxisTick.Value = (decimal)Math.Abs(DemoSeriesList.GetRightAxisMax() - DemoSeriesList.GetRightAxisMin()) / 5;
                }

                DemoSeriesList.RightAxisTick = (double)udRightAxisTick.Value;

                DemoSeriesList.PlotIfActive(main_charts[main_charts.Count - 1]); //replot, the chart has already been cleared!
            }
            catch (Exception m)
            {
                tsslStatus.Text = m.Message;
            }
        }


        ///<summary>syncYAxesInfo</summary>
        public void syncYAxesInfo(double Y1Max, double Y1Min, double Y1Int, double Y2Max, double Y2Min, double Y2Int)
        {
            //First sync with right and left axes range.
            DemoSeriesList.RightAxisMax = Y2Max;
            DemoSeriesList.RightAxisMin = Y2Min;
            DemoSeriesList.RightAxisTick = Y2Int;

            DemoSeriesList.LeftAxisMax = Y1Max;
            DemoSeriesList.LeftAxisMin = Y1Min;
            DemoSeriesList.LeftAxisTick = Y1Int;

            //Now synch with panel dialog of the main window
            try
            {
                udRightAxisMax.Value = (decimal)Y2Max;
                udRightAxisMin.Value = (decimal)Y2Min;
                // Assigning the tick values can raise the tick ValueChanged handlers above, which
                // write DemoSeriesList's tick again and replot.
                udRightAxisTick.Value = (decimal)Y2Int;

                udLeftAxisMax.Value = (decimal)Y1Max;
                udLeftAxisMin.Value = (decimal)Y1Min;
                udLeftAxisTick.Value = (decimal)Y1Int;


            }
            catch { }
        }

        #region Signal Analysis
        private void cmbxRainflowMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only mode index 1 shows the setting list and parameter box; other modes hide them.
            if (cmbxRainflowMode.SelectedIndex == 1)
            {
                cmbxRainflowSetting.Visible = true;
                textBoxRainflowParameter.Visible = true;
            }
            else
            {
                cmbxRainflowSetting.Visible = false;
                textBoxRainflowParameter.Visible = false;
            }
        }

        private void bgworker_RainflowCounting_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

        }


        /// <summary>
        /// Scans the first series for its largest X and for the largest count among bins strictly
        /// above cutOff. With no points, maxX stays negative infinity, so only the X maximum of 8
        /// is applied. When a bin lies above cutOff, X starts at cutOff and Y tops out at 1.3 times
        /// that count, so a peak count of 40 gives 52.
        /// </summary>
        private void adjust_RainflowCounting_axes(double cutOff, Chart chart_RFC)
        {
            var series = chart_RFC.Series[0];
            var chartArea = chart_RFC.ChartAreas[series.ChartArea];

            // loop to find maximum X value
            var maxX = double.NegativeInfinity;
            var maxY2 = double.NegativeInfinity;
            
            foreach (DataPoint dp in series.Points)
            {
                if (dp.XValue > maxX)
                    maxX = dp.XValue;
                if ((dp.XValue > cutOff) && (dp.YValues[0] > maxY2))
                {
                    maxY2 = dp.YValues[0];
                }
            }

            if (maxX <= 8)
            {
                chartArea.AxisX.Maximum = 8;
            }

            if (maxX > cutOff)
            {
                chartArea.AxisX.Minimum = cutOff;
                chartArea.AxisY.Maximum = maxY2 * 1.3;
            }

            chartArea.RecalculateAxesScale();

            return;
        }

        /// <summary>
        /// btn_Rainflow_start_Click
        /// </summary>
        private async void btn_Rainflow_start_Click(object sender, EventArgs e)
        {
            btn_Rainflow_start.Enabled = false;
            btn_Rainflow_start.Text = "Running...";
            btn_Rainflow_export.Enabled = false;
            // Each match is a run of digits, optionally followed by one character and more digits.
            // The first match in a response line is used as the bin and the second as the count.
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"[0-9]{1,}.{0,1}[0-9]*", System.Text.RegularExpressions.RegexOptions.Compiled);

            NSWebAPIAccess.MyWebAPIAccess client = new NSWebAPIAccess.MyWebAPIAccess();

            List<String> responseList = new List<string>();
            int rainflowMode = cmbxRainflowMode.SelectedIndex;
            string rainflowSetting = cmbxRainflowSetting.Text;
            double rainflowParameter;
            // A failed parse leaves the parameter, and likewise the Y modulus and cut-off below,
            // at 0.
            double.TryParse(textBoxRainflowParameter.Text, out rainflowParameter);
            double ymodule;
            double.TryParse(textBoxRainFlowYMod.Text, out ymodule);

            DateTime dt_from = dateTimePickerFrom.Value;
            DateTime dt_to = dateTimePickerTo.Value;
          
            // The range is sent as UTC text in year-month-day hour:minute:second form.
            string startDateString = dt_from.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");
            string endDateString = dt_to.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss");

            // new uint() is 0, so the secondary quantity stays 0 when its button still reads Add.
            var QuantityID1 = new uint();
            var QuantityID2 = new uint();
            double cutOff;
            double.TryParse(numUD_RFC_CutOff.Text, out cutOff);

            //Continue with the flow once the button is already added
            //Primary Quantity
            if (this.btn_RFC_addDF1.Text.Equals("Add") == false)
            {
                QuantityID1 = QuantityBank.GetQuantityDataFormatFromName(btn_RFC_addDF1.Text);
                if (QuantityID1 == NSAllClasses.AllClasses.Constants.UNKNOWN_DATA_FORMAT)
                {
                    MessageBox.Show("Primary Quantity not selected or invalid. Please re-select the Primary Quantity!");
                    btn_Rainflow_start.Enabled = true;
                    btn_Rainflow_start.Text = "Start";
                    return;
                }
            }
            else
            {
                MessageBox.Show("Primary Quantity not selected or invalid. Please re-select the Primary Quantity!");
                btn_Rainflow_start.Enabled = true;
                btn_Rainflow_start.Text = "Start";
                return;
            }


            //Secondary quantity
            if (this.btn_RFC_addDF2.Text.Equals("Add") == false)
            {
                QuantityID2 = QuantityBank.GetQuantityDataFormatFromName(btn_RFC_addDF2.Text);
                if (QuantityID2 == NSAllClasses.AllClasses.Constants.UNKNOWN_DATA_FORMAT)
                {
                    // An unknown secondary quantity becomes 0 instead of stopping the run.
                    QuantityID2 = 0;
                }
            }
            string sName = null;
            string sCtxID = null;

            if (this.dgSensorList.SelectedCells.Count > 0){
                // The sensor name comes from column 1 of the first selected cell's row, and the
                // site comes from cmbxSiteID.
                sName = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                sCtxID = cmbxSiteID.Text;
            }
            else
            {
                MessageBox.Show("Please select a device in the Sensor List!");
                btn_Rainflow_start.Enabled = true;
                btn_Rainflow_start.Text = "Start";
                return;
            }


            // Awaiting keeps the form responsive while the request runs, and the continuation
            // resumes on the UI thread to update the chart.
            responseList = await client.start_RainFlowCounting(sName, sCtxID, QuantityID1, QuantityID2, startDateString, endDateString, rainflowMode, rainflowSetting, rainflowParameter, ymodule);

            if (responseList != null)
            {
                
                if (responseList.Count != 0)
                {
                    var dt = new DataTable();

                    DataColumn column = new DataColumn();
                    column.DataType = System.Type.GetType("System.Double");
                    column.ColumnName = "Bin";
                    dt.Columns.Add(column);
                    column = new DataColumn();
                    column.DataType = System.Type.GetType("System.Double");
                    column.ColumnName = "Counts";
                    dt.Columns.Add(column);


                    DataRow dr;
                    foreach (string responseLine in responseList)
                    {
                        dr = dt.NewRow();
                        System.Text.RegularExpressions.MatchCollection mc = rex.Matches(responseLine);
                        // Both numbers are parsed with double.Parse under the current culture.
                        dr["Bin"] = double.Parse(mc[0].Value);
                        dr["Counts"] = double.Parse(mc[1].Value);
                        dt.Rows.Add(dr);
                    }


                    // The series binds Bin to X and Counts to Y by column name, and DataBind
                    // copies the table rows into points.
                    chartRainFlowCounting.DataSource = dt;

                    var _Series = new System.Windows.Forms.DataVisualization.Charting.Series
                    {
                        Name = "Binned Cycles",
                        Color = Color.Blue,
                        IsVisibleInLegend = false,
                        ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column,
                        MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None,
                        BorderWidth = 1,
                        BorderColor = Color.White,
                        XValueMember = "Bin",
                        XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double,
                        YValueMembers = "Counts",
                        YValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double
                    };

                    var _ChartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea
                    {
                        Name = "chartRFC_ca1",
                        BackColor = Color.White,
                        BorderColor = Color.FromArgb(26, 59, 105),
                        BorderWidth = 0,
                        BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid,
                        AxisX = new System.Windows.Forms.DataVisualization.Charting.Axis(),
                        AxisY = new System.Windows.Forms.DataVisualization.Charting.Axis()
                    };

                    // The areas and series are replaced on every run, so earlier results are
                    // discarded.
                    chartRainFlowCounting.ChartAreas.Clear();
                    chartRainFlowCounting.Series.Clear();
                    chartRainFlowCounting.ChartAreas.Add(_ChartArea);
                    chartRainFlowCounting.Series.Add(_Series);
                    chartRainFlowCounting.DataBind();

                    // The axes are adjusted after DataBind, since the scan needs the bound points.
                    adjust_RainflowCounting_axes(cutOff, chartRainFlowCounting);

                    // The X title takes its unit from label_RFC_YModUnit.
                    chartRainFlowCounting.ChartAreas[0].AxisX.Title = "Stress (" + this.label_RFC_YModUnit.Text + ")";
                    chartRainFlowCounting.ChartAreas[0].AxisY.Title = "Count of cycles";
                    btn_Rainflow_export.Enabled = true;


                      
                }
                else if (responseList.Count == 0)
                {
                    // An empty reply and a null reply both disable export and show the same
                    // message.
                    btn_Rainflow_export.Enabled = false;
                    MessageBox.Show("No data available to be shown");
                }
            }
            else if (responseList == null)
            {
                btn_Rainflow_export.Enabled = false;
                MessageBox.Show("No data available to be shown");
            }
            // Reached on every path after the request, so Start is always usable again once a
            // reply has been handled.
            btn_Rainflow_start.Enabled = true;
            btn_Rainflow_start.Text = "Start";
                
        }
        #endregion
    }

}
