// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: ChartArea and what hangs off it (3D style, cursors, strip lines, Point3D).

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>A plotting area with its four axes and two cursors.</summary>
    public class ChartArea : ChartNamedElement
    {
        private Axis axisX, axisY, axisX2, axisY2;

        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisX2 = new Axis();
            AxisY2 = new Axis();
            CursorX = new Cursor(this, true);
            CursorY = new Cursor(this, false);
        }

        public ChartArea(string name) : this()
        {
            Name = name;
        }

        public Axis AxisX { get { return axisX; } set { axisX = Attach(value, true, false); } }
        public Axis AxisY { get { return axisY; } set { axisY = Attach(value, false, false); } }
        public Axis AxisX2 { get { return axisX2; } set { axisX2 = Attach(value, true, true); } }
        public Axis AxisY2 { get { return axisY2; } set { axisY2 = Attach(value, false, true); } }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public Color BackImageTransparentColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.NotSet;
        public int BorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);

        /// <summary>The chart holding this area (set when the area is added to Chart.ChartAreas).</summary>
        internal Chart Chart { get; set; }
        /// <summary>Pixel rectangle of the whole area and of its plotting rectangle, from the last layout.</summary>
        internal Rectangle AreaRect { get; set; }
        internal Rectangle PlotRect { get; set; }

        internal IEnumerable<Axis> Axes
        {
            get { return new[] { axisX, axisY, axisX2, axisY2 }; }
        }

        private Axis Attach(Axis axis, bool isX, bool secondary)
        {
            axis.Area = this;
            axis.IsX = isX;
            axis.IsSecondary = secondary;
            return axis;
        }

        /// <summary>The series drawn in this area (ChartArea name match; an empty name means the first area).</summary>
        internal List<Series> SeriesInArea()
        {
            List<Series> list = new List<Series>();
            if (Chart == null)
                return list;
            foreach (Series s in Chart.Series)
            {
                if (s.ChartArea == Name || (string.IsNullOrEmpty(s.ChartArea) && Chart.ChartAreas.IndexOf(this) == 0))
                    list.Add(s);
            }
            return list;
        }

        /// <summary>Recomputes the automatic minimum and maximum of the axes from the current points.</summary>
        public void RecalculateAxesScale()
        {
            foreach (Axis axis in Axes)
                axis.Recalculate();
            if (Chart != null)
                Chart.Invalidate();
        }

        /// <summary>Points given in relative chart coordinates (percent) with a depth: a 2D area leaves them as they are.</summary>
        public void TransformPoints(Point3D[] points)
        {
        }
    }

    /// <summary>3D look of a chart area.</summary>
    public class ChartArea3DStyle
    {
        public int Inclination { get; set; } = 30;
        public bool IsClustered { get; set; }
        public bool IsRightAngleAxes { get; set; } = true;
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
        public int Perspective { get; set; }
        public int Rotation { get; set; } = 30;
        public int WallWidth { get; set; } = 7;
    }

    /// <summary>A point in relative chart coordinates with a depth, for ChartArea.TransformPoints.</summary>
    public class Point3D
    {
        public Point3D() { }

        public Point3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }

    /// <summary>The X or Y cursor of an area: a position line and a selected range set with the mouse.</summary>
    public class Cursor
    {
        private readonly ChartArea area;
        private readonly bool isX;

        internal Cursor(ChartArea owner, bool isX)
        {
            area = owner;
            this.isX = isX;
        }

        public double Position { get; set; } = double.NaN;
        public double SelectionStart { get; set; } = double.NaN;
        public double SelectionEnd { get; set; } = double.NaN;
        /// <summary>Step the cursor position snaps to, in IntervalType units (0 = no snapping).</summary>
        public double Interval { get; set; } = 1;
        public DateTimeIntervalType IntervalType { get; set; } = DateTimeIntervalType.Auto;
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public Color LineColor { get; set; } = Color.Red;
        public Color SelectionColor { get; set; } = Color.FromArgb(80, Color.Gray);

        internal Axis Axis
        {
            get { return isX ? area.AxisX : area.AxisY; }
        }

        /// <summary>
        /// Rounds a value to the cursor interval. With IntervalType Auto on a date-time axis the
        /// interval counts in the unit of the axis labels (milliseconds up to days).
        /// </summary>
        internal double Snap(double value)
        {
            double step = Axis.ToAxisUnits(Interval, IntervalType);
            if (IntervalType == DateTimeIntervalType.Auto && Axis.IsDateTime)
            {
                double labels = Axis.LabelStep(), unit = 1 / 86400000.0;
                foreach (double u in new[] { 1 / 86400.0, 1 / 1440.0, 1 / 24.0, 1.0 })
                {
                    if (u <= labels)
                        unit = u;
                }
                step = Interval * unit;
            }
            if (step <= 0 || double.IsNaN(step))
                return value;
            return Math.Round(value / step) * step;
        }
    }

    /// <summary>A line or band across an axis at IntervalOffset, repeated every Interval when Interval &gt; 0.</summary>
    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color BorderColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public Color ForeColor { get; set; } = Color.Black;
        public string Text { get; set; } = "";
    }

    public class StripLinesCollection : Collection<StripLine>
    {
    }
}
