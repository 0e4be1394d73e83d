/*
 * Turns each checked row of the report list into a chart image and, optionally, a data export. For
 * each checked row, up to two sensor quantities are loaded from the database into the shared
 * ReportChart. The trend and spike filters the row selects are applied, and the filtered points
 * are copied back into the two streams. Those streams then feed a time-series, scatter or
 * histogram chart, which is drawn to an image file under a dated Reports folder. When the export
 * option is 7, one save dialog near the end starts a background workbook export. The remaining
 * handlers open the chart property editor and keep axis labels visible together with their up-down
 * controls.
 */
using BrimeDex;
using NSAllClasses;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using System.Linq;
using System;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
        /// <summary>
        /// Walks the report rows in grid order and rebuilds ReportChart from scratch for each
        /// checked row. It relies on shared form state: Constants.DownSampleRate,
        /// excel_export_info.titles, All_Streams_to_process and
        /// BrimeDexCharts.graph_data_to_export.file_name are all written here. The method returns
        /// early after the first checked row when checkBoxSavedata is ticked, or when the save
        /// dialog is cancelled.
        /// </summary>
        public void export_report_charts()
        {
            for (int report = 0; report < dataGridViewReportList.Rows.Count; report++)
            {
                // The GraphChecked cell must hold a value; Equals is called on it directly, so a
                // null cell throws here.
                if (dataGridViewReportList.Rows[report].Cells["GraphChecked"].Value.Equals(true))
                {
                    // Removes the chart shown for any earlier report, so at most the last
                    // processed chart is displayed when checkBoxShowGraph adds it back.
                    splitContainer18.Panel2.Controls.Clear();
                    string chart_y_axis_title, chart_y2_axis_title;
                    // The open frmDemoDisplay is found by name, and only its size is used, to lay
                    // out ReportChart; if no form with that name is open, frmdemo is null and the
                    // next line throws.
                    frmDemoDisplay frmdemo = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                    graph_properties.chart_setup(ReportChart, "ReportChart", frmdemo.Size, new object[2]);
                    // The series are cleared and report_chart_setup rebuilds them, and the code
                    // below indexes Series[0] and Series[1], so that setup must create at least
                    // two series.
                    ReportChart.Series.Clear();
                    graph_properties.report_chart_setup(ReportChart);
                    ReportChart.Series[0].Points.Clear();
                    ReportChart.Series[1].Points.Clear();
                    //first we import the data from the Report, and then export the graph to a bitmap
                    string interval = dataGridViewReportList.Rows[report].Cells["Interval"].Value.ToString();
                    // Stores the position of the row's interval text within the Interval item list
                    // in a shared static setting, before this report's data is loaded. Text not in
                    // the list gives -1.
                    Constants.DownSampleRate = Interval.Items.IndexOf(interval);
                    int row_index1 = AllClasses.DemoSensorList.GetSensorIndxFromHexID(dataGridViewReportList.Rows[report].Cells["ID1"].Value.ToString());
                    int row_index2 = AllClasses.DemoSensorList.GetSensorIndxFromHexID(dataGridViewReportList.Rows[report].Cells["ID2"].Value.ToString());
                    uint row_quantity_index1 = AllClasses.QuantityBank.GetQuantityDataFormatFromName(dataGridViewReportList.Rows[report].Cells["Quantity1"].Value.ToString());
                    uint row_quantity_index2 = AllClasses.QuantityBank.GetQuantityDataFormatFromName(dataGridViewReportList.Rows[report].Cells["Quantity2"].Value.ToString());
                    string series1_legend_text = dataGridViewReportList.Rows[report].Cells["Name1"].Value.ToString() + "(" +
                        dataGridViewReportList.Rows[report].Cells["Quantity1"].Value.ToString() + ")",
                        series2_legend_text = dataGridViewReportList.Rows[report].Cells["Name2"].Value.ToString() + "(" +
                        dataGridViewReportList.Rows[report].Cells["Quantity2"].Value.ToString() + ")";
                    // Both streams start as new empty objects, so two entries are always added to
                    // All_Streams_to_process later, even when a sensor is missing or has no data.
                    AllClasses.QuantityDataStream graph_stream1 = new AllClasses.QuantityDataStream(),
                        graph_stream2 = new AllClasses.QuantityDataStream();
                    // The first series is filled only when the looked-up sensor index lies inside
                    // the sensor list. Otherwise Series[0] stays empty and graph_stream1 stays the
                    // empty stream.
                    if (row_index1 < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        AllClasses.DeviceClass dev = AllClasses.DemoSensorList.Sensor[row_index1];
                        if (dev.DoesThisQuantityExist(row_quantity_index1))
                        {
                            uint ID = dev.Info.DID;
                            // The From and To cells are parsed as local date text and converted to
                            // UTC for the database fetch. The index lookup below instead uses the
                            // unconverted local values.
                            DateTime start_time = Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["From"].Value.ToString()).ToUniversalTime();
                            DateTime end_time = Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["To"].Value.ToString()).ToUniversalTime();
                            // LocalFillDataForOneDeviceFromDataBase must return true before the
                            // device's stream is read back. On false, nothing is plotted for this
                            // series.
                            if (LocalFillDataForOneDeviceFromDataBase(ID, start_time, end_time, row_quantity_index1))
                            {
                                graph_stream1 = AllClasses.DemoSensorList.Sensor[row_index1].Data.GetStream(row_quantity_index1);
                                if (graph_stream1.Value.Count > 0)
                                {
                                    int start_index = AllClasses.DemoSensorList.Sensor[row_index1].Data.GetSampleIndexFromTime
                                    (Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["From"].Value.ToString()), row_quantity_index1),
                                        end_index = AllClasses.DemoSensorList.Sensor[row_index1].Data.GetSampleIndexFromTime
                                    (Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["To"].Value.ToString()), row_quantity_index1);
                                    // The two sample indices act only as a guard. When it passes,
                                    // every sample in the stream is plotted, not only the samples
                                    // between start_index and end_index.
                                    if (start_index <= end_index)
                                    {
                                        for (int time_index = 0; time_index < graph_stream1.Value.Count; time_index++)
                                        {
                                            DateTime t1 = graph_stream1.Time[time_index];
                                            // Each value is rounded to the stream's own precision
                                            // before plotting. For example, 21.4567 with
                                            // DecimalPointNum 2 is plotted as 21.46, at the sample
                                            // time converted back to local time.
                                            double y1 = Math.Round(graph_stream1.Statistics.dataArray[time_index], graph_stream1.DecimalPointNum);
                                            ReportChart.Series[0].Points.AddXY(t1.ToLocalTime(), y1);
                                        }
                                    }
                                    AllClasses.QuantityInfo q_info = AllClasses.QuantityBank.GetQuantityPlottingInfo(graph_stream1.DataFormat);
                                    graph_stream1.DeviceID = dev.Info.DID;
                                    chart_y_axis_title = dataGridViewReportList.Rows[report].Cells["Quantity1"].Value.ToString() + "(" + q_info.Unit + ")";
                                    ReportChart.Series[0].LegendText = series1_legend_text;
                                    // Appends one title per loaded series to the shared export
                                    // title list. Nothing in this method clears that list, so
                                    // titles build up across reports.
                                    excel_export_info.titles.Add(dataGridViewReportList.Rows[report].Cells["Name1"].Value.ToString()
                                                                    + "(" + dataGridViewReportList.Rows[report].Cells["ID1"].Value.ToString()
                                                                    + ") " + chart_y_axis_title);
                                    ReportChart.ChartAreas[0].AxisY.Title = chart_y_axis_title;
                                    ReportChart.ChartAreas[0].AxisY2.Title = "";
                                    // Pads the data range by one axis interval and rounds to at
                                    // most one decimal. For example, max 21.46 with interval 5 and
                                    // DecimalPointNum 2 gives 26.46, rounded to 26.5; with
                                    // DecimalPointNum 0 it gives 26.
                                    ReportChart.ChartAreas[0].AxisY.Maximum = Math.Round(graph_stream1.Statistics.max() + 
                                        ReportChart.ChartAreas[0].AxisY.Interval, Math.Min(1, graph_stream1.DecimalPointNum));
                                    ReportChart.ChartAreas[0].AxisY.Minimum = Math.Round(graph_stream1.Statistics.min() - 
                                        ReportChart.ChartAreas[0].AxisY.Interval, Math.Min(1, graph_stream1.DecimalPointNum));
                                }
                            }
                        }
                    }


                    if (row_index2 < AllClasses.DemoSensorList.Sensor.Count)
                    {
                        // The second series is loaded only when it differs from the first in
                        // sensor or quantity. Picking the same sensor and quantity twice leaves
                        // Series[1] empty and graph_stream2 empty.
                        if (row_index1 != row_index2 || row_quantity_index1 != row_quantity_index2)
                        {
                            AllClasses.DeviceClass dev = AllClasses.DemoSensorList.Sensor[row_index2];
                            if (dev.DoesThisQuantityExist(row_quantity_index2))
                            {
                                uint ID = dev.Info.DID;
                                DateTime start_time = Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["From"].Value.ToString()).ToUniversalTime();
                                DateTime end_time = Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["To"].Value.ToString()).ToUniversalTime();
                                if (LocalFillDataForOneDeviceFromDataBase(ID, start_time, end_time, row_quantity_index2))
                                {
                                    graph_stream2 = AllClasses.DemoSensorList.Sensor[row_index2].Data.GetStream(row_quantity_index2);
                                    if (graph_stream2.Value.Count > 0)
                                    {
                                        int start_index = AllClasses.DemoSensorList.Sensor[row_index2].Data.GetSampleIndexFromTime(
                                        Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["From"].Value.ToString()), row_quantity_index2),
                                            end_index = AllClasses.DemoSensorList.Sensor[row_index2].Data.GetSampleIndexFromTime(
                                        Convert.ToDateTime(dataGridViewReportList.Rows[report].Cells["To"].Value.ToString()), row_quantity_index2);
                                        if (start_index <= end_index)
                                        {
                                            for (int time_index = 0; time_index < graph_stream2.Value.Count; time_index++)
                                            {
                                                DateTime t1 = graph_stream2.Time[time_index];
                                                double y1 = Math.Round(graph_stream2.Statistics.dataArray[time_index], graph_stream2.DecimalPointNum);
                                                ReportChart.Series[1].Points.AddXY(t1.ToLocalTime(), y1);
                                            }
                                        }
                                        AllClasses.QuantityInfo q2_info = AllClasses.QuantityBank.GetQuantityPlottingInfo(graph_stream2.DataFormat);
                                        graph_stream2.DeviceID = dev.Info.DID;
                                        chart_y2_axis_title = dataGridViewReportList.Rows[report].Cells["Quantity2"].Value.ToString()
                                                            + "(" + q2_info.Unit + ")";
                                        ReportChart.Series[1].LegendText = series2_legend_text;
                                        excel_export_info.titles.Add(dataGridViewReportList.Rows[report].Cells["Name2"].Value.ToString() + "(" + dataGridViewReportList.Rows[report].Cells["ID2"].Value.ToString()
                                                             + ") " + chart_y2_axis_title);
                                        // The right axis gets its own title and range only for a
                                        // different quantity. The same quantity keeps its title
                                        // empty and shares the left axis scale.
                                        if (row_quantity_index1 != row_quantity_index2)
                                        {
                                            ReportChart.ChartAreas[0].AxisY2.Title = chart_y2_axis_title;
                                            ReportChart.ChartAreas[0].AxisY2.Maximum = Math.Round(graph_stream2.Statistics.max()
                                            + ReportChart.ChartAreas[0].AxisY2.Interval, Math.Min(1, graph_stream2.DecimalPointNum));
                                            ReportChart.ChartAreas[0].AxisY2.Minimum = Math.Round(graph_stream2.Statistics.min()
                                                - ReportChart.ChartAreas[0].AxisY2.Interval, Math.Min(1, graph_stream2.DecimalPointNum));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Two different sensors measuring the same quantity are drawn against the
                    // primary axis, so both lines use one unit scale.
                    if (row_index1 != row_index2 && row_quantity_index1 == row_quantity_index2)
                        ReportChart.Series[1].YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Primary;
                    // Setting bounds and intervals to NaN puts every axis back into automatic
                    // mode, replacing the explicit ranges set above. RecalculateAxesScale then
                    // derives the scale from the plotted points.
                    ReportChart.ChartAreas[0].AxisX.Interval = double.NaN;
                    ReportChart.ChartAreas[0].AxisX.Maximum = double.NaN;
                    ReportChart.ChartAreas[0].AxisX.Minimum = double.NaN;
                    ReportChart.ChartAreas[0].AxisY.Maximum = double.NaN;
                    ReportChart.ChartAreas[0].AxisY.Minimum = double.NaN;
                    ReportChart.ChartAreas[0].AxisY2.Maximum = double.NaN;
                    ReportChart.ChartAreas[0].AxisY2.Minimum = double.NaN;
                    ReportChart.ChartAreas[0].AxisY.Interval = double.NaN;
                    ReportChart.ChartAreas[0].AxisY2.Interval = double.NaN;
                    ReportChart.ChartAreas[0].AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
                    ReportChart.ChartAreas[0].RecalculateAxesScale();
                    // Builds the file base name from both legend texts, with commas and dots
                    // turned into dashes. For example, "Room 1.2(Temp)" and "Room 3(Temp)" give
                    // "Room 1-2(Temp)--Room 3(Temp)".
                    string chart_name = series1_legend_text.Replace(',', '-').Replace('.', '-') + "--" +
                                                        series2_legend_text.Replace(',', '-').Replace('.', '-');
                    int report_analysis1 = 0, report_analysis2 = 0;
                    // Finds which of the first five items in each Filter combo cell matches its
                    // current text. A filter left at 0, or with no match, applies nothing. The
                    // combo cells need at least five items, or Items[st] throws.
                    for (int st = 0; st < 5; st++)
                    {
                        if (((DataGridViewComboBoxCell)dataGridViewReportList.Rows[report].Cells["Filter1"]).Items[st].ToString().Equals
                            (dataGridViewReportList.Rows[report].Cells["Filter1"].Value.ToString()))
                            report_analysis1 = st;
                        if (((DataGridViewComboBoxCell)dataGridViewReportList.Rows[report].Cells["Filter2"]).Items[st].ToString().Equals
                            (dataGridViewReportList.Rows[report].Cells["Filter2"].Value.ToString()))
                            report_analysis2 = st;
                    }
                    // Only the keep-spikes filter fills this list. If both filters keep spikes,
                    // the second call's result replaces the first.
                    List<statistic.statistics> outliers = new List<statistic.statistics>();
                    // Codes 1 to 4 keep the trend, remove the trend, keep spikes or remove spikes
                    // on the whole ReportChart. The trend filters use the Butterworth or FIR
                    // variant as the shared Analysis flag selects. Each filter prefixes
                    // chart_name.
                    switch (report_analysis1)
                    {
                        case 1:
                            if (Analysis.using_butterworth_filter)
                                Analysis.keepChartTrendBWT(ReportChart);
                            else
                                Analysis.keepChartTrendFIR(ReportChart);
                            chart_name = "trend-" + chart_name;
                            break;
                        case 2:
                            if (Analysis.using_butterworth_filter)
                                Analysis.RemoveChartTrendBWT(ReportChart);
                            else
                                Analysis.RemoveChartTrendFIR(ReportChart);
                            chart_name = "removed trend-" + chart_name;
                            break;
                        case 3:
                            outliers = Analysis.keepChartSpikes(ReportChart, true);
                            chart_name = "spikes-" + chart_name;
                            break;
                        case 4:
                            Analysis.RemoveChartSpikes(ReportChart, true);
                            chart_name = "removed spikes-" + chart_name;
                            break;
                    }
                    // The second filter runs on the chart the first one already changed, so
                    // prefixes stack outermost-last. For example, trend then removed spikes gives
                    // "removed spikes-trend-" plus the base name.
                    switch (report_analysis2)
                    {
                        case 1:
                            if (Analysis.using_butterworth_filter)
                                Analysis.keepChartTrendBWT(ReportChart);
                            else
                                Analysis.keepChartTrendFIR(ReportChart);
                            chart_name = "trend-" + chart_name;
                            break;
                        case 2:
                            if (Analysis.using_butterworth_filter)
                                Analysis.RemoveChartTrendBWT(ReportChart);
                            else
                                Analysis.RemoveChartTrendFIR(ReportChart);
                            chart_name = "removed trend-" + chart_name;
                            break;
                        case 3:
                            outliers = Analysis.keepChartSpikes(ReportChart, true);
                            chart_name = "spikes-" + chart_name;
                            break;
                        case 4:
                            Analysis.RemoveChartSpikes(ReportChart, true);
                            chart_name = "removed spikes-" + chart_name;
                            break;
                    }
                    //now we enter the outliers into the stats report
                    if (outliers.Count > 0)
                    {
                        for (int outlier_indx = 0; outlier_indx < outliers.Count; outlier_indx++)
                        {
                            // Entries are read as pairs, labelled "before" at even indices and
                            // "after" at odd ones, all under the first series' legend. An odd
                            // row's last column is the previous entry's standard deviation times
                            // outlier_range times 0.5. For example, s 2.0 with outlier_range 6
                            // gives 6.
                            dataGridView1.Rows.Add(outlier_indx % 2 == 0 ? "before keeping spikes" : "after keeping spikes",
                                series1_legend_text, outliers[outlier_indx].length().ToString(), outliers[outlier_indx].mean().ToString(), outliers[outlier_indx].s().ToString(), outliers[outlier_indx].var().ToString()
                        , outliers[outlier_indx].min().ToString(), outliers[outlier_indx].max().ToString(), outliers[outlier_indx].Q2().ToString()
                        , outliers[outlier_indx].range().ToString(), (outlier_indx % 2 == 0 ? "" : (outliers[outlier_indx - 1].s() * Analysis.outlier_range * 0.5) + ""));
                        }
                    }
                    // After any filter, each non-empty series is copied back into its stream, so
                    // the exports and the later chart types use the filtered points. X values are
                    // OLE dates turned back into DateTime. The (int) cast drops fractions from
                    // Value, while the new Statistics keeps the full doubles.
                    if (report_analysis1 > 0 || report_analysis2 > 0)
                    {
                        if (ReportChart.Series[0].Points.Count > 0)
                        {
                            graph_stream1.Value.Clear();
                            graph_stream1.Time.Clear();
                            for (int i = 0; i < ReportChart.Series[0].Points.Count; i++)
                            {
                                graph_stream1.Time.Add(DateTime.FromOADate(ReportChart.Series[0].Points[i].XValue));
                                graph_stream1.Value.Add((int)ReportChart.Series[0].Points[i].YValues[0]);
                            }
                            graph_stream1.Statistics = new statistic.statistics(ReportChart.Series[0].Points.Select(point => point.YValues[0]).ToArray());
                        }
                        if (ReportChart.Series[1].Points.Count > 0)
                        {
                            graph_stream2.Value.Clear();
                            graph_stream2.Time.Clear();
                            for (int i = 0; i < ReportChart.Series[1].Points.Count; i++)
                            {
                                graph_stream2.Time.Add(DateTime.FromOADate(ReportChart.Series[1].Points[i].XValue));
                                graph_stream2.Value.Add((int)ReportChart.Series[1].Points[i].YValues[0]);
                            }
                            graph_stream2.Statistics = new statistic.statistics(ReportChart.Series[1].Points.Select(point => point.YValues[0]).ToArray());
                        }
                    }
                    // The shared list always holds the first stream at index 0 and the second at
                    // index 1. The histogram below reads index 0.
                    All_Streams_to_process.Clear();
                    All_Streams_to_process.Add(graph_stream1);
                    All_Streams_to_process.Add(graph_stream2);
                    int chart_analysis_type = 0;
                    // Matches GraphType against its first three items: 0 for a time series, 1 for
                    // a scatter plot, 2 for a histogram. With no match, it stays 0. The cell needs
                    // at least three items.
                    for (int st = 0; st < 3; st++)
                        if (((DataGridViewComboBoxCell)dataGridViewReportList.Rows[report].Cells["GraphType"]).Items[st].ToString().Equals
                            (dataGridViewReportList.Rows[report].Cells["GraphType"].Value.ToString()))
                            chart_analysis_type = st;
                    // For a time series this fresh chart is replaced by ReportChart itself. The
                    // rescale and bitmap steps below then act on the form's chart, and
                    // checkBoxShowGraph later adds that chart to the panel.
                    Chart ReportChart2 = new Chart();
                    ReportChart2.Name = "ReportChart";
                    switch (chart_analysis_type)
                    {
                        case 0: //time-series
                            ReportChart.ChartAreas[0].AxisX.LabelStyle.Format = "MMM/dd/yy HH:mm";
                            ReportChart2 = ReportChart;
                            break;
                        case 1: //scatterplot
                            List<AllClasses.QuantityDataStream> same_length_streams = new List<AllClasses.QuantityDataStream>();
                            // Fills same_length_streams from the two streams. ScatterPlot then
                            // draws that list into the new chart, and "Scatter-" is appended to
                            // the end of the name.
                            Analysis.ReturnSameLengthStreams(null, graph_stream1, graph_stream2, same_length_streams);
                            chart_name += "Scatter-";
                            ScatterPlot(null, same_length_streams, ReportChart2);
                            break;
                        case 2: //histogram
                            chart_name += "Hist-";
                            // Sets up a histogram chart sized from stcAnalysis minus 15 and 30
                            // pixels. It has one "distribution" area and a RangeColumn series
                            // named after the first stream's quantity, with the secondary axis
                            // disabled.
                            graph_properties.chart_setup(ReportChart2, "ReportChart", new System.Drawing.Size
            (stcAnalysis.Width - 15, stcAnalysis.Height - 30), new object[] { new BrimeDexCharts.chart_area_params("distribution", System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto,
                    System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount,
            graph_properties.GetAxisFormatFromDecimalPointNum(All_Streams_to_process[0].DecimalPointNum),"0.0",
            dataGridViewReportList.Rows[report].Cells["Name1"].Value.ToString() + Environment.NewLine + AllClasses.QuantityBank.GetQuantityNameFromDataFormat
            (All_Streams_to_process[0].DataFormat) + " (" + AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1, All_Streams_to_process[0].DataFormat) + ")",
            "Percentage (%)", 0, System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False, System.Drawing.Color.Gray),
                    new BrimeDexCharts.chart_serie_params("distribution", AllClasses.QuantityBank.GetQuantityNameFromDataFormat(All_Streams_to_process[0].DataFormat),
            System.Windows.Forms.DataVisualization.Charting.SeriesChartType.RangeColumn, System.Drawing.Color.Blue, 1, System.Drawing.Color.Black,
            System.Windows.Forms.DataVisualization.Charting.GradientStyle.None, 2, System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None,
            System.Drawing.Color.Black, System.Drawing.Color.Black, 1,
            System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double, System.Windows.Forms.DataVisualization.Charting.ChartValueType.Double,
            System.Windows.Forms.DataVisualization.Charting.AxisType.Primary, System.Windows.Forms.DataVisualization.Charting.AxisType.Primary)});
                            // The series is looked up by the quantity name, so it must match the
                            // name given to chart_serie_params above. The histogram always
                            // describes the first stream only.
                            Analysis.statistical_analysis_single_stream(All_Streams_to_process[0], 50, ReportChart2.Series[AllClasses.QuantityBank.GetQuantityNameFromDataFormat(
                                All_Streams_to_process[0].DataFormat)].Points);
                            break;
                    }
                    //finally we rescale the axes
                    ReportChart2.ChartAreas[0].AxisX.Interval = double.NaN;
                    ReportChart2.ChartAreas[0].AxisX.Maximum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisX.Minimum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY.Interval = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY2.Interval = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY.Maximum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY.Minimum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY2.Maximum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisY2.Minimum = double.NaN;
                    ReportChart2.ChartAreas[0].AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
                    ReportChart2.ChartAreas[0].RecalculateAxesScale();
                    // Images go to Reports\<MM-dd-yyyy>\Graphs under the current working
                    // directory. CreateDirectory also creates any missing parent folders.
                    string folderPath = System.IO.Directory.GetCurrentDirectory() + "\\Reports\\";
                    folderPath += DateTime.Now.ToString("MM-dd-yyyy") + "\\Graphs";
                    if (!System.IO.Directory.Exists(folderPath))
                    {
                        System.IO.Directory.CreateDirectory(folderPath);
                    }
                    // The bitmap takes the chart control's current size. For the time-series case,
                    // that is the size chart_setup gave ReportChart from the form.
                    int bmp_width = ReportChart2.Size.Width;
                    int bmp_height = ReportChart2.Size.Height;
                    var bmp = new System.Drawing.Bitmap(bmp_width, bmp_height);
                    ReportChart2.DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, bmp_width, bmp_height));
                    System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(bmp);
                    gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    gp.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, 20 * bmp_width, 20 * bmp_height),
                                         0, 0, 20 * bmp_width, 20 * bmp_height, System.Drawing.GraphicsUnit.Pixel);
                    // The saved image is the drawn chart scaled to five times its width and
                    // height. For example, an 800 by 600 chart gives a 4000 by 3000 image.
                    System.Drawing.Image Image2 = new System.Drawing.Bitmap(bmp, new System.Drawing.Size(5 * bmp_width, 5 * bmp_height));
                    // Strips every character the platform rejects in file names or paths, such as
                    // ':' or '\', so legend and quantity text can be used as the file name.
                    string invalids = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
                    foreach (char invalid in invalids)
                        chart_name = chart_name.Replace(invalid.ToString(), "");
                    using (System.IO.FileStream bmp_file = System.IO.File.Create(folderPath + "\\" + chart_name + ".bmp"))
                        Image2.Save(bmp_file, System.Drawing.Imaging.ImageFormat.Png);
                    // The image, graphics and bitmap are disposed for each report, because a new
                    // set is created on every pass.
                    Image2.Dispose();
                    gp.Dispose();
                    bmp.Dispose();
                    // Unless the export option is 7, each chart gets its own workbook name under
                    // Reports\<MM-dd-yyyy>\Data, matching the image name. Option 7 instead
                    // collects everything into one file chosen at the end.
                    if (excel_export_option != 7)
                    {
                        string folderPath2 = System.IO.Directory.GetCurrentDirectory() + "\\Reports\\";
                        folderPath2 += DateTime.Now.ToString("MM-dd-yyyy") + "\\Data";
                        if (!System.IO.Directory.Exists(folderPath2))
                        {
                            System.IO.Directory.CreateDirectory(folderPath2);
                        }
                        BrimeDexCharts.graph_data_to_export.file_name = folderPath2 + "\\" + chart_name + ".xlsx";
                    }
                    // When saving data, the chart is exported through graph_properties, using the
                    // file name set just above.
                    if (checkBoxSavedata.Checked)
                    {
                        graph_properties.export_chart_graph(null, null, ReportChart2);
                    }
                    if (checkBoxShowGraph.Checked)
                    {
                        splitContainer18.Panel2.Controls.Add(ReportChart2);
                    }
                    // Clearing the flag keeps this row from being redrawn, so a further call moves
                    // on to the next checked row.
                    dataGridViewReportList.Rows[report].Cells["GraphChecked"].Value = false;
                    // With data saving on, the loop stops after this one report.
                    if (checkBoxSavedata.Checked)
                    {
                        break;
                    }
                }
                else if (excel_export_option == 7 && (report == dataGridViewReportList.Rows.Count - 1))
                {
                    //only enter when the all the graphs are generated
                    SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                    saveFileDialog1.Filter = "excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
                    // FilterIndex is one-based, so 2 preselects the "All files" entry. DefaultExt
                    // still supplies the extension when none is typed.
                    saveFileDialog1.FilterIndex = 2;
                    saveFileDialog1.RestoreDirectory = true;
                    saveFileDialog1.DefaultExt = ".xlsx";
                    saveFileDialog1.RestoreDirectory = true;
                    // Cancelling the dialog ends the loop without starting the export.
                    if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    {
                        break;
                    }
                    excel_export_info.SYNC_filename = saveFileDialog1.FileName;
                    // The workbook is written by the background worker, using SYNC_filename and
                    // the titles gathered in excel_export_info.
                    SyncExport_ExcelGenWorker.RunWorkerAsync();

                }
            }

        }

        /// <summary>
        /// Opens the chart property editor on ReportChart and the demo series list. The window is
        /// non-modal and owned by the open frmDemoDisplay, so it stays above the form and closes
        /// with it.
        /// </summary>
        private void buttonEditChartReport_Click(object sender, EventArgs e)
        {
            frmDemoDisplay frmdemo = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
            GraphProperties graph_prop = new GraphProperties(ReportChart, DemoSeriesList.Series) { Owner = frmdemo };
            graph_prop.Show();
        }

        /// <summary>
        /// Each axis-limit up-down control drives its label's visibility here, so hiding or showing
        /// the control keeps the label in step.
        /// </summary>
        private void udLeftAxisMax_VisibleChanged(object sender, EventArgs e)
        {
            lblLeftAxisMax.Visible = udLeftAxisMax.Visible;
        }

        private void udLeftAxisMin_VisibleChanged(object sender, EventArgs e)
        {
            lblLeftAxisMin.Visible = udLeftAxisMin.Visible;
        }

        private void udRightAxisMax_VisibleChanged(object sender, EventArgs e)
        {
            lblRightAxisMax.Visible = udRightAxisMax.Visible;
        }

        private void udRightAxisMin_VisibleChanged(object sender, EventArgs e)
        {
            lblRightAxisMin.Visible = udRightAxisMin.Visible;
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        private void gbSerialPort_Enter(object sender, EventArgs e)
        {

        }
    }
}
