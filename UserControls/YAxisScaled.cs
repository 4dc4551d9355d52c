/*
 * Extends the National Instruments Y axis so that a scatter plot's axis picks its own range and
 * tick labels from the plotted data. Scale reads the plot's Y values and computes a positive and a
 * negative full scale, each rounded up to 1, 2 or 5 times a power of ten. It then sets a
 * symmetric, positive-only or negative-only range. The decade of the largest value selects an
 * entry from two parallel tables, indexed by decade plus 15, that rescales the eleven custom tick
 * labels and, for log-formatted configurations, prefixes the unit in the caption. A ManualScale
 * call fixes the range and turns every later Scale call on that instance into a no-op.
 */
namespace UserControls
{
    using System;
    using System.Drawing;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;

    public class YAxisScaled : NationalInstruments.UI.YAxis
    {

        // Active measuremnt configuration for component corresponding to this y-axis info
        private readonly Model.Configurations.ScalarMeasurementConfiguration _configuration;
        // True if manual scaling or scaling has been explicitly set for this axis
        private bool _manualScaling;
        // Unit scale factors
        private static readonly double[] ScaleFactor = new []
            {
                1e15, 1e15, 1e15, 1e12, 1e12, 1e12,

                1e09, 1e09, 1e09, 1e06, 1e06, 1e06,
                1000, 1000, 1000, 1, 1, 1,
                .001, .001, .001, 0.000001, 0.000001, 0.000001,
                1e-9, 1e-9, 1e-9
            };

        /// <summary>
        /// Parallel to ScaleFactor: the same index gives the prefix that matches its factor, e.g.
        /// index 6 (decade -9) gives "n" with factor 1e9, and {0} is filled with the
        /// configuration's unit string.
        /// </summary>
        private static readonly string[] UnitFormatString = new []
            {
                 "f{0}", "f{0}", "f{0}", "p{0}", "p{0}", "p{0}", "n{0}", "n{0}", "n{0}", "u{0}", "u{0}", "u{0}",
                "m{0}", "m{0}", "m{0}", "{0}", "{0}", "{0}", "K{0}", "K{0}", "K{0}", "M{0}", "M{0}", "M{0}",
                "G{0}", "G{0}", "G{0}"
            };



        /// <summary>
        /// Double.MaxValue means no minimum; only the CreateScaledYAxis overload taking minFS sets
        /// a real minimum, which Scale then enforces on the chosen full scale.
        /// </summary>
        private double _minFullScale = Double.MaxValue;

        /// <summary>
        /// Applied to the caption colour each time GetScaleFactorAndUnits runs.
        /// </summary>
        private readonly Color _plotColor;

        // Last values of full scale payload
        private double _lastPositiveFullScale = Double.MaxValue;
        /// <summary>
        /// Both start at Double.MaxValue, which no computed full scale equals, so the first Scale
        /// call always sets the range and labels.
        /// </summary>
        private double _lastNegativeFullScale = Double.MaxValue;

        /// <summary>
        /// Starts in automatic mode with a fixed range and hidden built-in labels and ticks,
        /// because the axis is labelled only through CustomDivisions.
        /// </summary>
        public YAxisScaled(Model.Configurations.ScalarMeasurementConfiguration measConfig, Color plotColor)
        {
            _configuration = measConfig;

            _plotColor = plotColor;

            Mode = AxisMode.Fixed;
            AutoSpacing = false;
            MajorDivisions.LabelVisible = false;
            MajorDivisions.TickVisible = false;

            _manualScaling = false;
        }

        public static YAxisScaled CreateScaledYAxis(ScatterGraph graph, Model.Configurations.ScalarMeasurementConfiguration measConfig, Color plotColor)
        {
            var y1 = new YAxisScaled(measConfig, plotColor);
            graph.YAxes.Add(y1);

            return y1;
        }

        /// <summary>
        /// Returns a plain fixed-range YAxis, not a YAxisScaled, so Scale and ManualScale are not
        /// available on it.
        /// </summary>
        public static YAxis CreateYAxis(ScatterGraph graph, Range range, Color plotColor)
        {
            YAxis y1;
            graph.YAxes.Add(y1 = new YAxis {Mode = AxisMode.Fixed, Range = range});
            return y1;
        }

