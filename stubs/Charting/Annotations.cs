// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: annotations (vertical and horizontal lines, callouts) placed in axis values.

using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    using Point = System.Drawing.Point;

    /// <summary>
    /// Base of the annotations: position (X, Y) and anchor (AnchorX, AnchorY) in axis values of
    /// AxisX/AxisY (the first area's primary axes when unset); NaN means "not set".
    /// </summary>
    public abstract class Annotation : ChartNamedElement
    {
        private Axis axisX, axisY;

        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public DataPoint AnchorDataPoint { get; set; }
        public Axis AxisX { get { return axisX ?? FirstAreaAxis(a => a.AxisX); } set { axisX = value; } }
        public Axis AxisY { get { return axisY ?? FirstAreaAxis(a => a.AxisY); } set { axisY = value; } }
        public bool IsSizeAlwaysRelative { get; set; } = true;
        public string ClipToChartArea { get; set; } = "NotSet";
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
        public string Text { get; set; } = "";
        public bool AllowMoving { get; set; }
        public bool AllowAnchorMoving { get; set; }
        public bool AllowSelecting { get; set; }
        public bool AllowResizing { get; set; }
        public bool AllowTextEditing { get; set; }
        /// <summary>Set when the user clicks the annotation (Delete in the program then removes it).</summary>
        public bool IsSelected { get; set; }

        internal Chart Chart { get; set; }

        private Axis FirstAreaAxis(Func<ChartArea, Axis> pick)
        {
            return Chart != null && Chart.ChartAreas.Count > 0 ? pick(Chart.ChartAreas[0]) : null;
        }

        internal double PosX { get { return double.IsNaN(X) ? AnchorX : X; } }
        internal double PosY { get { return double.IsNaN(Y) ? AnchorY : Y; } }

        internal Pen MakePen()
        {
            Pen pen = new Pen(LineColor, LineWidth);
            pen.DashStyle = Chart.ToDashStyle(LineDashStyle);
            return pen;
        }

        internal abstract void Draw(Graphics g);

        /// <summary>True when the pixel point lies on the annotation.</summary>
        internal abstract bool HitTest(Point p);

        /// <summary>Moves the annotation so that it passes through the pixel point.</summary>
        internal abstract void MoveTo(Point p);
    }

    /// <summary>A line across the plot at X (AnchorX).</summary>
    public class VerticalLineAnnotation : Annotation
    {
        /// <summary>
        /// This stub never reads IsInfinitive, so the line always spans the whole plot height; in
        /// the library, a line that is not infinitive is drawn only over its own Height.
        /// </summary>
        public bool IsInfinitive { get; set; }

        internal override void Draw(Graphics g)
        {
            if (AxisX == null || double.IsNaN(PosX))
                return;
            Rectangle r = AxisX.Area.PlotRect;
            float x = (float)AxisX.ValueToPixelPosition(PosX);
            if (x < r.Left || x > r.Right)
                return;
            using (Pen pen = MakePen())
                g.DrawLine(pen, x, r.Top, x, r.Bottom);
        }

        internal override bool HitTest(Point p)
        {
            if (AxisX == null || double.IsNaN(PosX))
                return false;
            Rectangle r = AxisX.Area.PlotRect;
            return p.Y >= r.Top && p.Y <= r.Bottom && Math.Abs(AxisX.ValueToPixelPosition(PosX) - p.X) <= LineWidth + 3;
        }

        internal override void MoveTo(Point p)
        {
            X = AxisX.PixelPositionToValue(p.X);
            AnchorX = X;
        }
    }

    /// <summary>A line across the plot at Y (AnchorY).</summary>
    public class HorizontalLineAnnotation : Annotation
    {
        /// <summary>
        /// As with the vertical line, this stub ignores IsInfinitive and always draws across the
        /// full plot width; in the library, a line that is not infinitive covers only its Width.
        /// </summary>
        public bool IsInfinitive { get; set; }

        internal override void Draw(Graphics g)
        {
            if (AxisY == null || double.IsNaN(PosY))
                return;
            Rectangle r = AxisY.Area.PlotRect;
            float y = (float)AxisY.ValueToPixelPosition(PosY);
            if (y < r.Top || y > r.Bottom)
                return;
            using (Pen pen = MakePen())
                g.DrawLine(pen, r.Left, y, r.Right, y);
        }

        internal override bool HitTest(Point p)
        {
            if (AxisY == null || double.IsNaN(PosY))
                return false;
            Rectangle r = AxisY.Area.PlotRect;
            return p.X >= r.Left && p.X <= r.Right && Math.Abs(AxisY.ValueToPixelPosition(PosY) - p.Y) <= LineWidth + 3;
        }

        internal override void MoveTo(Point p)
        {
            Y = AxisY.PixelPositionToValue(p.Y);
            AnchorY = Y;
        }
    }

    /// <summary>A text box near its anchor point, joined to it by a line.</summary>
    public class CalloutAnnotation : Annotation
    {
        /// <summary>Pixel offset of the box from its position, so the box does not hide the anchored point.</summary>
        private const int Offset = 24;

        public CalloutStyle CalloutStyle { get; set; } = CalloutStyle.SimpleLine;
        public LineAnchorCapStyle CalloutAnchorCap { get; set; } = LineAnchorCapStyle.Arrow;

        private bool Anchor(out PointF anchor)
        {
            anchor = PointF.Empty;
            double ax = AnchorDataPoint != null ? AnchorDataPoint.XValue : AnchorX;
            double ay = AnchorDataPoint != null ? AnchorDataPoint.YValues[0] : AnchorY;
            if (AxisX == null || AxisY == null || double.IsNaN(ax) || double.IsNaN(ay))
                return false;
            anchor = new PointF((float)AxisX.ValueToPixelPosition(ax), (float)AxisY.ValueToPixelPosition(ay));
            return true;
        }

        private RectangleF Box(Graphics g)
        {
            SizeF size = g.MeasureString(Text, Font);
            float x = (float)AxisX.ValueToPixelPosition(PosX) + Offset;
            float y = (float)AxisY.ValueToPixelPosition(PosY) - Offset - size.Height;
            return new RectangleF(x, y, size.Width + 6, size.Height + 4);
        }

        internal override void Draw(Graphics g)
        {
            PointF anchor;
            if (!Anchor(out anchor) || double.IsNaN(PosX) || double.IsNaN(PosY))
                return;
            RectangleF box = Box(g);
            using (Pen pen = MakePen())
            {
                // Arrow is the only anchor cap this stub draws. The library also draws Diamond,
                // Square and Round caps, which end flat here.
                if (CalloutAnchorCap == LineAnchorCapStyle.Arrow)
                    pen.CustomEndCap = new AdjustableArrowCap(4, 4);
                g.DrawLine(pen, box.Left, box.Bottom, anchor.X, anchor.Y);
                pen.EndCap = LineCap.Flat;
                if (!BackColor.IsEmpty)
                {
                    using (Brush brush = new SolidBrush(BackColor))
                        g.FillRectangle(brush, box);
                }
                // Only Borderline and Rectangle get a frame here. The library draws the other
                // callout styles, such as Cloud, Ellipse and RoundedRectangle, as their own
                // shapes, which this stub leaves unframed.
                if (CalloutStyle == CalloutStyle.Borderline)
                    g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Bottom);
                else if (CalloutStyle == CalloutStyle.Rectangle)
                    g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
            }
            using (Brush text = new SolidBrush(ForeColor))
                g.DrawString(Text, Font, text, box.X + 3, box.Y + 2);
            if (IsSelected)
                g.DrawRectangle(Pens.Gray, box.X - 2, box.Y - 2, box.Width + 4, box.Height + 4);
        }

        internal override bool HitTest(Point p)
        {
            if (AxisX == null || AxisY == null || double.IsNaN(PosX) || double.IsNaN(PosY))
                return false;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                return Box(g).Contains(p);
        }

        internal override void MoveTo(Point p)
        {
            X = AxisX.PixelPositionToValue(p.X - Offset);
            Y = AxisY.PixelPositionToValue(p.Y + Offset);
        }
    }

    /// <summary>Arguments of Chart.AnnotationPositionChanging: the new position in axis values.</summary>
    public class AnnotationPositionChangingEventArgs : EventArgs
    {
        public Annotation Annotation { get; set; }
        public double NewLocationX { get; set; }
        public double NewLocationY { get; set; }
    }
}
