/*
 * Tests YAxisScaled's auto-scaling, minimum full scale, manual scale and unit prefixes, and
 * PlotItem's appending, using graph objects built without a window. Scaled plots the given values
 * on an axis and has the axis scale to them, so each case reads back the resulting range.
 */
using System;
using System.Drawing;
using Model.Configurations;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using UserControls;
using Xunit;

namespace Tests
{
    public class PlotScalingTests
    {
        private static ScalarMeasurementConfiguration Current(FormatType format)
        {
            return new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, format);
        }

        /// <summary>
        /// The X values are all zero; only the Y data drives the scale.
        /// </summary>
        private static Range Scaled(YAxisScaled axis, params double[] data)
        {
            var plot = new ScatterPlot(new XAxis(), axis);
            plot.PlotXY(new double[data.Length], data);
            axis.Scale(plot);
            return axis.Range;
        }

        /// <summary>
        /// Examples: a maximum of 3.7 rounds up to 10, a minimum of -0.004 to -0.01, and for -37
        /// and 12 the larger side (37 → 50) is used on both sides, giving -50 to 50. No data gives
        /// 0 to 1.
        /// </summary>
        [Theory]
        [InlineData(new[] { 1.2, 3.7 }, 0, 10)]
        [InlineData(new[] { 1e-12, 3.7e-12 }, 0, 1e-11)]
        [InlineData(new[] { -0.004, -0.001 }, -0.01, 0)]
        [InlineData(new[] { -37.0, 12.0 }, -50, 50)]
        [InlineData(new double[0], 0, 1)]
        public void ScaleTakesTheNext10_20_50StepOfEachSideSymmetricWhenBoth(double[] data, double min, double max)
        {
            Range range = Scaled(new YAxisScaled(Current(FormatType.Log), Color.Red), data);

            Assert.Equal(new[] { min, max }, new[] { range.Minimum, range.Maximum });
        }

        [Theory]
        [InlineData(-1e-15, 2e-15, -1e-12, 1e-12)]
        [InlineData(1e-15, 2e-15, 0, 1e-12)]
        [InlineData(-2e-15, -1e-15, -1e-12, 0)]
        public void AMinimumFullScaleWidensASmallScale(double low, double high, double min, double max)
        {
            // With a minimum full scale of 1e-12, a side that holds data widens to 1e-12, while a
            // side with none stays at 0.
            var axis = YAxisScaled.CreateScaledYAxis(new ScatterGraph(), Current(FormatType.Log), 1e-12, Color.Red);

            Range range = Scaled(axis, low, high);

            Assert.Equal(new[] { min, max }, new[] { range.Minimum, range.Maximum });
        }

        [Fact]
        public void AManualScaleStaysThroughLaterScaling()
        {
            var axis = new YAxisScaled(Current(FormatType.Log), Color.Red);
            // The manual range must survive scaling to data from -37 to 12 that lies well outside
            // it.
            axis.ManualScale(0, 4);

            Range range = Scaled(axis, -37, 12);

            Assert.Equal(new[] { 0.0, 4.0 }, new[] { range.Minimum, range.Maximum });
        }

        [Fact]
        public void OnlyTheLogFormatTakesAUnitPrefix()
        {
            var log = new YAxisScaled(Current(FormatType.Log), Color.Red);
            var scientific = new YAxisScaled(Current(FormatType.Scientific), Color.Red);

            // In the Log format, 3.7e-9 A is shown in nA: the factor is 1e9 and the caption takes
            // the prefix. Scientific keeps a factor of 1 and plain amps.
            Assert.Equal(1e9, log.GetScaleFactorAndUnits(3.7e-9));
            Assert.Equal("GammaCurrent nA", log.Caption);
            Assert.Equal(1.0, scientific.GetScaleFactorAndUnits(3.7e-9));
            Assert.Equal("GammaCurrent A", scientific.Caption);
        }

        [Fact]
        public void AppendingShowsTheSpanEndingAtTheNewestPointAndRescales()
        {
            var graph = new ScatterGraph();
            graph.XAxes.Add(new XAxis());
            var item = new PlotItem(graph, Current(FormatType.Log));

            // With a one-minute span, the point at 120 s shows 60 to 120, which leaves the point
            // at 30 s outside. The Y maximum rescales to 10 for 3.7.
            item.PlotXYAppend(30, 1.2, TimeSpan.FromMinutes(1));
            item.PlotXYAppend(120, 3.7, TimeSpan.FromMinutes(1));
            item.CloseItem(graph);

            Assert.Equal(new[] { 60.0, 120.0 }, new[] { item.Plot.XAxis.Range.Minimum, item.Plot.XAxis.Range.Maximum });
            Assert.Equal(10.0, item.ScaledYAxis.Range.Maximum);
        }
    }
}