        public static YAxisScaled CreateScaledYAxis(ScatterGraph graph, Model.Configurations.ScalarMeasurementConfiguration measConfig, double minFS, Color plotColor)
        {
            var y1 = new YAxisScaled(measConfig, plotColor);
            graph.YAxes.Add(y1);
            y1._minFullScale = minFS;

            return y1;
        }

        /// <summary>
        /// Manually sets autoscaling range.
        /// </summary>
        /// <param name="min"> minimum vertical axis value </param>
        /// <param name="max"> maximum vertical axis value </param>
        public void ManualScale(double min, double max)
        {
            // The flag is never cleared, so from here on Scale leaves this axis untouched.
            _manualScaling = true;
            AutoSpacing = false;

            // show tick marks
            MajorDivisions.LabelVisible = true;  
            MajorDivisions.TickVisible = true;

            // set axis label
            Caption = _configuration.UnitString;

            // When max is not above min, the range and labels stay as they were, although ticks
            // become visible and the caption is still set.
            if (max > min)
            {
                SetRange(min, max);
                double maxValue = Math.Max(Math.Abs(min), max);
                double scaleFactor = GetScaleFactorAndUnits(maxValue);
                LabelTickMarks(scaleFactor, Range);
            }
        }

        /// <summary>
        /// Returns an appropriate full scale range {10, 20, 50} times current decade for a maximum y value
        /// </summary>
        /// <param name="maxValue"> maximum positive y datum in axis </param>
        /// <param name="scaleFactor"> unit scale factor </param>
        /// <returns> the fullscale value with units adjusted by scaleFactor </returns>
        double GetFullScale(double maxValue, double scaleFactor)
        {
            // A zero maximum yields a zero full scale, which callers treat as "no data on this
            // side".
            if (maxValue == 0.0)
            {
                return 0.0;
            }

            // Example: maxValue 3.2e-9 with factor 1e9 scales to 3.2, which is under 10, so the
            // result is 10/1e9 = 1e-8.
            var scaledValue = maxValue*scaleFactor;
            if (scaledValue < 10.0)
            {
                return 10.0/scaleFactor;
            }
            if (scaledValue < 20.0)
            {
                return 20.0/scaleFactor;
            }
            if (scaledValue < 50.0)
            {
                return 50.0/scaleFactor;
            }
            if (scaledValue < 100.0)
            {
                return 100.0/scaleFactor;
            }
            if (scaledValue < 200.0)
            {
                return 200.0/scaleFactor;
            }
            if (scaledValue < 500.0)
            {
                return 500.0/scaleFactor;
            }

            return 1000.0/scaleFactor;
        }

        double ComputePositiveFullScale(ScatterPlot plot)
        {
            // Compute y-scale factors
            var yData = plot.GetYData();
            // An empty plot gives 0, so the positive side is treated as absent.
            if (yData.Length == 0)
            {
                return (0.0);
            }
            // Find maximum positive y value in range
            double maxValue = double.MinValue;

            foreach (var yValue in yData)
            {
                if (yValue != double.NaN)
                {
                    if (yValue > maxValue)
                    {
                        maxValue = yValue;
                    }
                }
            }

            // Zero or all-negative data leaves no positive side to scale.
            if (maxValue <= 0.0)
            {
                return (0.0);
            }

            // GetRoundedDecade never returns below -15, so the index is at least 0; large decades
            // are clipped to the last entry.
            var decade = (int) GetRoundedDecade(maxValue) + 15;
            if (decade >= ScaleFactor.Length)
            {
                decade = ScaleFactor.Length - 1;
            }
            var scaleFactor = ScaleFactor[decade];

            return GetFullScale(maxValue, scaleFactor);
        }

