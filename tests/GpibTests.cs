using GPIB;
using Xunit;

namespace Tests
{
    public class GpibTests
    {
        // The Keithley 263 table for serial 261, as in GPIB/Keithley263.cs.
        private static readonly double[] Measured261 = { -7.00e-14, -8.00e-14, -1.20e-13, -2.10e-13, -2.90e-13, -5.10e-13, -7.70e-13, -1.20e-12, -1.81e-12, -2.73e-12, -4.11e-12, -6.14e-12, -9.19e-12 };
        private static readonly double[] Output261 = { -1.20e-13, -1.30e-13, -1.70e-13, -2.50e-13, -3.70e-13, -5.50e-13, -8.20e-13, -1.23e-12, -1.85e-12, -2.77e-12, -4.15e-12, -6.23e-12, -9.34e-12 };

        // OpenDevice caches one device for the whole run, so every test opens it with the same arguments.
        private static Keithley263 OpenSource()
        {
            return Keithley263.OpenDevice(0, 8, "0901395", true);
        }

        [Fact]
        public void SplineInterpolatesBetweenTwoTablePoints()
        {
            var fit = new SplineFit(Measured261, Output261);

            // Halfway between -7.70e-13 and -1.20e-12 gives halfway between -8.20e-13 and -1.23e-12.
            Assert.Equal(-1.025e-12, fit.AdjustedValue(-9.85e-13), 1e-25);
        }

        [Fact]
        public void SplineExtrapolatesBeyondBothEndsOfTheTable()
        {
            var fit = new SplineFit(Measured261, Output261);

            // Above the table the first segment has slope 1 and meets -1.20e-13 at -7.00e-14.
            Assert.Equal(-1.10e-13, fit.AdjustedValue(-6.0e-14), 1e-25);
            // Below the table the last segment (-6.14e-12, -6.23e-12)..(-9.19e-12, -9.34e-12) carries on, so
            // the last table point gives its own output and one step further goes 3.11/3.05 times as far.
            Assert.Equal(-9.34e-12, fit.AdjustedValue(-9.19e-12), 1e-25);
            Assert.Equal(-9.34e-12 - 1.01e-12 * 3.11 / 3.05, fit.AdjustedValue(-1.02e-11), 1e-25);
        }

        [Fact]
        public void EquationLeavesCurrentsOutsideItsRangeUnchanged()
        {
            OpenSource();

            Assert.Equal(-5e-12, Keithley263.AdjustedValueEquation(-5e-12));
            Assert.Equal(-2.6e-12, Keithley263.AdjustedValueEquation(-2.6e-12));
            // Zero and positive currents are outside it too.
            Assert.Equal(0.0, Keithley263.AdjustedValueEquation(0.0));
            Assert.Equal(1e-12, Keithley263.AdjustedValueEquation(1e-12));
        }

        [Fact]
        public void EquationCorrectsCurrentsAboveTheLimit()
        {
            OpenSource();

            // 1.711e-8 * (1e12)^0.672 is about 1.9827 percent, so -1e-12 becomes about -9.8017e-13.
            Assert.Equal(-9.8017e-13, Keithley263.AdjustedValueEquation(-1e-12), 1e-17);
        }

        [Fact]
        public void OutputCurrentIsReadBackByAMeterOnTheSameBoard()
        {
            Keithley263 source = OpenSource();
            Assert.NotNull(source);

            source.OutputCurrent(-1e-12);

            Keithley617 meter = Keithley617.OpenDevice(0, 17);
            Assert.Equal(-1e-12, meter.MeasureCurrent());
        }
    }
}
