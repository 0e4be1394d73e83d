/*
 * Handles the main form's local database menu, a server menu item, trend and spike buttons, device
 * export, and four analysis plots, each of which adds a new tab to stcAnalysis. The database items
 * all work by rewriting the shared local connection string in
 * NSDataBaseAccess.MyDataBaseAccess.Variables, then calling rblocalSelected if the local radio
 * button is checked. The trend and spike buttons always act on the last chart in main_charts.
 * ScatterPlot, DynamicPlot, ReconstructPlot and CrossPowerDensityPlot can be started from a
 * BackgroundWorker thread; each one re-invokes itself on the UI thread through the last tab page,
 * builds a Chart, and places it on a new tab. Each new analysis tab appends one entry to
 * tabpage_info. ScatterPlot (with a worker) appends its own comparison text, while the other three
 * copy the last entry, so tabpage_info must already hold at least one entry before they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BrimeDex;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void selectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Creates a new local database by copying the sensors.sdf file from the application folder
        /// to a path the user picks. It then points the shared connection string at the copy and
        /// can fill its device table from XML. Any exception, including one from the import, is
        /// shown in the status strip rather than raised.
        /// </summary>
        private void addNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                // The time is formatted with hyphens instead of colons because colons are not
                // allowed in Windows file names; the "-UTC" suffix records that the stamp is UTC.
                sfd.FileName = DateTime.UtcNow.ToString("MMM-dd-yyyy HH-mm-ss") + "-UTC.sdf";
                sfd.Filter = "sdf files (*.sdf)|*.sdf";
                sfd.FilterIndex = 2;
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //Copy preconstructed database file to new location
                    File.Copy(Application.StartupPath + "\\sensors.sdf", sfd.FileName);
                    // This line is reached only if File.Copy succeeded. File.Copy without an
                    // overwrite flag throws if the chosen file already exists, and the catch below
                    // then reports it while the connection string stays unchanged. The 4000 in the
                    // connection string is the SQL Server Compact maximum database size in
                    // megabytes.
                    NSDataBaseAccess.MyDataBaseAccess.Variables.Local_DB_Connection_String = "Data Source=" + sfd.FileName + ";Max Database Size=4000;Persist Security Info=False;";
                    //select to import device list
                    DialogResult decide_import = MessageBox.Show("Do you want to import devices from another source?", "Import Device List", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    // The import writes through the connection string set just above, so it goes
                    // into the new file and not the previous database.
                    switch (decide_import)
                    {
                        case DialogResult.Yes:
                            NSDataBaseAccess.MyDataBaseAccess.ImportLocalInfoTableFromXml();
                            break;
                        case DialogResult.No:
                            break;
                    }
                    // Passing a null sender lets code create a database without reloading the
                    // local view, even when the local radio button is checked.
                    if (rblocal.Checked == true && sender != null)
                    {
                        rblocalSelected(true);//Force a refresh of the local DB
                    }
                }
            }
            catch (Exception error)
            {
                // Puts the cursor back to normal in case a wait cursor was set before the failure.
                this.Cursor = Cursors.Default;
                this.tsslStatus.Text = error.Message;
            }
        }
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        private void defaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Switches back to the built-in default database. No file is checked here, so a
            // missing default file only shows up when the refresh opens it.
            NSDataBaseAccess.MyDataBaseAccess.Variables.Local_DB_Connection_String =
                            NSDataBaseAccess.MyDataBaseAccess.Variables.DEFAULT_LOCAL_DB_CONN_STRING;

            if (rblocal.Checked == true)
            {
                rblocalSelected(true);//Force a refresh of the local DB
            }

        }
        /// <summary>
        /// Points the shared connection string at an existing .sdf file the user picks. Nothing is
        /// copied and the file is not opened here.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "sdf files (*.sdf)|*.sdf";
            ofd.FilterIndex = 2;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The connection string has the same shape and size limit as the one built
                    // when a new database is added, so opened and created files connect the same
                    // way.
                    NSDataBaseAccess.MyDataBaseAccess.Variables.Local_DB_Connection_String = "Data Source=" + ofd.FileName + ";Max Database Size=4000;Persist Security Info=False;";
                    if (rblocal.Checked == true)
                    {
                        // Passes false, whereas the add and default handlers pass true with a
                        // comment about forcing a refresh.
                        rblocalSelected(false);
                    }
                }
                catch (Exception ex)
                {
                    // Anything thrown while loading the chosen file, including errors from
                    // rblocalSelected, ends up in this message box.
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);

                }
            }
        }
        /// <summary>
        /// Opens the login configuration form and resets the main form to an unsigned state: a new
        /// empty account, cleared sites and visuals, and the server and account-related menus
        /// disabled.
        /// </summary>
        private void ServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NSLoginConfig.frmLoginConfig loginConfig = new NSLoginConfig.frmLoginConfig();
            // Show is non-modal, so the reset below runs at once and does not wait for the login
            // form to close.
            loginConfig.Show();

            // Replacing the shared Account with a new instance drops the previous account details
            // for every reader of frmDemoDisplay.Constants.
            frmDemoDisplay.Constants.Account = new NSAccounts.frmAccounts.Account_C();
            rbServer.Enabled = false;
            ServerToolStripMenuItem.Enabled = false;
            ResetTheSiteList();
            ClearAllVisualItemForRefresh();
            lblSignInOut.Text = "Sign In";

            rbUSBSink.Checked = false;

            // These menus stay disabled until other code turns them back on; this handler never
            // re-enables them.
            accountsToolStripMenuItem.Enabled = false;
            serverQueryToolStripMenuItem.Enabled = false;
            registerationToolStripMenuItem.Enabled = false;

            VoidAdminPrivilegesInDemoDisplay();
        }
        /// <summary>
        /// Removes the trend from the most recently added main chart. The filter used is chosen by
        /// the shared BrimeDex.Analysis.using_butterworth_filter flag.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            try
            {
                // Resets the button image to its scaled size, since the button may have been left
                // at full size by a hover handler.
                tsbFilter.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                
                // The trend is removed with either the Butterworth or the FIR routine, depending
                // on the shared flag in BrimeDex.Analysis.
                if (BrimeDex.Analysis.using_butterworth_filter)
                {
                    // main_charts.Count - 1 picks the newest chart. If the list is empty, the
                    // index is -1, the lookup throws, and the message goes to the status strip.
                    BrimeDex.Analysis.RemoveChartTrendBWT(main_charts[main_charts.Count - 1]);
                }
                else
                {
                    BrimeDex.Analysis.RemoveChartTrendFIR(main_charts[main_charts.Count - 1]);
                }
                // After trend removal the values move, so the y axis is rescaled to fit the new
                // data range.
                reset_charts_y_scale(main_charts[main_charts.Count - 1]);
            }
            catch (Exception error)
            {
                this.tsslStatus.Text = error.Message;
                this.Cursor = Cursors.Default;
            }

        }
        /// <summary>
        /// Runs the spike routine on the newest main chart with its flag set to true, then rescales
        /// the y axis as the trend button does. An empty main_charts list fails the same way as for
        /// that button.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                tsbRemoveOutlier.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                BrimeDex.Analysis.keepChartSpikes(main_charts[main_charts.Count - 1], true);
                reset_charts_y_scale(main_charts[main_charts.Count - 1]);
            }
            catch (Exception error)
            {
                this.tsslStatus.Text = error.Message;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// The enter and leave handlers together form a hover effect: entering shows the image at
        /// its own size (None), and leaving scales it back to fit the button (SizeToFit).
        /// </summary>
        private void tsbRemoveTrend_MouseLeave(object sender, EventArgs e)
        {
            tsbRemoveTrend.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }

        private void tsbRemoveTrend_MouseEnter(object sender, EventArgs e)
        {
            tsbRemoveTrend.ImageScaling = ToolStripItemImageScaling.None;
        }
        private void tsbSpikes_MouseEnter(object sender, EventArgs e)
        {
            tsbSpikes.ImageScaling = ToolStripItemImageScaling.None;
        }
        private void tsbSpikes_MouseLeave(object sender, EventArgs e)
        {
            tsbSpikes.ImageScaling = ToolStripItemImageScaling.SizeToFit;
        }
        //Export Device from Device List
        private void SelectReportList_Click(object sender, EventArgs e)
        {
            // Adds every row that has at least one selected cell to the export grid, keyed by the
            // row's SensorID cell. CursorStatusUpdate is called before and after the loop.
            try
            {
                CursorStatusUpdate();
                int row_indx = -1;
                List<int> cmprs_idx = new List<int>();
                // A row is exported once, however many of its cells are selected.
                for (int i = 0; i < dgSensorList.SelectedCells.Count; i++)
                {
                    if (!cmprs_idx.Contains(dgSensorList.SelectedCells[i].RowIndex))
                    {
                        cmprs_idx.Add(dgSensorList.SelectedCells[i].RowIndex);
                        row_indx++;
                        // A row whose SensorID cell is null throws on ToString. The catch then
                        // stops the loop, so rows already added stay in the export grid and later
                        // rows are skipped.
                        addRowToExportDataGridView(dgSensorList.Rows[dgSensorList.SelectedCells[i].RowIndex].Cells["SensorID"].Value.ToString());
                    }
                }

                CursorStatusUpdate();
            }
            catch (Exception error)
            {
                // If an exception is thrown, the second CursorStatusUpdate call is skipped, so the
                // cursor is reset directly here.
                this.tsslStatus.Text = error.Message;
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// This method makes the graphing of scatter chart and its process time-efficient
        /// It makes graphing available as a background thread and report their progress meanwhile in the UI
        /// </summary>
        /// <param name="worker"></param>
        /// <param name="Streams"></param>
        /// <param name="scatter_chart"></param>
        public void ScatterPlot(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams, Chart scatter_chart)
        {
            // Draws Streams[0] (y) against Streams[1] (x) as colored points plus a trend line.
            // Both streams must be aligned index by index and have equal lengths, because index j
            // reads both data arrays. With a null worker there is no thread switch, no new tab, no
            // progress and no tabpage_info entry; the chart is drawn wherever the caller has
            // placed it.
            if (worker != null)
            {
                // The check reads the last tab page, so stcAnalysis must already hold at least one
                // tab. Invoke reruns this method on the UI thread with the same arguments and
                // blocks until it returns.
                if (stcAnalysis.TabPages[stcAnalysis.TabPages.Count-1].InvokeRequired)
                {
                    stcAnalysis.TabPages[stcAnalysis.TabPages.Count-1].Invoke( new AddChartToSuperTabpageDelegate(ScatterPlot), 
                                                                            new object[] { worker, Streams, scatter_chart });
                    return;
                }
            }
            if (worker != null)
            {
                // The current tab count becomes the new page's key, so with 3 tabs the new page is
                // keyed "3".
                int pageIndx = stcAnalysis.TabPages.Count;
                stcAnalysis.TabPages.Add(pageIndx.ToString(), "Scatter Chart");
                stcAnalysis.TabPages[stcAnalysis.TabCount - 1].Controls.Add(scatter_chart);
            }
            // This first setup creates only the chart area, with x labels formatted from
            // Streams[1]'s decimal places and y labels from Streams[0]'s. The null series entry
            // means no series is created yet, and the axis titles stay empty until the final setup
            // below.
            graph_properties.chart_setup(scatter_chart, scatter_chart.Name,
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height-30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            // chart_area_param contains the following parameters
                                            // string chart_name;     Name of the chart series to which this area belongs
                                            // string x_title;        Title of x axis
                                            // string y_title;        Title of y axis
                                            // int Label_angle;       Label angle of x axis, for 90 degree labeling would be (-90)
                                            // AxisEnabled x_indention;  Labeling indention option of x axis
                                            // Color x_indention_color;  Labeling indention color of x axis
                                            new BrimeDexCharts.chart_area_params("scatter_chart", DateTimeIntervalType.Auto,IntervalAutoMode.FixedCount,
                                                              graph_properties.GetAxisFormatFromDecimalPointNum(Streams[1].DecimalPointNum),
                                                               graph_properties.GetAxisFormatFromDecimalPointNum(Streams[0].DecimalPointNum),"","",0,AxisEnabled.False,Color.Black),
                                        null
                                        });
            
            // The total time span of Streams[1]. The stream needs at least one timestamp, or the
            // Count - 1 index fails.
            TimeSpan span_time = Streams[1].Time[Streams[1].Time.Count-1] - Streams[1].Time[0];
            Color point_color=new Color();
            int point_length = 100;
            // Splits the samples into at most 100 point series, one per color band. j carries over
            // from one pass to the next, so each series continues where the previous one stopped,
            // and the loop ends early once every sample is used.
            for (int i = 0, j = 0; i < point_length && (j < Streams[1].Time.Count); i++)
            {
                TimeSpan time_inner = Streams[1].Time[j] - Streams[1].Time[0];
                // z is the fraction of total time elapsed at the first sample of this series, from
                // 0 at the start to 1 at the end, and it sets the series color.
                double z = time_inner.TotalSeconds / span_time.TotalSeconds;
                if (z < 0.25f)
                {
                    // First quarter runs red to yellow: red stays at 255 and green rises. For
                    // example, z = 0.1 gives green 255 × 0.4 = 102, so the color is (255, 102, 0).
                    point_color = Color.FromArgb(255, (int)(255.0f * (z / 0.25f)), 0);
                }
                else if (z < 0.5f)
                {
                    // Second quarter runs yellow to green. At z = 0.25 the formula gives 256,
                    // which Math.Min caps at 255; z = 0.375 gives red 128; z = 0.5 gives red 0.
                    point_color = Color.FromArgb((int)Math.Min(512.0f * ((0.5f - z) / .5f), 255), 255, 0);
                }
                else if(z<0.75)
                {
                    // Third quarter runs green to cyan: blue rises from 0 at z = 0.5 to 255 at z =
                    // 0.75.
                    point_color = Color.FromArgb(0, 255, (int)(255.0f * ((z - 0.5f) / .25f)));
                }
                else
                {
                    // Last quarter runs cyan to blue: green falls from 255 at z = 0.75 to 0 at z =
                    // 1, so the final sample maps to (0, 0, 255).
                    point_color = Color.FromArgb(0, (int)(255.0f * (1-(z - 0.75f) / .25f)), 255);
                }

                // Each pass adds a new point series to the same chart. Its name is the timestamp
                // of its first sample, and the points below are added to it through Series[Count -
                // 1].
                graph_properties.chart_setup(scatter_chart, scatter_chart.Name, new System.Drawing.Size(this.stcAnalysis.Width - 15, this.stcAnalysis.Height - 30), new Object[]
                {
                    null,
                    new BrimeDexCharts.chart_serie_params( "scatter_chart", Streams[1].Time[j].ToString(),SeriesChartType.Point, point_color,
                    1, point_color,GradientStyle.None,2,MarkerStyle.Circle,point_color,point_color,1 ,ChartValueType.Double,
                    ChartValueType.Double,AxisType.Primary,AxisType.Primary)
                });


                // This adds samples while j/count <= i/99, so series i ends near index
                // i*count/99 and the last series takes the samples up to the end. For example,
                // with 1000 samples, i=0 adds only index 0 and i=1 adds indexes 1 to 10.
                for (; j < Streams[1].Time.Count && (double)j / Streams[1].Time.Count <= (double)i / (point_length - 1); j++)
                {
                    scatter_chart.Series[scatter_chart.Series.Count - 1].Points.AddXY(Streams[1].Statistics.dataArray[j], Streams[0].Statistics.dataArray[j]);
                }
                // The first sample of the next chunk is also added to this series, so neighboring
                // colors share a boundary point and no gap shows between them. With only 10
                // samples, series 1 to 9 each hold nothing but sample 1, because their inner loop
                // adds nothing.
                if (j < Streams[0].Statistics.length())
                {
                    scatter_chart.Series[scatter_chart.Series.Count - 1].Points.AddXY(Streams[1].Statistics.dataArray[j], Streams[0].Statistics.dataArray[j]);
                }
                if (worker != null)
                {
                    // Integer progress goes from 0 to 100 as j moves through the samples; for
                    // example, j = 250 of 1000 reports 25.
                    worker.ReportProgress(100 * j / Streams[1].Statistics.length());
                }
            }
            //Reset X/Y Axis
            graph_properties.chart_setup(scatter_chart, scatter_chart.Name, new System.Drawing.Size(this.stcAnalysis.Width - 15, this.stcAnalysis.Height - 30), new Object[]
            {
                new BrimeDexCharts.chart_area_params("scatter_chart", DateTimeIntervalType.Auto,IntervalAutoMode.FixedCount,
                                                              graph_properties.GetAxisFormatFromDecimalPointNum(Streams[1].DecimalPointNum),
                                                               graph_properties.GetAxisFormatFromDecimalPointNum(Streams[0].DecimalPointNum),
                                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[1].DataFormat)+
                                                               " ("+NSAllClasses.AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1u, Streams[1].DataFormat)+")",
                                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[0].DataFormat)+
                                                               " ("+NSAllClasses.AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1u, Streams[0].DataFormat)+")",
                                                               0,AxisEnabled.False,Color.Black),
                new BrimeDexCharts.chart_serie_params("scatter_chart","Linear Trend Line", SeriesChartType.Line, Color.Black,
                1, point_color, GradientStyle.None, 1, MarkerStyle.Circle, Color.Black, Color.Black, 1, ChartValueType.Double,
                ChartValueType.Double, AxisType.Primary, AxisType.Primary)
            });
            // Slope and intercept come from Streams[0]'s statistics measured against Streams[1],
            // rounded to 8 decimal places before the line is drawn.
            double slope = Math.Round(Streams[0].Statistics.a(Streams[1].Statistics), 8);
            double intercept = Math.Round(Streams[0].Statistics.b(Streams[1].Statistics), 8);
            // One trend point is added per sample, at that sample's x value. Every point lies on
            // the same straight line, so the order of the samples does not change what is drawn.
            // This pass restarts progress from 0.
            for (int i = 0; i < Streams[0].Statistics.length(); i++)
            {
                scatter_chart.Series["Linear Trend Line"].Points.AddXY(Streams[1].Statistics.get_list()[i],
                intercept + slope * Streams[1].Statistics.get_list()[i]);
                
                if (worker != null)
                {
                    worker.ReportProgress(100 * i / Streams[1].Statistics.length());
                }
            }
            //reset and resize x Y Axis
            graph_properties.chart_set_axis_boundry(scatter_chart, scatter_chart.Name);
            //New tabpage class analysis comparison
            if (worker != null)
            {
                // Adds the comparison text for the two streams as this tab's entry in
                // tabpage_info, the entry the later plot methods copy.
                tabpage_info.Add(BrimeDex.Analysis.CreateComparativetatisticsRichText(Streams[0],Streams[1]));
                stcAnalysis.SelectedTab = stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1];
            }

        }
        /// <summary>
        /// Plots two derived time series from the stream pair on one chart, the second on a
        /// secondary y axis, and shows the chart on a new "Dynamic Analysis" tab. ReportProgress is
        /// called without a null check, so a worker is required.
        /// </summary>
        public void DynamicPlot(BackgroundWorker worker, List<NSAllClasses.AllClasses.QuantityDataStream> Streams)
        {
            // As in ScatterPlot, a call from a worker thread is marshalled to the UI thread
            // through the last tab page, which must exist.
            if (stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].InvokeRequired)
            {
                stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Invoke(new DynamiPlotDelegate(DynamicPlot), new object[] { worker, Streams });
                return;
            }
            // The tab count is captured before the new page is added, so it becomes the new page's
            // key.
            int pageIndx = stcAnalysis.TabCount;
            Chart dynamic_chart = new Chart();
            // Which derived series is computed is set by the shared selector
            // BrimeDex.Analysis.timeseries_output_result1. Its y-axis title comes from
            // ReturnDynamicParameterString with the same selector.
            NSAllClasses.AllClasses.QuantityDataStream QDS = BrimeDex.Analysis.ReturnDynamicComparativeAnalysisStream(worker, Streams[0], Streams[1], BrimeDex.Analysis.timeseries_output_result1);
            graph_properties.chart_setup(dynamic_chart, "dynamic_chart",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            // chart_area_param contains the following parameters
                                            // string chart_name;     Name of the chart series to which this area belongs
                                            // string x_title;        Title of x axis
                                            // string y_title;        Title of y axis
                                            // int Label_angle;       Label angle of x axis, for 90 degree labeling would be (-90)
                                            // AxisEnabled x_indention;  Labeling indention option of x axis
                                            // Color x_indention_color;  Labeling indention color of x axis
                                            new BrimeDexCharts.chart_area_params("dynamic_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount,
                                               Streams[0].TimeFormat, "0.000", "",
                                               BrimeDex.Analysis.ReturnDynamicParameterString(BrimeDex.Analysis.timeseries_output_result1, Streams),-90,AxisEnabled.False,
                                               Color.Black),
                                            new BrimeDexCharts.chart_serie_params( "dynamic_chart", "dynamic_result1",SeriesChartType.Line, Color.Black,
                                            1,Color.Black,GradientStyle.None,2,MarkerStyle.Circle,Color.Black,Color.Black,1 ,ChartValueType.DateTime,
                                            ChartValueType.Double,AxisType.Primary,AxisType.Primary)
                                        });
            // Points use the derived stream's own timestamps as DateTime x values. Progress runs
            // from 0 to 99 for this series and then starts again for the second one.
            for (int i = 0; i < QDS.Statistics.length(); i++)
            {
                dynamic_chart.Series["dynamic_result1"].Points.AddXY(QDS.Time[i],QDS.Statistics.dataArray[i]);
                worker.ReportProgress(100 * i / QDS.Statistics.length());
            }
            // The second derived series is set by timeseries_output_result2. It is drawn in
            // OrangeRed on the secondary y axis (AxisType.Secondary), so its scale does not depend
            // on the first series.
            NSAllClasses.AllClasses.QuantityDataStream QDS2 = BrimeDex.Analysis.ReturnDynamicComparativeAnalysisStream(worker, Streams[0], Streams[1], BrimeDex.Analysis.timeseries_output_result2);
            graph_properties.chart_setup(dynamic_chart, "dynamic_chart",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            // chart_area_param contains the following parameters
                                            // string chart_name;     Name of the chart series to which this area belongs
                                            // string x_title;        Title of x axis
                                            // string y_title;        Title of y axis
                                            // int Label_angle;       Label angle of x axis, for 90 degree labeling would be (-90)
                                            // AxisEnabled x_indention;  Labeling indention option of x axis
                                            // Color x_indention_color;  Labeling indention color of x axis
                                            new BrimeDexCharts.chart_area_params("dynamic_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount,
                                               Streams[0].TimeFormat, "0.000", "",
                                               BrimeDex.Analysis.ReturnDynamicParameterString(BrimeDex.Analysis.timeseries_output_result2,Streams),-90,AxisEnabled.True,
                                               Color.OrangeRed),
                                            new BrimeDexCharts.chart_serie_params( "dynamic_chart", "dynamic_result2",SeriesChartType.Line, Color.OrangeRed,
                                            1,Color.OrangeRed,GradientStyle.None,2,MarkerStyle.Circle,Color.OrangeRed,Color.OrangeRed,1 ,ChartValueType.DateTime,
                                            ChartValueType.Double,AxisType.Primary,AxisType.Secondary)
                                        });
            for (int i = 0; i < QDS2.Statistics.length(); i++)
            {
                dynamic_chart.Series["dynamic_result2"].Points.AddXY(QDS2.Time[i], QDS2.Statistics.dataArray[i]);
                worker.ReportProgress(100 * i / QDS2.Statistics.length());
            }
            //Reset X/Y Axis
            graph_properties.chart_set_axis_boundry(dynamic_chart, "dynamic_chart");
            // The chart gets its tab only after all points are added and the axes reset, so a
            // half-built chart is never shown.
            stcAnalysis.TabPages.Add(pageIndx.ToString(), "Dynamic Analysis");
            stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Controls.Add(dynamic_chart);
            stcAnalysis.SelectedTab = stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1];

            // This tab has no comparison text of its own, so it copies the last tabpage_info
            // entry. If the list is empty, the index is -1 and this throws.
            tabpage_info.Add(tabpage_info[tabpage_info.Count-1]);

            pageIndx++;
            return;
        }
        /// <summary>
        /// Compares the actual Streams[1] values with values reconstructed from the stream pair, as
        /// two line series on one chart. The result goes on a new "Reconstruction Compare" tab.
        /// </summary>
        public void ReconstructPlot(BackgroundWorker worker,List<NSAllClasses.AllClasses.QuantityDataStream> Streams)
        {
            if (stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].InvokeRequired)
            {
                stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Invoke(new ReconstructPlotDelegate(ReconstructPlot), new object[] { worker, Streams});
                return;
            }
            int pageIndx = stcAnalysis.TabCount;
            Chart reconstruct_chart = new Chart();
            // The actual series is drawn in black on the primary y axis. Its axis title is
            // "Actual- " plus Streams[1]'s quantity name and unit.
            graph_properties.chart_setup(reconstruct_chart, "reconstruct_chart",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            new BrimeDexCharts.chart_area_params("reconstruct_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount,
                                               Streams[1].TimeFormat, "0.000", "","Actual- "+
                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[1].DataFormat)+" ("+
                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1, Streams[1].DataFormat)+")"
                                               ,-90,AxisEnabled.False,Color.Black),
                                            new BrimeDexCharts.chart_serie_params("reconstruct_chart" , "actual_chart", SeriesChartType.Line, Color.Black,
                                            1,Color.Black , GradientStyle.None, 2, MarkerStyle.Circle, Color.Black, Color.Black, 1 , ChartValueType.DateTime,
                                            ChartValueType.Double,AxisType.Primary,AxisType.Primary)
                                        });
            // The reconstructed series is drawn in OrangeRed on the secondary y axis. It is titled
            // from the same Streams[1] quantity, so both axes describe one quantity.
            graph_properties.chart_setup(reconstruct_chart, "reconstruct_chart",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            new BrimeDexCharts.chart_area_params("reconstruct_chart", DateTimeIntervalType.Auto, IntervalAutoMode.VariableCount,
                                               Streams[1].TimeFormat, "0.000", "","Reconstructed- "+
                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[1].DataFormat)+" ("+
                                               NSAllClasses.AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1, Streams[1].DataFormat)+")"
                                               ,-90,AxisEnabled.True, Color.OrangeRed),
                                            new BrimeDexCharts.chart_serie_params("reconstruct_chart", "reconstruct_chart",SeriesChartType.Line, Color.OrangeRed,
                                            1,Color.OrangeRed,GradientStyle.None,2,MarkerStyle.Circle,Color.OrangeRed,Color.OrangeRed,1 ,ChartValueType.DateTime,
                                                ChartValueType.Double,AxisType.Primary,AxisType.Secondary)
                                        });
            // Both derived streams are computed with Streams[1] first and Streams[0] second, and
            // the helper then fills the two series' point collections directly. The selectors 12
            // and 13 are passed to BrimeDex.Analysis as they stand.
            BrimeDex.Analysis.ReturnReconstructedDataPoints(Streams[0],Streams[1],
                BrimeDex.Analysis.ReturnDynamicComparativeAnalysisStream(worker, Streams[1], Streams[0], 12),
                BrimeDex.Analysis.ReturnDynamicComparativeAnalysisStream(worker, Streams[1], Streams[0], 13),
                reconstruct_chart.Series["actual_chart"].Points, reconstruct_chart.Series["reconstruct_chart"].Points);
            //Reset X/Y Axis
            graph_properties.chart_set_axis_boundry(reconstruct_chart,"reconstruct_chart");
            // As in DynamicPlot, the fully built chart is placed on a new tab keyed by the count
            // captured before adding, and that tab is selected.
            stcAnalysis.TabPages.Add(pageIndx.ToString(), "Reconstruction Compare");
            stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Controls.Add(reconstruct_chart);
            stcAnalysis.SelectedTab = stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1];

            // Copies the last tabpage_info entry so this tab has one too; the list must not be
            // empty.
            tabpage_info.Add(tabpage_info[tabpage_info.Count - 1]);

            pageIndx++;
            return;
        }
        /// <summary>
        /// Draws each stream's spectral density and the pair's cross spectral density on one chart,
        /// then shows it on a new "Cross Power Spectral Density" tab.
        /// </summary>
        public void CrossPowerDensityPlot(BackgroundWorker worker,List<NSAllClasses.AllClasses.QuantityDataStream> Streams)
        {
            if (stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].InvokeRequired)
            {
                stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Invoke(new CrossPowerDensityPlotDelegate(CrossPowerDensityPlot), new object[] { worker, Streams});
                return;
            }
            int pageIndx = stcAnalysis.TabCount;
            // Looks up each stream's device in the shared sensor list so its series can carry a
            // readable label.
            int device_idx_1 = (NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(Streams[0].DeviceID));
            int device_idx_2 = (NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(Streams[1].DeviceID));


            // A device index in range gives the sensor's customized name; otherwise the numeric
            // device ID is used. Either way, "-" and the quantity name are appended, so an unknown
            // device 1234 gives "1234-" followed by the quantity name.
            string name1 = ((device_idx_1 > -1 && device_idx_1 < NSAllClasses.AllClasses.DemoSensorList.Sensor.Count) ?
                NSAllClasses.AllClasses.DemoSensorList.Sensor[device_idx_1].Info.CustomizedDeviceName : Streams[0].DeviceID.ToString()) + "-" +
                NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[0].DataFormat);
            string name2 = ((device_idx_2 > -1 && device_idx_2 < NSAllClasses.AllClasses.DemoSensorList.Sensor.Count) ?
                NSAllClasses.AllClasses.DemoSensorList.Sensor[device_idx_2].Info.CustomizedDeviceName : Streams[1].DeviceID.ToString()) + "-" +
                NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Streams[1].DataFormat);
            //initiate
            Chart cross_power_spectral_density = new Chart();
            //power_spepctral 1
            graph_properties.chart_setup(cross_power_spectral_density, "cross_power_spectral_density",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            new BrimeDexCharts.chart_area_params("cross_power_spectral_density", DateTimeIntervalType.NotSet, IntervalAutoMode.VariableCount,
                                                "0.0e0", "0.000",
                                                "Frequency (Hz)",
                                                "Spectral Density (dB/Hz)",
                                                -90,AxisEnabled.False, Color.Black),
                                            new BrimeDexCharts.chart_serie_params("cross_power_spectral_density",name1, SeriesChartType.Line, Color.Red,
                                                1,Color.Red, GradientStyle.None, 2, MarkerStyle.Circle, Color.Red, Color.Red, 1 , ChartValueType.Double,
                                                ChartValueType.Double,AxisType.Primary,AxisType.Primary)
                                        });
            //power_spepctral 2
            graph_properties.chart_setup(cross_power_spectral_density, "cross_power_spectral_density",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            new BrimeDexCharts.chart_area_params("cross_power_spectral_density", DateTimeIntervalType.NotSet, IntervalAutoMode.VariableCount,
                                                "0.0e0", "0.000",
                                                "Frequency (Hz)",
                                                "Spectral Density (dB/Hz)",
                                                -90,AxisEnabled.False, Color.Black),
                                            new BrimeDexCharts.chart_serie_params("cross_power_spectral_density",name2, SeriesChartType.Line, Color.Green,
                                                1,Color.Green, GradientStyle.None, 2, MarkerStyle.Square, Color.Green, Color.Green, 1 , ChartValueType.Double,
                                                ChartValueType.Double,AxisType.Primary,AxisType.Primary)
                                        });
            //phase spectral density
            graph_properties.chart_setup(cross_power_spectral_density, "cross_power_spectral_density",
                new System.Drawing.Size(this.stcAnalysis.Width - 15,                    // TabPage.Width
                                        this.stcAnalysis.Height - 30                      // TabPage.Height
                                       ),
                                        new object[]
                                        {
                                            new BrimeDexCharts.chart_area_params("cross_power_spectral_density", DateTimeIntervalType.NotSet, IntervalAutoMode.VariableCount,
                                                "0.0e0", "0.000",
                                                "Frequency (Hz)",
                                                "Cross Power Spectral Density (dB)",
                                                -90,AxisEnabled.True, Color.OrangeRed),
                                            new BrimeDexCharts.chart_serie_params("cross_power_spectral_density","Cross PowerSpectral Density", SeriesChartType.Line, Color.Black,
                                            1,Color.Black , GradientStyle.None, 2, MarkerStyle.Triangle, Color.Black, Color.Black, 1 , ChartValueType.Double,
                                                ChartValueType.Double,AxisType.Primary,AxisType.Secondary)
                                        });
            // name1 and name2 are used as series keys, so these lookups depend on the two names
            // being different. The helper fills all three point collections. The cross density
            // goes on the secondary y axis, titled in dB, while the two spectral densities share
            // the primary axis in dB/Hz.
            BrimeDex.Analysis.ReturnDataPointFroCrossPowerSpectralDensityPlot(worker,Streams[0],Streams[1],
                cross_power_spectral_density.Series[name1].Points,cross_power_spectral_density.Series[name2].Points,
                cross_power_spectral_density.Series["Cross PowerSpectral Density"].Points);
            //Reset X/Y Axis
            graph_properties.chart_set_axis_boundry(cross_power_spectral_density,"cross_power_spectral_density");
            //Reset chart legend
            if (cross_power_spectral_density.Legends.Count > 0)
            {
                // The legend is turned on, or added if the chart has none, because the three
                // series differ only by color, marker and name.
                cross_power_spectral_density.Legends[0].Enabled = true;
            }
            else
            {
                cross_power_spectral_density.Legends.Add("");
                cross_power_spectral_density.Legends[0].Enabled = true;
            }
            // Like the other plots, the chart joins a new tab keyed by the captured count and that
            // tab is selected.
            stcAnalysis.TabPages.Add(pageIndx.ToString(), "Cross Power Spectral Density");
            stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Controls.Add(cross_power_spectral_density);
            stcAnalysis.SelectedTab = stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1];
            // Copies the last tabpage_info entry so this tab has one as well; the list must not be
            // empty.
            tabpage_info.Add(tabpage_info[tabpage_info.Count - 1]);
            pageIndx++;
            return;
        }
    }
}