        double ComputeNegativeFullScale(ScatterPlot plot)
        {
            // Compute y-scale factors
            var yData = plot.GetYData();
            if (yData.Length == 0)
            {
                return (0.0);
            }
            // Find minimum negative y value in range
            double minValue = double.MaxValue;

            foreach (var yValue in yData)
            {
                if (yValue != double.NaN)
                {
                    if (yValue < minValue)
                    {
                        minValue = yValue;
                    }
                }
            }

            // Mirror of the positive case: no negative values means no negative side.
            if (minValue >= 0.0)
            {
                return (0.0);
            }

            var decade = (int) GetRoundedDecade(minValue) + 15;
            if (decade >= ScaleFactor.Length)
            {
                decade = ScaleFactor.Length - 1;
            }
            var scaleFactor = ScaleFactor[decade];

            // The magnitude is rounded like a positive value and the sign restored, e.g. a minimum
            // of -3.2e-9 returns -1e-8.
            return -GetFullScale(-minValue, scaleFactor);
        }

        void SetRange(double min, double max)
        {
            Range = new Range(min, max);
        }

        public void Scale(ScatterPlot plot)
        {

            // Manual scaling suppresses all automatic range changes.
            if (_manualScaling == false)
            {
                var positiveFullScale = ComputePositiveFullScale(plot);
                var negativeFullScale = ComputeNegativeFullScale(plot);
                if (negativeFullScale == 0.0 && positiveFullScale == 0.0)
                {
                    // Way back when this state caused an infinite range.  This looks
                    // like it falls as a possibility out of ts design.
                    positiveFullScale = 1.0;
                }

                // Relabelling only happens when a full scale changes, so repeated calls with data
                // in the same band do no work.
                if ((positiveFullScale != _lastPositiveFullScale) ||
                    (negativeFullScale != _lastNegativeFullScale))
                {
                    _lastPositiveFullScale = positiveFullScale;
                    _lastNegativeFullScale = negativeFullScale;

                    // Clear previous division labels
                    CustomDivisions.Clear();

                    // Data on both sides gives a range symmetric about zero, sized by the larger
                    // magnitude, e.g. -1e-8 and 2e-9 give -1e-8 to 1e-8.
                    if (negativeFullScale != 0.0 && positiveFullScale != 0.0)
                    {
                        // Find maximum absolute y value in range
                        var maxValue = Math.Max(Math.Abs(negativeFullScale), positiveFullScale);

                        // Ensure that y-axis is a minimum size.
                        if ((_minFullScale != Double.MaxValue) && (maxValue < _minFullScale))
                        {
                            maxValue = _minFullScale;
                        }

                        // two sided scale
                        SetRange(-maxValue, maxValue);
                        var scaleFactor = GetScaleFactorAndUnits(maxValue);
                        LabelTickMarks(scaleFactor, Range);
                    }
                    else
                    {
                        // Only one side is non-zero here; the zero side becomes the fixed edge of
                        // the range.
                        if (negativeFullScale == 0)
                        {
                            // Ensure that y-axis is a minimum size.
                            if ((_minFullScale != Double.MaxValue) && (positiveFullScale < _minFullScale))
                            {
                                positiveFullScale = _minFullScale;
                            }

                            // positive scale
                            SetRange(0.0, positiveFullScale);
                            var scaleFactor = GetScaleFactorAndUnits(positiveFullScale);
                            LabelTickMarks(scaleFactor, Range);
                        }
                        else
                        {
                            // Ensure that y-axis is a minimum size.
                            if ((_minFullScale != Double.MaxValue) && (-negativeFullScale < _minFullScale))
                            {
                                negativeFullScale = -_minFullScale;
                            }

                            // negative scale
                            SetRange(negativeFullScale, 0.0);
                            // The negative full scale is passed as-is; GetRoundedDecade works on
                            // its absolute value, so the prefix matches the magnitude.
                            var scaleFactor = GetScaleFactorAndUnits(negativeFullScale);
                            LabelTickMarks(scaleFactor, Range);
                        }
                    }
                }
            }
        }

