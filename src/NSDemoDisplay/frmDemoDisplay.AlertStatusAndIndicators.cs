/*
 * Reads alert-status rows and sensor streams into grids and charts on the main demo form, and
 * manages the chart windows and toolbar state. The alert handlers build MySQL queries against a
 * schema named after the logged-in account and load the results through
 * frmAlertGeneration.importMysqlTableToDataGridView. They then rewrite the numeric Quantity,
 * Status and AlertType cells in place as text and colour each row. The chart handlers share the
 * main_charts list and DemoSeriesList, so a chart detached into its own window can later be
 * removed from both when that window closes. button1_Click_7 slices a date range into fixed
 * periods and plots one indicator value per slice for the sensor picked in the grid.
 */
using AForge.Math;

using DocumentFormat.OpenXml;

using Ionic.Zip;

using MySql.Data.MySqlClient;

using NSAllClasses;

using static NSAllClasses.AllClasses;

using NSDemoDisplay;

using NSLogin;


using BrimeDex;

using System;

using System.Collections.Concurrent;

using System.Collections.Generic;

using System.ComponentModel;

using System.Data;

using System.Data.SqlServerCe;


using System.Drawing;


using System.IO.Ports;

using System.Linq;


using System.Net.Http;


using System.Security.Cryptography;


using System.Text.Json;



using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;


using Series = System.Windows.Forms.DataVisualization.Charting.Series;



