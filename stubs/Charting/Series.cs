// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: Series, DataPoint and DataPointCollection.

using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>One plotted curve: its points and how they are drawn.</summary>
    public class Series : ChartNamedElement
    {
        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        /// <summary>Name of the chart area the series is drawn in; empty means the first area.</summary>
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public string LegendText { get; set; } = "";
        public bool IsVisibleInLegend { get; set; } = true;
        public string Label { get; set; } = "";
        public string AxisLabel { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public Color Color { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        /// <summary>Gradient of filled shapes (columns, areas) from Color to BackSecondaryColor.</summary>
        public GradientStyle BackGradientStyle { get; set; } = GradientStyle.None;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public MarkerStyle MarkerStyle { get; set; } = MarkerStyle.None;
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; } = Color.Empty;
        public Color MarkerBorderColor { get; set; } = Color.Empty;
        public int MarkerBorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public int ShadowOffset { get; set; }
        public ChartValueType XValueType { get; set; } = ChartValueType.Auto;
        public ChartValueType YValueType { get; set; } = ChartValueType.Auto;
        public AxisType XAxisType { get; set; } = AxisType.Primary;
        public AxisType YAxisType { get; set; } = AxisType.Primary;
        /// <summary>Data-source column for X values, read by Chart.DataBind.</summary>
        public string XValueMember { get; set; } = "";
        /// <summary>Data-source column(s) for Y values, comma separated, read by Chart.DataBind.</summary>
        public string YValueMembers { get; set; } = "";
        public DataPointCollection Points { get; private set; }

        /// <summary>The chart holding this series (set when the series is added to Chart.Series).</summary>
        internal Chart Chart { get; set; }

        /// <summary>Colour used to draw the series: Color, or a palette colour by index when unset.</summary>
        internal Color DrawColor(int index)
        {
            if (!Color.IsEmpty)
                return Color;
            Color[] palette = { Color.SteelBlue, Color.OrangeRed, Color.ForestGreen, Color.Goldenrod, Color.MediumPurple, Color.Teal };
            return palette[index % palette.Length];
        }
    }

    /// <summary>One point: an X value and one or more Y values.</summary>
    public class DataPoint
    {
        public DataPoint()
        {
            YValues = new double[1];
        }

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        /// <summary>Colour of this point; Empty means the series colour.</summary>
        public Color Color { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public ChartHatchStyle BackHatchStyle { get; set; } = ChartHatchStyle.None;
        public int BorderWidth { get; set; } = 1;
    }

    /// <summary>The points of a series.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series owner)
        {
            series = owner;
        }

        /// <summary>Adds a point and returns its index. DateTime values are stored as OLE Automation dates.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(MakePoint(xValue, yValue));
            return Count - 1;
        }

        public int AddXY(double xValue, double yValue)
        {
            Add(new DataPoint(xValue, yValue));
            return Count - 1;
        }

        public void InsertXY(int index, object xValue, params object[] yValue)
        {
            Insert(index, MakePoint(xValue, yValue));
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, DataPoint item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        /// <summary>Repaints the chart after a change of the points, unless Series.SuspendUpdates is in force.</summary>
        private void Changed()
        {
            Chart chart = series.Chart;
            if (chart != null && !chart.Series.IsSuspended)
                chart.InvalidateFromAnyThread();
        }

        private DataPoint MakePoint(object xValue, object[] yValue)
        {
            DataPoint point = new DataPoint();
            if (xValue is DateTime)
            {
                point.XValue = ((DateTime)xValue).ToOADate();
                if (series.XValueType == ChartValueType.Auto)
                    series.XValueType = ChartValueType.DateTime;
            }
            else if (xValue is string)
                point.XValue = Count + 1;
            else
                point.XValue = Convert.ToDouble(xValue);
            double[] y = new double[Math.Max(1, yValue.Length)];
            for (int i = 0; i < yValue.Length; i++)
                y[i] = yValue[i] is DateTime ? ((DateTime)yValue[i]).ToOADate() : Convert.ToDouble(yValue[i]);
            point.YValues = y;
            return point;
        }
    }
}