        void LabelTickMarks(double scaleFactor, Range rng)
        {
            var val = rng.Minimum;
            // Eleven labels are placed at ten equal steps from the minimum to the maximum.
            var interval = (rng.Maximum - rng.Minimum)/10.0;

            string format;
            // The decimal places grow as the scaled step shrinks, e.g. a range of 0 to 1e-8 with
            // factor 1e9 gives a scaled step of 1 and labels "0.0" to "10.0".
            if ((interval*scaleFactor) < .001)
            {
                format = "0.0000";
            }
            else
                if ((interval*scaleFactor) < .01)
                {
                    format = "0.000";
                }
                else
                    if ((interval*scaleFactor) < .1)
                    {
                        format = "0.00";
                    }
                    else
                    {
                        format = "0.0";
                    }

            // Clear previous division labels
            CustomDivisions.Clear();

            // Labels are positioned in raw units but show the scaled value, so they read in the
            // prefixed unit shown in the caption.
            for (var i = 0; i <= 10; i++)
            {
                var rangeVal = val*scaleFactor;
                AxisCustomDivision tickLabel;
                if (rng.Maximum == 0 && i == 10)
                {
                    // This has the bad effect that the 4 scales don't always line up deliberately.
                    tickLabel = new AxisCustomDivision(val - (interval*.01), rangeVal.ToString(format));
                }
                else
                    if (rng.Minimum == 0 && i == 10)
                    {
                        // For a range starting at zero, the top label is moved to 99.9% of its
                        // value, just inside the range maximum.
                        tickLabel = new AxisCustomDivision(val*.999, rangeVal.ToString(format));
                    }
                    else
                    {
                        tickLabel = new AxisCustomDivision(val, rangeVal.ToString(format));
                    }
                // Add range label
                CustomDivisions.Add(tickLabel);
                val += interval;
            }
        }

        public double GetRoundedDecade(double value)
        {
            double decadeFloat;
            // Zero is treated as decade 0; other values use the magnitude, so sign does not affect
            // the decade.
            var logValue = value == 0 ? 0.0 : Math.Log10(Math.Abs(value));
            if (logValue >= 0)
            {
                decadeFloat = (int) Math.Floor(logValue);
            }
            else
            {
                // For negative logs this equals the floor, e.g. 3.2e-9 gives log -8.49 and decade
                // -9.
                decadeFloat = (int) (-(Math.Ceiling(-logValue)));
            }

            // Clip to measurement range.
            if (decadeFloat < -15)
            {
                decadeFloat = -15;
            }
            else
                if (decadeFloat > 11)
                {
                    // Decades above 11 are set to 26, which callers clip to the last table index.
                    decadeFloat = 26;
                }

            return decadeFloat;
        }

        public double GetScaleFactorAndUnits(double maxValue)
        {
            var decadeIndex = 0;

            try
            {
                CaptionForeColor = _plotColor;
                // Only log formatting uses prefixes; other formats keep unscaled values and the
                // plain unit in the caption.
                if (_configuration.Formatting == Model.Configurations.FormatType.Log)
                {
                    decadeIndex = (int) GetRoundedDecade(maxValue) + 15;
                    if (decadeIndex >= UnitFormatString.Length)
                    {
                        decadeIndex = UnitFormatString.Length - 1;
                    }

                    // Example: maxValue 1e-8 gives decade -8, index 7, caption "Name n" followed
                    // by the unit string, and factor 1e9.
                    Caption = _configuration.Name + " " + string.Format(UnitFormatString[decadeIndex], _configuration.UnitString);
                    return ScaleFactor[decadeIndex];
                }
                else
                {
                    Caption = _configuration.Name + " " + _configuration.UnitString;
                    return 1.0;
                }
            }
            catch (Exception e)
            {


                // Any failure is logged with the unit setting and index where available, and the
                // labels fall back to unscaled values.
                if (_configuration != null)
                {
                    Model.SentryDebug.WriteLine("m_Configuration.Units=" + _configuration.Units);
                    Model.SentryDebug.WriteLine("decadeIndex=" + decadeIndex);
                }
                else
                {
                    Model.SentryDebug.WriteLine("m_Configuration == null");
                }

                Model.SentryDebug.WriteException(e);
                return 1.0;
            }
        }
    }
}