namespace NSDemoDisplay

    {
    public partial class frmDemoDisplay:Form

        {

        #region DEMO



        /// <summary>
        /// Wraps a schema name for use inside backtick quotes by doubling every backtick, so a name
        /// like a`b becomes a``b and stays one identifier; null becomes an empty string.
        /// </summary>
        private static string EscapeSchemaName( string name )

            {

            return ( name ?? "" ).Replace("`","``");

            }



        /// <summary>
        /// Shows only the newest status row of each alert: the inner query finds the latest
        /// LastUpdateTime per idAlert and the join keeps the row carrying that time.
        /// </summary>
        private void button1_Click_5( object sender,EventArgs e )

            {

            frmAlertGeneration.importMysqlTableToDataGridView(@"

                SELECT tt.*

                FROM `" + EscapeSchemaName(frmLogin.Variables.Account.USERNAME) + @"`.AlertStatus tt

                INNER JOIN

                    (SELECT idAlert,DeviceID,SiteID,Quantity,Status,AlertType, MAX(LastUpdateTime) AS MaxDateTime

                    FROM `" + EscapeSchemaName(frmLogin.Variables.Account.USERNAME) + @"`.AlertStatus

                    GROUP BY idAlert) groupedtt 

                ON tt.idAlert = groupedtt.idAlert 

                AND tt.LastUpdateTime = groupedtt.MaxDateTime",dataGridViewStatus);



            // The grid now holds raw numbers from the database, and each row is rewritten in place
            // to readable text; the same translation is repeated in buttonShowStatusLogs_Click.
            for( int k = 0; k < dataGridViewStatus.Rows.Count; k++ )

                {

                // The stored quantity code is read as a 16-bit integer and widened to uint before
                // QuantityBank turns it into a quantity name.
                dataGridViewStatus.Rows[k].Cells["Quantity"].Value = QuantityBank.GetQuantityNameFromDataFormat( (uint)Convert.ToInt16( dataGridViewStatus.Rows[k].Cells["Quantity"].Value ) );



                // Status codes map to a label and row colour: 0 Normal green, 1 VERY HIGH ALERT
                // red, 2 HIGH WARNING yellow, 3 LOW WARNING yellow, 4 VERY LOW ALERT red; any
                // other code is shown as Normal in green.
                switch( Convert.ToInt16( dataGridViewStatus.Rows[k].Cells["Status"].Value ) )

                    {

                    case 0:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "Normal";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Green;

                    break;



                    case 1:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "VERY HIGH ALERT";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Red;

                    break;



                    case 2:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "HIGH WARNING";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Yellow;

                    break;



                    case 3:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "LOW WARNING";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Yellow;

                    break;



                    case 4:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "VERY LOW ALERT";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Red;

                    break;



                    default:

                    dataGridViewStatus.Rows[k].Cells["Status"].Value = "Normal";

                    dataGridViewStatus.Rows[k].DefaultCellStyle.BackColor = Color.Green;

                    break;

                    }



                // Alert type 1 is shown as THRESHOLD_ALERT_1D, 2 as THRESHOLD_ALERT_2D and 3 as
                // DISCONNECTION_ALERT; any other value is shown as THRESHOLD_ALERT_1D.
                switch( Convert.ToInt16( dataGridViewStatus.Rows[k].Cells["AlertType"].Value ) )

                    {

                    case 1:

                    dataGridViewStatus.Rows[k].Cells["AlertType"].Value = "THRESHOLD_ALERT_1D";

                    break;



                    case 2:

                    dataGridViewStatus.Rows[k].Cells["AlertType"].Value = "THRESHOLD_ALERT_2D";

                    break;



                    case 3:

                    dataGridViewStatus.Rows[k].Cells["AlertType"].Value = "DISCONNECTION_ALERT";

                    break;



                    default:

                    dataGridViewStatus.Rows[k].Cells["AlertType"].Value = "THRESHOLD_ALERT_1D";

                    break;

                    }

                }



            }



        /// <summary>
        /// Replaces the grid with the status history of the alert in the row of the first selected
        /// cell, highest idAlertStatus first, limited by comboBoxLimitStatusLog.
        /// </summary>
        private void buttonShowStatusLogs_Click( object sender, EventArgs e )

            {

            if( dataGridViewStatus.Rows.Count == 0 )

                {

                return;

                }



            int indx = dataGridViewStatus.SelectedCells[0].RowIndex;



            long idAlert;

            // The id is parsed as a long before it is put into the SQL text, so only a number
            // reaches the query; a cell that does not parse ends the handler with the grid
            // unchanged.
            if( !long.TryParse( Convert.ToString( dataGridViewStatus.Rows[indx].Cells["idAlert"].Value ), out idAlert ) )

                {

                return;

                }



            string query =

            "SELECT * FROM `" + EscapeSchemaName(frmLogin.Variables.Account.USERNAME) + "`.AlertStatus where idAlert = " + idAlert.ToString() + " order by idAlertStatus desc ";



            // Index 0 gives 10 rows, 1 gives 100, 2 gives 1000 and 4 adds no limit; any index not
            // listed falls back to 10 rows.
            int k = comboBoxLimitStatusLog.SelectedIndex;

            switch( k )

                {

                case 0:

                query += "limit 10;";

                break;



                case 1:

                query += "limit 100;";

                break;



                case 2:

                query += "limit 1000;";

                break;



                case 4:

                query += ";";

                break;



                default:

                query += "limit 10;";

                break;

                }



            // The query uses SELECT *, so the history rows keep the idAlert column and the handler
            // can be run again on a row of the history itself.
            frmAlertGeneration.importMysqlTableToDataGridView(query,dataGridViewStatus);

            // Same translation as in button1_Click_5: quantity code to name, status code to label
            // and colour, alert-type code to name.
            for( int j = 0; j < dataGridViewStatus.Rows.Count; j++ )

                {

                dataGridViewStatus.Rows[j].Cells["Quantity"].Value = QuantityBank.GetQuantityNameFromDataFormat( (uint)Convert.ToInt16( dataGridViewStatus.Rows[j].Cells["Quantity"].Value ) );



                switch( Convert.ToInt16( dataGridViewStatus.Rows[j].Cells["Status"].Value ) )

                    {

                    case 0:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "Normal";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Green;

                    break;



                    case 1:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "VERY HIGH ALERT";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Red;

                    break;



                    case 2:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "HIGH WARNING";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;

                    break;



                    case 3:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "LOW WARNING";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Yellow;

                    break;



                    case 4:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "VERY LOW ALERT";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Red;

                    break;



                    default:

                    dataGridViewStatus.Rows[j].Cells["Status"].Value = "Normal";

                    dataGridViewStatus.Rows[j].DefaultCellStyle.BackColor = Color.Green;

                    break;

                    }



                switch( Convert.ToInt16( dataGridViewStatus.Rows[j].Cells["AlertType"].Value ) )

                    {

                    case 1:

                    dataGridViewStatus.Rows[j].Cells["AlertType"].Value = "THRESHOLD_ALERT_1D";

                    break;



                    case 2:

                    dataGridViewStatus.Rows[j].Cells["AlertType"].Value = "THRESHOLD_ALERT_2D";

                    break;



                    case 3:

                    dataGridViewStatus.Rows[j].Cells["AlertType"].Value = "DISCONNECTION_ALERT";

                    break;



                    default:

                    dataGridViewStatus.Rows[j].Cells["AlertType"].Value = "THRESHOLD_ALERT_1D";

                    break;

                    }



                }



            }



        private void buttonModify_Click( object sender,EventArgs e )

            {

            }



        /// <summary>
        /// Clicking any cell selects its whole row, so the row that buttonShowStatusLogs_Click
        /// reads is shown as selected.
        /// </summary>
        private void dataGridViewStatus_SelectionChanged( object sender,EventArgs e )

            {

            if( dataGridViewStatus.SelectedCells.Count == 0 )

                {

                return;

                }



            int indx = dataGridViewStatus.SelectedCells[0].RowIndex;

            dataGridViewStatus.Rows[indx].Selected = true;



            }



        /// <summary>
        /// Builds a table with a Time column and one column per synchronized stream, fills it
        /// sample by sample and shows it on a new Export tab of stcAnalysis.
        /// </summary>
        private void buttonSowdata_Click( object sender,EventArgs e )

            {



            if( SynchronizedStreams.Count == 0 )

                {

                return;

                }



            DataTable table = new DataTable("MyDataTable");

            table.Columns.Add("Time");

            for( int z = 0; z < SynchronizedStreams.Count; z++ )

                {

                int sensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(SynchronizedStreams[z].DeviceID);

                // A column is named device name, quantity name and stream index joined by dashes;
                // the trailing index keeps names unique when two streams share device and
                // quantity, and a device ID not found in DemoSensorList leaves the name part
                // empty.
                string columnName =( ( sensorIndx > -1 && sensorIndx < AllClasses.DemoSensorList.Sensor.Count ) ? AllClasses.DemoSensorList.Sensor[sensorIndx].Info.CustomizedDeviceName : "" ) + "-" + QuantityBank.GetQuantityNameFromDataFormat(SynchronizedStreams[z].DataFormat) + "-" + z.ToString();

                table.Columns.Add(columnName);

                }



            // One buffer is reused for every row: slot 0 holds the time and slot w + 1 holds
            // stream w; table.Rows.Add copies its values into the new row.
            string[] data = new string[SynchronizedStreams.Count + 1];

            // Row count follows stream 0's Time list, so every stream needs at least that many
            // entries in Statistics.dataArray.
            for( int f = 0; f < SynchronizedStreams[0].Time.Count; f++ )

                {

                data[0] = SynchronizedStreams[0].Time[f].ToString();

                for( int w = 0; w < SynchronizedStreams.Count; w++ )

                    {

                    data[w + 1] = SynchronizedStreams[w].Statistics.dataArray[f].ToString();

                    }



                table.Rows.Add(data);



                }



            DataGridView dataGrid = new DataGridView();

            dataGrid.DataSource = table;



            // The new tab gets the current tab count as its key and Export as its caption, and the
            // grid is added to the last tab, which is the one just added.
            stcAnalysis.TabPages.Add(stcAnalysis.TabPages.Count.ToString(),"Export");

            dataGrid.Dock = DockStyle.Fill;

            stcAnalysis.TabPages[stcAnalysis.TabPages.Count - 1].Controls.Add(dataGrid);



            }



        private void helpToolStripMenuItem_Click( object sender,EventArgs e )

            {



            }



        #endregion DEMO







        #region GDS_MainForm



        private void button1_Click_6( object sender,EventArgs e )

            {



            }



        /// <summary>
        /// Runs when a detached chart window closes: it finds the chart whose Name equals the
        /// window's Name, drops it from main_charts and clears every DemoSeriesList entry bound to
        /// that chart name.
        /// </summary>
        private void main_chart_form_closing( object sender, EventArgs e )

            {

            Form chartForm = (Form)sender;



            for( int z = 0; z < main_charts.Count; z++ )

                {

                if( main_charts[z].Name.Equals(chartForm.Name) )

                    {

                    main_charts.RemoveAt(z);



                    // RemoveEntry resets the entry in place, so no entry moves and the walk
                    // checks every one.
                    for( int k = 0; k < DemoSeriesList.Series.Count(); k++ )

                        {



                        if( DemoSeriesList.Series[k].ChartName.Equals(chartForm.Name) )

                            {

                            DemoSeriesList.RemoveEntry((uint)k);

                            }

                        }



                    // Only the first chart with a matching name is handled; the return stops the
                    // walk, which also keeps z valid after RemoveAt.
                    return;

                    }

                }

            }



        /// <summary>
        /// Same removal as main_chart_form_closing: the matching chart leaves main_charts and every
        /// series entry bound to its name is cleared.
        /// </summary>
        private void lab_chart_form_closing( object sender,EventArgs e )

            {



            Form chartForm = (Form)sender;

            for( int z = 0; z < main_charts.Count; z++ )

                {

                if( main_charts[z].Name.Equals(chartForm.Name) )

                    {

                    main_charts.RemoveAt(z);



                    for( int k = 0; k < DemoSeriesList.Series.Count(); k++ )

                        {

                        if( DemoSeriesList.Series[k].ChartName.Equals(chartForm.Name) )

                            {

                            DemoSeriesList.RemoveEntry((uint)k);

                            }

                        }



                    return;

                    }

                }

            }



        #region tsb_dubplot_btn_Click

        /// <summary>
        /// Moves the current chart, the last entry of main_charts, into a new MDI child window of
        /// graph_forms and then starts a fresh chart with no curves on either axis.
        /// </summary>
        private  void Subplot_Click( object sender,EventArgs e )

            {

            Subplot.ImageScaling = ToolStripItemImageScaling.SizeToFit;

            Form chartForm = new Form();



            chartForm.ShowIcon = false;

            // The title number is the part of the last chart's name after its first eleven
            // characters plus one, so a name whose tail is 3 gives Chart-4; a tail that is not an
            // integer makes int.Parse throw.
            chartForm.Text = "Chart-" + ( int.Parse(main_charts[main_charts.Count() - 1].Name.Substring(11)) + 1 ).ToString();



            // The window takes the chart's own name, which main_chart_form_closing later uses to
            // find the chart and its series.
            chartForm.Name = main_charts[main_charts.Count - 1].Name;

            chartForm.FormClosing += new FormClosingEventHandler(main_chart_form_closing);

            // graph_forms is rebuilt if its window was closed, because a disposed form cannot be
            // an MDI parent or be shown again.
            if( graph_forms.IsDisposed )

                {

                graph_forms = new SubPlot();

                }



            chartForm.MdiParent = graph_forms;

            // Every read of main_charts[Count - 1] happens before create_new_main_chart is called,
            // so all of them refer to the chart being detached.
            chartForm.Controls.Add(main_charts[main_charts.Count - 1]);

            main_charts[main_charts.Count - 1].Dock = DockStyle.Fill;



            graph_forms.Show();

            chartForm.Show();

            create_new_main_chart();

            rbLeftAxis.Checked = true;



            RemoveAllCurves("Left");

            RemoveAllCurves("Right");

            }



        /// <summary>
        /// Hovering shows the button image at its own size and leaving scales it back to fit the
        /// button.
        /// </summary>
        private  void Subplot_MouseLeave( object sender,EventArgs e )

            {

            Subplot.ImageScaling = ToolStripItemImageScaling.SizeToFit;

            }



        private  void Subplot_MouseEnter( object sender,EventArgs e )

            {

            Subplot.ImageScaling = ToolStripItemImageScaling.None;

            }

        #endregion tsb_dubplot_btn_Click



        #region tsb_find_peak_btn_Click

        /// <summary>
        /// Each click flips the image scaling between None and SizeToFit, so the button's look
        /// shows which of two states it is in.
        /// </summary>
        private  void ts_find_points_Click( object sender, EventArgs e )

            {

            if( ts_find_points.ImageScaling == ToolStripItemImageScaling.None )

                {

                ts_find_points.ImageScaling = ToolStripItemImageScaling.SizeToFit;

                }

            else

                {

                ts_find_points.ImageScaling = ToolStripItemImageScaling.None;

                }

            }

        #endregion tsb_find_peak_btn_Click



        #region alert management

        private void alertGenerationToolStripMenuItem_Click( object sender,EventArgs e )

            {

            frmAlertMgmt f = new frmAlertMgmt();

            f.Show();

            }

        #endregion alert management



        /// <summary>
        /// Plots one indicator value per time slice for the first sensor in the grid and the
        /// quantity picked there, from dateTimePickerFrom to dateTimePickerTo.
        /// </summary>
        private  void button1_Click_7( object sender, EventArgs e )

            {

            splitContainer12.Panel2.Controls.Clear();



            int period_minutes = 0;



            // Slice length in minutes: 15, 30, 60, 4 h, 6 h, 12 h, 1 day, 7, 14, 30, 90, 180 or
            // 365 days for indices 0 to 12, so index 11 gives 259200 and index 12 gives 525600;
            // any other index gives 6 minutes.
            switch (comboBoxTimeFrame.SelectedIndex)

                {

                case 0:

                period_minutes = 15;

                break;



                case 1:

                period_minutes = 30;

                break;



                case 2:

                period_minutes = 60;

                break;



                case 3:

                period_minutes = 4 * 60;

                break;



                case 4:

                period_minutes = 6 * 60;

                break;



                case 5:

                period_minutes = 12 * 60;

                break;



                case 6:

                period_minutes = 24 * 60;

                break;



                case 7:

                period_minutes = 24 * 60 * 7;

                break;



                case 8:

                period_minutes = 24 * 60 * 14;

                break;





                case 9:

                period_minutes = 24 * 60 * 30;

                break;



                case 10:

                period_minutes = 24 * 60 * 90;

                break;



                case 11:

                period_minutes = 24 * 60 * 90 *2;

                break;



                case 12:

                period_minutes= 24*60*365;

                break;



                default:

                period_minutes = 6;

                break;

                }



            CursorStatusUpdate();



            List<string> deviceIDS = GetDataGridSensorID_new();

            // Only the first sensor ID from the grid is plotted.
            if( deviceIDS.Count == 0 )

                {

                MessageBox.Show("Please select a device in the Sensor List!");

                // The call is repeated before returning, as it is at the end of the handler when a
                // sensor is found.
                CursorStatusUpdate();

                return;

                }

            int index = AllClasses.DemoSensorList.GetSensorIndxFromHexID(deviceIDS[0]);



            if( index > -1 && index < AllClasses.DemoSensorList.Sensor.Count )

                {

                DeviceClass sd = AllClasses.DemoSensorList.Sensor[ index ];



                // The plot is drawn only if the sensor holds a stream of the quantity picked in
                // the grid; otherwise no chart is added.
                uint dataformat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity());



                if( sd.DoesThisQuantityExist(dataformat) )

                    {

                    Chart chart = new Chart();



                    chart.Dock = DockStyle.Fill;

                    // The chart comes from graph_properties.create_new_main_chart, and its first
                    // chart area and first series receive the indicator values.
                    chart = graph_properties.create_new_main_chart();



                    chart.ChartAreas[0].AxisY.Title = comboBoxIndicator.Text;

                    chart.Titles.Add(sd.Info.CustomizedDeviceName + "-" + QuantityBank.GetQuantityNameFromDataFormat(dataformat) + "(" + QuantityBank.GetQuantityUnitFromDataFormat(1, dataformat) + ")");



                    splitContainer12.Panel2.Controls.Add(chart);



                    // Picker values are turned to UTC before slicing. For From 00:00, To 01:00 and
                    // index 0, slices start at 00:00, 00:15, 00:30, 00:45 and 01:00; the last one
                    // has its end clamped to 01:00, giving at most five points.
                    DateTime start_time = dateTimePickerFrom.Value.ToUniversalTime();

                    DateTime end_time = start_time.AddMinutes(period_minutes);

                    List<DataPoint> PeakPoints = new List<DataPoint>();

                    List<DataPoint> Points = new List<DataPoint>();



                    int ifft_average=0;

                    while (start_time <= dateTimePickerTo.Value.ToUniversalTime())

                        {

                        if( end_time > dateTimePickerTo.Value.ToUniversalTime() )

                            {

                            end_time = dateTimePickerTo.Value.ToUniversalTime();

                            }



                        // A point is added only when the database fill for this slice and quantity
                        // returns true; empty or failed slices still advance the window.
                        if( LocalFillDataForOneDeviceFromDataBase(sd.Info.DID,start_time,end_time,dataformat) )

                            {

                            PeakPoints.Clear();



                            QuantityDataStream filed = AllClasses.DemoSensorList.Sensor[ index ].Data.GetStream(dataformat);

                            // Indicators 0 to 6 rebuild the spectrum and peak list for each slice;
                            // for 7 and above both are skipped and the statistics of the filled
                            // stream are used.
                            if( comboBoxIndicator.SelectedIndex<7 )

                                {

                                ifft_average = Analysis.ReturnFFTofStream(filed, PeakPoints);

                                Points = Analysis.FindPeaks(PeakPoints);

                                }



                            // Indicators 1 to 6 read the first, second or third peak; a slice
                            // with fewer peaks than that adds no point.
                            if( comboBoxIndicator.SelectedIndex < 1 || comboBoxIndicator.SelectedIndex > 6 || Points.Count > (comboBoxIndicator.SelectedIndex - 1) % 3 )

                            switch (comboBoxIndicator.SelectedIndex)

                                {

                                case 0:

                                // Indicator 0 plots the value that ReturnFFTofStream returned for
                                // this slice, at the slice start time as an OLE date.
                                chart.Series[0].Points.AddXY(start_time.ToOADate(),ifft_average);

                                break;



                                case 1:

                                // Indicators 1 to 3 take the X value (position) of the first,
                                // second or third peak and 4 to 6 take the Y value (height).
                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[0].XValue);

                                break;



                                case 2:

                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[1].XValue);

                                break;



                                case 3:

                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[2].XValue);

                                break;



                                case 4:

                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[0].YValues[0]);

                                break;



                                case 5:

                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[1].YValues[0]);

                                break;



                                case 6:

                                chart.Series[ 0 ].Points.AddXY(start_time.ToOADate(),Points[2].YValues[0]);

                                break;



                                case 7:

                                // Indicators 7 to 12 plot the stream statistics of the slice:
                                // mean, s, Q2, max, min and range.
                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.mean());

                                break;



                                case 8:

                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.s());

                                break;



                                case 9:

                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.Q2());

                                break;



                                case 10:

                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.max());

                                break;



                                case 11:

                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.min());

                                break;



                                case 12:

                                chart.Series[0].Points.AddXY(start_time.ToOADate(),filed.Statistics.range());

                                break;



                                default:

                                break;

                                }



                            }



                        // Both ends move forward by one period, so slices follow each other
                        // without gaps.
                        start_time = start_time.AddMinutes( period_minutes );

                        end_time = end_time.AddMinutes(period_minutes);

                        chart.Update();

                        // Moving the splitter one pixel and back makes the panels lay out again,
                        // so the chart is redrawn while the loop is still running.
                        splitContainer12.SplitterDistance += 1;

                        splitContainer12.SplitterDistance -= 1;

                        }



                    }



                CursorStatusUpdate();

                }

            }

        #region tsbZoomIn_Click

        /// <summary>
        /// Turns on mouse zoom and range selection on both axes of the last chart in main_charts,
        /// sets the cross cursor and swaps which zoom button is enabled.
        /// </summary>
        private  void event_FFT_Click(object sender, EventArgs e)

            {

            try

                {

                this.Cursor = Cursors.Cross;

                tsbZoomIn.Enabled = false;

                tsbZoomOut.Enabled = true;



                // zoom for X-Axis

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScaleView.Zoomable = true;                // enable zoom, true = allow chart to zoom, false = disallow chart to zoom

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScaleView.MinSize = 2;                    // zoom level = 2 seconds

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScaleView.MinSizeType = DateTimeIntervalType.Seconds; // set interval type of minimum zoom level to seconds 

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Seconds;       // interval type of scroll bar

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScaleView.SmallScrollSizeType = DateTimeIntervalType.Seconds;           // interval type of scroll bar



                // Cursor steps are 0.0005 on X, with Milliseconds as the interval type, and 0.0001
                // on Y, so selections can start and end between samples.
                main_charts[main_charts.Count()-1].ChartAreas[0].CursorX.IntervalType = DateTimeIntervalType.Milliseconds;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorX.Interval = 0.0005;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorX.IsUserEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorX.IsUserSelectionEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;





                // zoom for Y-Axis

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;                // enable zoom, true = allow chart to zoom, false = disallow chart to zoom

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScaleView.SmallScrollMinSize = 0.01;          // zoom level

                  main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScaleView.SmallScrollSize = 0.01;



                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;



                 main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;                // enable zoom, true = allow chart to zoom, false = disallow chart to zoom



                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.Interval = 0.0001;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;







                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].CursorY.IsUserSelectionEnabled = true;

                main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScaleView.Zoomable = true;                // enable zoom, true = allow chart to zoom, false = disallow chart to zoom

                main_charts[main_charts.Count()-1].ChartAreas[0].AxisY.ScrollBar.IsPositionedInside = true;



                }

            catch( Exception ex )

                {

                // Any failure, such as main_charts being empty, is shown in the status strip and
                // the cursor is put back to the default.
                tsslStatus.Text = ex.Message;

                this.Cursor = Cursors.Default;

                }

            }
        #endregion tsbZoomIn_Click

        #endregion GDS_MainForm

        }
    }
