/*
 * Builds and styles the program's WinForms charts and exports their plotted points to Excel
 * through one shared static buffer. chart_setup reads an optional area-parameter object and
 * series-parameter object from its params array. It creates missing areas through GetOrAddArea and
 * finds or adds series by name. create_new_main_chart and report_chart_setup build fixed layouts
 * and attach the export context menu. That menu calls export_chart_graph, which resets
 * graph_data_to_export, fills it through CollectExportPoints and only then starts
 * frmDemoDisplay.ExcelExport_worker. chart_set_axis_boundry fits each axis to the finite values of
 * the series drawn on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSDemoDisplay;

namespace BrimeDex
{
    /// <summary>
    /// Builds and styles the program's charts from parameter objects (areas and series), the
    /// report chart and the chart context menu, and exports the plotted points to Excel.
    /// </summary>
    public class BrimeDexCharts
    {
        /// <summary>Points and titles of the chart being exported (read by NSMyXMLOperations.Excel).</summary>
        public static GraphDataToExport graph_data_to_export = new GraphDataToExport();

        /// <summary>Points and titles of one chart prepared for the Excel export.</summary>
        public class GraphDataToExport
        {
            /// <summary>
            /// Target path of the workbook: export_chart_graph sets it from the save dialog, or
            /// keeps the value the caller stored here beforehand when it is called without a
            /// sender.
            /// </summary>
            public string file_name = "";
            /// <summary>One list of points per exported series (one worksheet each).</summary>
            public List<List<DataPoint>> Export_Points = new List<List<DataPoint>>();
            /// <summary>Worksheet title of each exported series.</summary>
            public List<string> Quantity_Title = new List<string>();
            /// <summary>
            /// Taken only from the X axis title of the first exported series' area; series added
            /// later, even from other areas, do not change it.
            /// </summary>
            public string X_Title = "";
            /// <summary>Y column title of each exported series.</summary>
            public List<string> Y_Title = new List<string>();
            /// <summary>
            /// Also copied from the first exported series only, so every sheet shares one X value
            /// type, for example DateTime for the main and report charts.
            /// </summary>
            public ChartValueType XValueType = ChartValueType.Auto;

            /// <summary>
            /// Resets every field, file_name included, which is why export_chart_graph saves
            /// file_name in a local before calling this and writes it back afterwards.
            /// </summary>
            public void Clear()
            {
                file_name = "";
                Export_Points.Clear();
                Quantity_Title.Clear();
                X_Title = "";
                Y_Title.Clear();
                XValueType = ChartValueType.Auto;
            }
        }

        /// <summary>
        /// Parameters of one chart area. x_indention is the Enabled state of the secondary Y
        /// axis and x_indention_color the colour of the Y axis these parameters label (the
        /// secondary one when they come with a series on the secondary axis).
        /// </summary>
        public class chart_area_params
        {
            /// <summary>
            /// Name of the chart area to create or update, not the name of the Chart control.
            /// </summary>
            public string chart_name;
            public DateTimeIntervalType x_interval_type;
            public IntervalAutoMode interval_auto_mode;
            public string x_label_format;
            public string y_label_format;
            public string x_title;
            public string y_title;
            public int Label_angle;
            /// <summary>
            /// chart_setup always assigns this to AxisY2.Enabled, whichever Y axis receives the
            /// other settings, so a primary-axis setup can still switch the secondary axis on or
            /// off.
            /// </summary>
            public AxisEnabled x_indention;
            public Color x_indention_color;

            public chart_area_params(string chart_name, DateTimeIntervalType x_interval_type, IntervalAutoMode interval_auto_mode,
                                     string x_label_format, string y_label_format, string x_title, string y_title,
                                     int Label_angle, AxisEnabled x_indention, Color x_indention_color)
            {
                this.chart_name = chart_name;
                this.x_interval_type = x_interval_type;
                this.interval_auto_mode = interval_auto_mode;
                this.x_label_format = x_label_format;
                this.y_label_format = y_label_format;
                this.x_title = x_title;
                this.y_title = y_title;
                this.Label_angle = Label_angle;
                this.x_indention = x_indention;
                this.x_indention_color = x_indention_color;
            }
        }

        /// <summary>Parameters of one series; chart_name is the name of the chart area it is drawn in.</summary>
        public class chart_serie_params
        {
            /// <summary>
            /// Should equal the chart_name of the area parameters passed with it, so the series
            /// lands in the area just configured; a different name makes chart_setup create or use
            /// a separate area.
            /// </summary>
            public string chart_name;
            public string serie_name;
            public SeriesChartType chart_type;
            public Color color;
            public int border_width;
            public Color border_color;
            public GradientStyle gradient_style;
            public int marker_size;
            public MarkerStyle marker_style;
            public Color marker_color;
            public Color marker_border_color;
            public int marker_border_width;
            /// <summary>
            /// The default Auto leaves the value type to be taken from the points that are added
            /// later.
            /// </summary>
            public ChartValueType x_value_type;
            public ChartValueType y_value_type;
            public AxisType x_axis_type;
            /// <summary>
            /// Secondary also makes chart_setup apply the area's Y format, title and colour to
            /// AxisY2 instead of AxisY.
            /// </summary>
            public AxisType y_axis_type;

            public chart_serie_params(string chart_name, string serie_name, SeriesChartType chart_type, Color color,
                                      int border_width, Color border_color, GradientStyle gradient_style, int marker_size,
                                      MarkerStyle marker_style, Color marker_color, Color marker_border_color,
                                      int marker_border_width = 1, ChartValueType x_value_type = ChartValueType.Auto,
                                      ChartValueType y_value_type = ChartValueType.Auto, AxisType x_axis_type = AxisType.Primary,
                                      AxisType y_axis_type = AxisType.Primary)
            {
                this.chart_name = chart_name;
                this.serie_name = serie_name;
                this.chart_type = chart_type;
                this.color = color;
                this.border_width = border_width;
                this.border_color = border_color;
                this.gradient_style = gradient_style;
                this.marker_size = marker_size;
                this.marker_style = marker_style;
                this.marker_color = marker_color;
                this.marker_border_color = marker_border_color;
                this.marker_border_width = marker_border_width;
                this.x_value_type = x_value_type;
                this.y_value_type = y_value_type;
                this.x_axis_type = x_axis_type;
                this.y_axis_type = y_axis_type;
            }
        }

        /// <summary>
        /// Names and sizes the chart and gives it its context menu; then, when present, element 0
        /// (chart_area_params) creates or updates a chart area and element 1 (chart_serie_params)
        /// creates or updates a series. An existing area or series of the same name is reused.
        /// </summary>
        public void chart_setup(Chart chart, string name, Size size, params object[] area_and_serie_params)
        {
            chart.Name = name;
            chart.Size = size;
            // An existing menu is kept, so repeated setup calls do not rebuild it.
            if (chart.ContextMenu == null)
                refresh_chart_ContextMenu(chart);
            chart_area_params area_params = null;
            chart_serie_params serie_params = null;
            if (area_and_serie_params != null)
            {
                // The as casts silently ignore elements of the wrong type; for example, a
                // chart_serie_params passed alone at index 0 configures nothing beyond the name,
                // size and menu.
                if (area_and_serie_params.Length > 0)
                    area_params = area_and_serie_params[0] as chart_area_params;
                if (area_and_serie_params.Length > 1)
                    serie_params = area_and_serie_params[1] as chart_serie_params;
            }
            if (area_params != null)
            {
                ChartArea area = GetOrAddArea(chart, area_params.chart_name);
                // The series parameters decide which Y axis the area parameters style; without
                // series parameters the primary axis is used.
                bool secondary = serie_params != null && serie_params.y_axis_type == AxisType.Secondary;
                Axis y_axis = secondary ? area.AxisY2 : area.AxisY;
                area.AxisX.IntervalType = area_params.x_interval_type;
                area.AxisX.IntervalAutoMode = area_params.interval_auto_mode;
                area.AxisX.LabelStyle.Format = area_params.x_label_format;
                area.AxisX.LabelStyle.Angle = area_params.Label_angle;
                area.AxisX.Title = area_params.x_title;
                y_axis.LabelStyle.Format = area_params.y_label_format;
                y_axis.Title = area_params.y_title;
                y_axis.TitleForeColor = area_params.x_indention_color;
                y_axis.LabelStyle.ForeColor = area_params.x_indention_color;
                y_axis.LineColor = area_params.x_indention_color;
                area.AxisY2.Enabled = area_params.x_indention;
            }
            if (serie_params != null)
            {
                // Makes sure the named area exists even when no area parameters were passed, so
                // the ChartArea assignment below refers to a real area.
                GetOrAddArea(chart, serie_params.chart_name);
                // IndexOf is checked first so a missing name yields a new series instead of a
                // failed lookup; an existing series keeps its points while its area, legend and
                // style are overwritten.
                Series series = chart.Series.IndexOf(serie_params.serie_name) >= 0 ? chart.Series[serie_params.serie_name] : null;
                if (series == null)
                {
                    series = new Series(serie_params.serie_name);
                    chart.Series.Add(series);
                }
                series.ChartArea = serie_params.chart_name;
                // The series is bound to the first legend, and only when the chart has one.
                if (chart.Legends.Count > 0)
                    series.Legend = chart.Legends[0].Name;
                series.ChartType = serie_params.chart_type;
                series.Color = serie_params.color;
                series.BorderWidth = serie_params.border_width;
                series.BorderColor = serie_params.border_color;
                series.BackGradientStyle = serie_params.gradient_style;
                series.MarkerSize = serie_params.marker_size;
                series.MarkerStyle = serie_params.marker_style;
                series.MarkerColor = serie_params.marker_color;
                series.MarkerBorderColor = serie_params.marker_border_color;
                series.MarkerBorderWidth = serie_params.marker_border_width;
                series.XValueType = serie_params.x_value_type;
                series.YValueType = serie_params.y_value_type;
                series.XAxisType = serie_params.x_axis_type;
                series.YAxisType = serie_params.y_axis_type;
            }
        }

        /// <summary>Sets the axis limits of the chart area (all areas if none has that name) to the range of its points.</summary>
        public void chart_set_axis_boundry(Chart chart, string name)
        {
            // A name that matches no area falls back to every area of the chart.
            List<ChartArea> areas = chart.ChartAreas.IndexOf(name) >= 0 ? new List<ChartArea> { chart.ChartAreas[name] } : chart.ChartAreas.ToList();
            foreach (ChartArea area in areas)
            {
                // Empty series are skipped, and a series with no area name is counted as part of
                // the first area.
                List<Series> series = chart.Series.Where(s => s.Points.Count > 0 &&
                    (s.ChartArea == area.Name || (s.ChartArea == "" && area == chart.ChartAreas[0]))).ToList();
                // X gets no padding, so the first and last points sit on the axis edges; the Y
                // axes get 5% on each side, and primary and secondary series are fitted
                // separately.
                SetBoundry(area.AxisX, series.SelectMany(s => s.Points.Select(p => p.XValue)), false);
                SetBoundry(area.AxisY, series.Where(s => s.YAxisType == AxisType.Primary).SelectMany(s => s.Points.Select(p => p.YValues[0])), true);
                SetBoundry(area.AxisY2, series.Where(s => s.YAxisType == AxisType.Secondary).SelectMany(s => s.Points.Select(p => p.YValues[0])), true);
                area.RecalculateAxesScale();
            }
        }

        /// <summary>
        /// Drops NaN and infinite values, then sets the limits to the range, padded when margin is
        /// true. Example: values 10 to 30 with margin give pad 1 and limits 9 and 31, and without
        /// margin 10 and 30. Interval is reset to NaN so the chart chooses its own step for the new
        /// range.
        /// </summary>
        private static void SetBoundry(Axis axis, IEnumerable<double> values, bool margin)
        {
            List<double> finite = values.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
            axis.Interval = double.NaN;
            double min = finite.Count > 0 ? finite.Min() : double.NaN;
            double max = finite.Count > 0 ? finite.Max() : double.NaN;
            // Written as !(max > min) so that the NaN values of an empty list also take this
            // branch.
            if (!(max > min))
            {
                // No points or a single value: the axis scales itself.
                axis.Minimum = double.NaN;
                axis.Maximum = double.NaN;
                return;
            }
            double pad = margin ? (max - min) * 0.05 : 0;
            axis.Minimum = min - pad;
            axis.Maximum = max + pad;
        }

        /// <summary>A new time-series chart: one area, a hidden legend, one line series with date-time X values.</summary>
        public Chart create_new_main_chart()
        {
            Chart chart = new Chart();
            chart.Name = "main_chart";
            chart.Dock = DockStyle.Fill;
            chart.BorderlineColor = Color.Black;
            chart.BorderlineDashStyle = ChartDashStyle.Solid;
            chart.BorderlineWidth = 2;
            ChartArea area = GetOrAddArea(chart, "Default");
            // Lets the user place a cursor and drag out a selection along the X axis.
            area.CursorX.IsUserEnabled = true;
            area.CursorX.IsUserSelectionEnabled = true;
            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            // This date-time format works because the series below has XValueType DateTime.
            area.AxisX.LabelStyle.Format = "MM-dd-yyyy HH:mm";
            area.AxisX.LabelStyle.Angle = -90;
            Legend legend = new Legend("Default");
            // The legend is created so the series can refer to it, but it stays hidden.
            legend.Enabled = false;
            legend.Docking = Docking.Top;
            chart.Legends.Add(legend);
            Series series = new Series("Series1");
            series.ChartArea = area.Name;
            series.Legend = legend.Name;
            series.ChartType = SeriesChartType.Line;
            series.Color = Color.OrangeRed;
            series.BorderWidth = 1;
            series.MarkerStyle = MarkerStyle.Circle;
            series.MarkerSize = 3;
            series.MarkerColor = Color.Black;
            series.XValueType = ChartValueType.DateTime;
            series.YValueType = ChartValueType.Double;
            chart.Series.Add(series);
            // Attaches the export menu, bound to this chart instance.
            refresh_chart_ContextMenu(chart);
            return chart;
        }

        /// <summary>
        /// The report chart: one area, a legend and two date-time line series, the first on the
        /// primary and the second on the secondary Y axis.
        /// </summary>
        public void report_chart_setup(Chart chart)
        {
            // Reuses the first existing area whatever its name; only a chart with no areas gets a
            // new "ReportChart" area.
            ChartArea area = chart.ChartAreas.Count > 0 ? chart.ChartAreas[0] : GetOrAddArea(chart, "ReportChart");
            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            area.AxisX.LabelStyle.Format = "MMM/dd/yy HH:mm";
            area.AxisX.LabelStyle.Angle = -90;
            // With Auto the secondary axis appears when a series uses it, here the second report
            // series.
            area.AxisY2.Enabled = AxisEnabled.Auto;
            area.AxisY2.MajorGrid.Enabled = false;
            if (chart.Legends.Count == 0)
            {
                Legend legend = new Legend("ReportLegend");
                legend.Docking = Docking.Top;
                chart.Legends.Add(legend);
            }
            Color[] colors = { Color.OrangeRed, Color.RoyalBlue };
            for (int i = 0; i < 2; i++)
            {
                // Only missing series are created; the first two existing series are restyled in
                // place whatever their names.
                if (chart.Series.Count <= i)
                {
                    string series_name = "Report" + (i + 1);
                    // Underscores are appended until the name is unused. Example: if index 0
                    // already holds a series named Report2, the series added at index 1 becomes
                    // Report2_.
                    while (chart.Series.IndexOf(series_name) >= 0)
                        series_name += "_";
                    chart.Series.Add(new Series(series_name));
                }
                Series series = chart.Series[i];
                series.ChartArea = area.Name;
                // Legends[0] exists here because one was added above when the chart had none.
                series.Legend = chart.Legends[0].Name;
                series.ChartType = SeriesChartType.Line;
                series.Color = colors[i];
                series.BorderWidth = 2;
                series.MarkerStyle = MarkerStyle.None;
                series.XValueType = ChartValueType.DateTime;
                series.YValueType = ChartValueType.Double;
                series.YAxisType = i == 0 ? AxisType.Primary : AxisType.Secondary;
            }
            refresh_chart_ContextMenu(chart);
        }

        /// <summary>Numeric label format with the given number of decimals ("0", "0.0", "0.00" ...).</summary>
        public string GetAxisFormatFromDecimalPointNum(int decimal_point_num)
        {
            // Example: 2 gives "0.00"; zero or a negative count gives "0".
            return decimal_point_num > 0 ? "0." + new string('0', decimal_point_num) : "0";
        }

        /// <summary>Gives the chart its own context menu (export of the plotted points to Excel).</summary>
        public void refresh_chart_ContextMenu(Chart chart)
        {
            // Reuses and clears the chart's existing menu, so calling this again leaves a single
            // export item instead of stacking duplicates.
            ContextMenu menu = chart.ContextMenu ?? new ContextMenu();
            menu.MenuItems.Clear();
            // The lambda captures this chart, so the handler exports it whatever the sender is.
            menu.MenuItems.Add("Export Data to Excel", (sender, e) => export_chart_graph(sender, e, chart));
            chart.ContextMenu = menu;
        }

        /// <summary>
        /// Copies the plotted points of the chart into graph_data_to_export and starts the Excel
        /// export worker. From a menu (sender not null) the file is asked for (option 2); from the
        /// report generator (sender null) graph_data_to_export.file_name is already set and the
        /// report goes on when the export completes (option 3, or 7 for the synchronized export).
        /// </summary>
        public void export_chart_graph(object sender, EventArgs e, Chart chart)
        {
            // The worker and graph_data_to_export are shared by every chart, so a second export
            // must wait; starting a busy BackgroundWorker would throw.
            if (frmDemoDisplay.ExcelExport_worker.IsBusy)
            {
                MessageBox.Show("An export is already running.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Read before Clear wipes it, so the report path keeps its preset file name.
            string file_name = graph_data_to_export.file_name;
            if (sender != null)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "excel files (*.xlsx)|*.xlsx";
                dialog.DefaultExt = ".xlsx";
                dialog.RestoreDirectory = true;
                dialog.FileName = chart.Name + ".xlsx";
                // Cancelling the dialog leaves the buffer and the export option untouched.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                file_name = dialog.FileName;
                frmDemoDisplay.excel_export_option = 2;
            }
            else if (frmDemoDisplay.excel_export_option != 7)
            {
                // An option of 7 set beforehand by the caller is kept; any other value becomes 3.
                frmDemoDisplay.excel_export_option = 3;
            }
            graph_data_to_export.Clear();
            graph_data_to_export.file_name = file_name;
            CollectExportPoints(chart);
            // Started only after the buffer is completely filled.
            frmDemoDisplay.ExcelExport_worker.RunWorkerAsync();
        }

        /// <summary>
        /// One export list per series with points (at most 15, one worksheet each); the
        /// point series of a scatter chart in one area are exported together as one list.
        /// </summary>
        private static void CollectExportPoints(Chart chart)
        {
            // Once 15 lists exist, further series are skipped, although point series can still
            // merge into a scatter list that already exists.
            const int max_sheets = 15;
            // Maps area name plus Y axis type to the index of the list that point series of that
            // combination share.
            Dictionary<string, int> scatter_lists = new Dictionary<string, int>();
            foreach (Series series in chart.Series)
            {
                if (series.Points.Count == 0)
                    continue;
                // A series whose area name is unknown takes its titles from the first area; with
                // no areas the titles are empty.
                ChartArea area = chart.ChartAreas.IndexOf(series.ChartArea) >= 0 ? chart.ChartAreas[series.ChartArea]
                               : (chart.ChartAreas.Count > 0 ? chart.ChartAreas[0] : null);
                string y_title = area == null ? "" : (series.YAxisType == AxisType.Secondary ? area.AxisY2.Title : area.AxisY.Title);
                // Only the first Y value of each point is copied, into new DataPoint objects, so
                // later changes to the chart do not reach the buffered export.
                List<DataPoint> points = series.Points.Select(p => new DataPoint(p.XValue, p.YValues[0])).ToList();
                int list_index = -1;
                // Example: two Point series in area A on the primary axis share the key
                // "A|Primary"; the second one's points are appended to the first one's list and it
                // adds no sheet or titles.
                string scatter_key = series.ChartArea + "|" + series.YAxisType;
                if (series.ChartType == SeriesChartType.Point && scatter_lists.TryGetValue(scatter_key, out list_index))
                {
                    graph_data_to_export.Export_Points[list_index].AddRange(points);
                    continue;
                }
                if (graph_data_to_export.Export_Points.Count >= max_sheets)
                    continue;
                if (graph_data_to_export.Export_Points.Count == 0)
                {
                    graph_data_to_export.X_Title = area == null ? "" : area.AxisX.Title;
                    graph_data_to_export.XValueType = series.XValueType;
                }
                if (series.ChartType == SeriesChartType.Point)
                    scatter_lists[scatter_key] = graph_data_to_export.Export_Points.Count;
                // Merged point series are all titled Scatter; other series use their legend text
                // or, when that is empty, the series name.
                string title = series.ChartType == SeriesChartType.Point ? "Scatter" :
                               (string.IsNullOrEmpty(series.LegendText) ? series.Name : series.LegendText);
                graph_data_to_export.Export_Points.Add(points);
                graph_data_to_export.Quantity_Title.Add(SheetTitle(title));
                graph_data_to_export.Y_Title.Add(y_title ?? "");
            }
        }

        /// <summary>A worksheet name: no characters Excel refuses, short enough for the "N~" prefix.</summary>
        private static string SheetTitle(string title)
        {
            // Each character Excel refuses in sheet names is replaced with '-'.
            foreach (char invalid in new[] { ':', '\\', '/', '?', '*', '[', ']' })
                title = title.Replace(invalid, '-');
            // Example: a 40-character title keeps its first 29 characters, which with the
            // two-character prefix makes 31, Excel's sheet name limit.
            return title.Length > 29 ? title.Substring(0, 29) : title;
        }

        /// <summary>
        /// An existing area is returned unchanged, so the fonts and colours below apply only when
        /// an area is first created: bold 9 pt labels and titles, light grey major grids and no
        /// secondary-axis grid.
        /// </summary>
        private static ChartArea GetOrAddArea(Chart chart, string name)
        {
            if (chart.ChartAreas.IndexOf(name) >= 0)
                return chart.ChartAreas[name];
            ChartArea area = new ChartArea(name);
            // One Font object is shared by all six label and title settings below.
            Font font = new Font("Trebuchet MS", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            area.AxisX.LabelStyle.Font = font;
            area.AxisY.LabelStyle.Font = font;
            area.AxisY2.LabelStyle.Font = font;
            area.AxisX.TitleFont = font;
            area.AxisY.TitleFont = font;
            area.AxisY2.TitleFont = font;
            area.AxisX.MajorGrid.LineColor = Color.LightGray;
            area.AxisY.MajorGrid.LineColor = Color.LightGray;
            area.AxisY2.MajorGrid.Enabled = false;
            // A transparent background lets the chart's own background show through the plot area.
            area.BackColor = Color.Transparent;
            chart.ChartAreas.Add(area);
            return area;
        }
    }
}
