// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: Axis with its scale view, scroll bar, label style and grid.

using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// One axis of an area. Minimum/Maximum are NaN until set; while unset they read back the range
    /// computed from the points. Interval 0 means automatic. X values of date-time series are OLE
    /// Automation dates (days).
    /// </summary>
    public class Axis
    {
        private double minimum = double.NaN, maximum = double.NaN;
        private double autoMinimum = 0, autoMaximum = 100;

        public Axis()
        {
            ScaleView = new AxisScaleView(this);
        }

        public AxisEnabled Enabled { get; set; } = AxisEnabled.Auto;
        public double Minimum { get { return double.IsNaN(minimum) ? autoMinimum : minimum; } set { minimum = value; } }
        public double Maximum { get { return double.IsNaN(maximum) ? autoMaximum : maximum; } set { maximum = value; } }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; } = DateTimeIntervalType.Auto;
        public IntervalAutoMode IntervalAutoMode { get; set; } = IntervalAutoMode.FixedCount;
        public bool IsStartedFromZero { get; set; } = true;
        public bool IsLabelAutoFit { get; set; } = true;
        public LabelStyle LabelStyle { get; set; } = new LabelStyle();
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
        public Grid MajorGrid { get; set; } = new Grid();
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public Color TitleForeColor { get; set; } = Color.Black;
        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public StripLinesCollection StripLines { get; } = new StripLinesCollection();

        internal ChartArea Area { get; set; }
        internal bool IsX { get; set; }
        internal bool IsSecondary { get; set; }

        /// <summary>Lowest and highest value shown: the zoomed view, or Minimum..Maximum.</summary>
        internal double ViewMin { get { return ScaleView.IsZoomed ? ScaleView.Position : Minimum; } }
        internal double ViewMax { get { return ScaleView.IsZoomed ? ScaleView.Position + ScaleView.Size : Maximum; } }

        /// <summary>Series of the area that use this axis.</summary>
        internal List<Series> BoundSeries()
        {
            List<Series> list = new List<Series>();
            if (Area == null)
                return list;
            AxisType wanted = IsSecondary ? AxisType.Secondary : AxisType.Primary;
            foreach (Series s in Area.SeriesInArea())
            {
                if ((IsX ? s.XAxisType : s.YAxisType) == wanted)
                    list.Add(s);
            }
            return list;
        }

        /// <summary>True when the values on this axis are dates (a bound series has a DateTime value type).</summary>
        internal bool IsDateTime
        {
            get
            {
                foreach (Series s in BoundSeries())
                {
                    if ((IsX ? s.XValueType : s.YValueType) == ChartValueType.DateTime)
                        return true;
                }
                return false;
            }
        }

        /// <summary>Drawn when enabled, or in Auto when it is a primary axis or a series uses it.</summary>
        internal bool IsShown
        {
            get
            {
                if (Enabled == AxisEnabled.True)
                    return true;
                if (Enabled == AxisEnabled.False)
                    return false;
                return !IsSecondary || BoundSeries().Count > 0;
            }
        }

        /// <summary>Recomputes the automatic range from the given series' points.</summary>
        internal void Recalculate()
        {
            double lo = double.MaxValue, hi = double.MinValue;
            foreach (Series s in BoundSeries())
            {
                foreach (DataPoint p in s.Points)
                {
                    if (IsX)
                    {
                        lo = Math.Min(lo, p.XValue);
                        hi = Math.Max(hi, p.XValue);
                    }
                    else
                    {
                        foreach (double y in p.YValues)
                        {
                            if (double.IsNaN(y) || double.IsInfinity(y))
                                continue;
                            lo = Math.Min(lo, y);
                            hi = Math.Max(hi, y);
                        }
                    }
                }
            }
            if (lo > hi)
            {
                autoMinimum = 0;
                autoMaximum = 100;
                return;
            }
            bool date = IsDateTime;
            if (IsX)
            {
                // Columns are centred on their X value: leave room for the outer half columns.
                double gap = ColumnGap();
                lo -= gap;
                hi += gap;
            }
            if (!IsX && IsStartedFromZero)
            {
                if (lo > 0)
                    lo = 0;
                if (hi < 0)
                    hi = 0;
            }
            if (hi == lo)
            {
                double pad = date ? 1.0 / 1440 : (lo == 0 ? 1 : Math.Abs(lo) * 0.1);
                lo -= pad;
                hi += pad;
            }
            if (!date)
            {
                // Round outward to whole steps so the axis ends on a label.
                double step = NiceStep((hi - lo) / 10);
                lo = Math.Floor(lo / step) * step;
                hi = Math.Ceiling(hi / step) * step;
            }
            autoMinimum = lo;
            autoMaximum = hi;
        }

        /// <summary>Smallest distance between X values of the column series on this axis (0 when there are none).</summary>
        private double ColumnGap()
        {
            List<double> xs = new List<double>();
            foreach (Series s in BoundSeries())
            {
                if (s.ChartType != SeriesChartType.Column && s.ChartType != SeriesChartType.RangeColumn)
                    continue;
                foreach (DataPoint p in s.Points)
                    xs.Add(p.XValue);
            }
            xs.Sort();
            double gap = 0;
            for (int i = 1; i < xs.Count; i++)
            {
                double d = xs[i] - xs[i - 1];
                if (d > 0 && (gap == 0 || d < gap))
                    gap = d;
            }
            return xs.Count == 1 ? 1 : gap;
        }

        /// <summary>Converts a size in the given interval type into axis units (days on date-time axes).</summary>
        internal double ToAxisUnits(double size, DateTimeIntervalType type)
        {
            switch (type)
            {
                case DateTimeIntervalType.Milliseconds: return size / 86400000.0;
                case DateTimeIntervalType.Seconds: return size / 86400.0;
                case DateTimeIntervalType.Minutes: return size / 1440.0;
                case DateTimeIntervalType.Hours: return size / 24.0;
                case DateTimeIntervalType.Weeks: return size * 7;
                case DateTimeIntervalType.Months: return size * 30;
                case DateTimeIntervalType.Years: return size * 365;
                default: return size;
            }
        }

        /// <summary>A 1, 2 or 5 times a power of ten at least as large as the given step.</summary>
        internal static double NiceStep(double rough)
        {
            if (rough <= 0 || double.IsNaN(rough) || double.IsInfinity(rough))
                return 1;
            double pow = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double f = rough / pow;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * pow;
        }

        /// <summary>Distance between labels in axis units: Interval when set, otherwise one for about every 100 (X) or 40 (Y) pixels.</summary>
        internal double LabelStep()
        {
            if (Interval > 0)
                return ToAxisUnits(Interval, IntervalType);
            Rectangle r = Area.PlotRect;
            int pixels = IsX ? r.Width : r.Height;
            int count = Math.Max(2, pixels / (IsX ? 100 : 40));
            double rough = (ViewMax - ViewMin) / count;
            if (!IsDateTime)
                return NiceStep(rough);
            double[] steps = { 1 / 86400000.0, 10 / 86400000.0, 100 / 86400000.0, 1 / 86400.0, 5 / 86400.0, 15 / 86400.0, 30 / 86400.0,
                1 / 1440.0, 5 / 1440.0, 15 / 1440.0, 30 / 1440.0, 1 / 24.0, 3 / 24.0, 6 / 24.0, 12 / 24.0, 1, 7, 30, 365 };
            foreach (double step in steps)
            {
                if (step >= rough)
                    return step;
            }
            return NiceStep(rough / 365) * 365;
        }

        /// <summary>Label text of a value: a date through LabelStyle.Format on date-time axes, else a number.</summary>
        internal string FormatLabel(double value, double step)
        {
            string format = LabelStyle.Format;
            if (IsDateTime)
            {
                if (string.IsNullOrEmpty(format))
                    format = step < 1 / 86400.0 ? "HH:mm:ss.fff" : step < 1 ? "HH:mm:ss" : "yyyy-MM-dd";
                if (value < -657435 || value > 2958465)
                    return "";
                return DateTime.FromOADate(value).ToString(format);
            }
            if (Math.Abs(value) < step * 1e-9)
                value = 0;
            return string.IsNullOrEmpty(format) ? Math.Round(value, 10).ToString("G10") : value.ToString(format);
        }

        /// <summary>Pixel coordinate (in the chart control) of a value.</summary>
        public double ValueToPixelPosition(double axisValue)
        {
            if (Area.Chart != null)
                Area.Chart.EnsureLayout();
            Rectangle r = Area.PlotRect;
            double span = ViewMax - ViewMin;
            double f = span == 0 ? 0 : (axisValue - ViewMin) / span;
            return IsX ? r.Left + f * r.Width : r.Bottom - f * r.Height;
        }

        /// <summary>Value at a pixel coordinate of the chart control.</summary>
        public double PixelPositionToValue(double position)
        {
            if (Area.Chart != null)
                Area.Chart.EnsureLayout();
            Rectangle r = Area.PlotRect;
            double f = IsX ? (position - r.Left) / Math.Max(1, r.Width) : (r.Bottom - position) / Math.Max(1, r.Height);
            return ViewMin + f * (ViewMax - ViewMin);
        }

        /// <summary>Position of a value in percent of the chart's width (X) or height (Y).</summary>
        public double ValueToPosition(double axisValue)
        {
            double pixel = ValueToPixelPosition(axisValue);
            int size = Area.Chart == null ? 1 : Math.Max(1, IsX ? Area.Chart.Width : Area.Chart.Height);
            return pixel * 100.0 / size;
        }
    }

    /// <summary>The zoomed view of an axis: Position..Position+Size, with a stack for ZoomReset.</summary>
    public class AxisScaleView
    {
        private readonly Axis axis;
        private readonly Stack<double[]> history = new Stack<double[]>();

        internal AxisScaleView(Axis owner)
        {
            axis = owner;
        }

        public double Position { get; set; } = double.NaN;
        public double Size { get; set; } = double.NaN;
        public bool Zoomable { get; set; } = true;
        public double MinSize { get; set; } = double.NaN;
        public DateTimeIntervalType MinSizeType { get; set; } = DateTimeIntervalType.Auto;
        public double SmallScrollSize { get; set; } = double.NaN;
        public DateTimeIntervalType SmallScrollSizeType { get; set; } = DateTimeIntervalType.Auto;
        public double SmallScrollMinSize { get; set; } = 1;
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; } = DateTimeIntervalType.Auto;

        public bool IsZoomed
        {
            get { return !double.IsNaN(Size) && !double.IsNaN(Position); }
        }

        public double ViewMinimum
        {
            get { return axis.ViewMin; }
        }

        public double ViewMaximum
        {
            get { return axis.ViewMax; }
        }

        /// <summary>Shows viewStart..viewEnd; a range narrower than MinSize is widened to it around its middle.</summary>
        public void Zoom(double viewStart, double viewEnd)
        {
            double lo = Math.Min(viewStart, viewEnd), hi = Math.Max(viewStart, viewEnd);
            double min = axis.ToAxisUnits(MinSize, MinSizeType);
            if (!double.IsNaN(min) && hi - lo < min)
            {
                double mid = (lo + hi) / 2;
                lo = mid - min / 2;
                hi = mid + min / 2;
            }
            if (hi <= lo)
                return;
            history.Push(new[] { Position, Size });
            Position = lo;
            Size = hi - lo;
            Refresh();
        }

        /// <summary>Undoes the last numberOfViews zooms; 0 returns to the unzoomed axis.</summary>
        public void ZoomReset(int numberOfViews)
        {
            if (numberOfViews <= 0 || numberOfViews >= history.Count)
            {
                history.Clear();
                Position = double.NaN;
                Size = double.NaN;
            }
            else
            {
                double[] view = null;
                for (int i = 0; i < numberOfViews; i++)
                    view = history.Pop();
                Position = view[0];
                Size = view[1];
            }
            Refresh();
        }

        public void ZoomReset()
        {
            ZoomReset(1);
        }

        /// <summary>Moves a zoomed view by a small step (SmallScrollSize, else a tenth of the view), a whole view, or to either end.</summary>
        public void Scroll(ScrollType scrollType)
        {
            if (!IsZoomed)
                return;
            double small = axis.ToAxisUnits(SmallScrollSize, SmallScrollSizeType);
            if (double.IsNaN(small) || small <= 0)
                small = Size / 10;
            double smallMin = axis.ToAxisUnits(SmallScrollMinSize, SmallScrollMinSizeType);
            if (!double.IsNaN(smallMin) && small < smallMin && smallMin < Size)
                small = smallMin;
            double pos = Position;
            switch (scrollType)
            {
                case ScrollType.SmallIncrement: pos += small; break;
                case ScrollType.SmallDecrement: pos -= small; break;
                case ScrollType.LargeIncrement: pos += Size; break;
                case ScrollType.LargeDecrement: pos -= Size; break;
                case ScrollType.First: pos = axis.Minimum; break;
                case ScrollType.Last: pos = axis.Maximum - Size; break;
            }
            Position = Math.Max(axis.Minimum, Math.Min(pos, axis.Maximum - Size));
            Refresh();
        }

        private void Refresh()
        {
            if (axis.Area != null && axis.Area.Chart != null)
                axis.Area.Chart.Invalidate();
        }
    }

    public class AxisScrollBar
    {
        public bool Enabled { get; set; } = true;
        public bool IsPositionedInside { get; set; } = true;
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; } = "";
        public int Angle { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
    }
}
