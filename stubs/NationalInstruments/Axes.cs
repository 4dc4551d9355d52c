// Stand-in for the graph library's axes, ranges and enums, which are not available here; written from
// their callers. Axes only keep what they are given.
using System.Drawing;

namespace NationalInstruments.UI
{
    public enum AxisMode
    {
        Fixed
    }

    public enum PointStyle
    {
        EmptyCircle,
        Cross,
        Plus,
        EmptyDiamond
    }

    public enum LineStyle
    {
        None,
        Dot
    }

    public enum ColorPrecedence
    {
        UserDefinedColor
    }

    public enum YAxisPosition
    {
        Right
    }

    public enum Action
    {
        Release
    }

    // Immutable; minimum may equal maximum.
    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; }

        public double Maximum { get; }
    }

    public abstract class Axis
    {
        protected Axis()
        {
            Range = new Range(0, 10);
        }

        public AxisMode Mode { get; set; }

        public Range Range { get; set; }

        public string Caption { get; set; }
    }

    public class XAxis : Axis
    {
    }

    public class YAxis : Axis
    {
        public YAxis()
        {
            Visible = true;
            AutoSpacing = true;
            MajorDivisions = new AxisMajorDivisions();
            MinorDivisions = new AxisMinorDivisions();
            CustomDivisions = new GraphCollection<AxisCustomDivision>();
        }

        public Color CaptionForeColor { get; set; }

        public YAxisPosition CaptionPosition { get; set; }

        public YAxisPosition Position { get; set; }

        public bool Visible { get; set; }

        public bool AutoSpacing { get; set; }

        public AxisMajorDivisions MajorDivisions { get; }

        public AxisMinorDivisions MinorDivisions { get; }

        public GraphCollection<AxisCustomDivision> CustomDivisions { get; }
    }

    public class AxisMajorDivisions
    {
        public bool GridVisible { get; set; }

        public bool LabelVisible { get; set; }

        public bool TickVisible { get; set; }
    }

    public class AxisMinorDivisions
    {
        public double Interval { get; set; }

        public bool TickVisible { get; set; }
    }

    // A labelled tick; the plain drawing does not show these labels.
    public class AxisCustomDivision
    {
        public AxisCustomDivision(double value, string text)
        {
        }
    }
}
