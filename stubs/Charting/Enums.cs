// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting), written for this
// program from its callers: Mono 6.8's assembly of that name draws nothing and throws from most members.
// This file: the enumerations the program names.

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point, Line, Spline, Column, RangeColumn, Area }

    public enum ChartValueType { Auto, Double, DateTime }

    public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }

    public enum AxisType { Primary, Secondary }

    public enum AxisEnabled { Auto, True, False }

    public enum DateTimeIntervalType { Auto, Number, Milliseconds, Seconds, Minutes, Hours, Days, Weeks, Months, Years, NotSet }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    public enum GradientStyle { None, VerticalCenter }

    public enum ChartHatchStyle { None, Percent25 }

    public enum ScrollType { SmallDecrement, SmallIncrement, LargeDecrement, LargeIncrement, First, Last }

    public enum ChartElementType { Nothing, PlottingArea, DataPoint, Annotation }

    public enum Docking { Top, Right, Bottom, Left }

    public enum LightStyle { Simplistic, Realistic }

    public enum ChartImageFormat { Png, Jpeg, Bmp, Gif }

    public enum ChartImageAlignmentStyle { TopLeft, Top }

    public enum ChartImageWrapMode { Tile, Scaled }

    public enum ChartColorPalette { None, BrightPastel }

    public enum CalloutStyle { SimpleLine, Borderline, Rectangle }

    public enum LineAnchorCapStyle { None, Arrow }
}
