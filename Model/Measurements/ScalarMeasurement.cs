using System;
using System.Xml.Serialization;
using Model.Configurations;

namespace Model.Measurements
{
    /// <summary>
    /// The latest reading of one measurement, with the smallest and largest values seen since it
    /// was created and the limits those are checked against.
    /// </summary>
    public class ScalarMeasurement
    {
        private double _value;

        public ScalarMeasurement()
        {
            Min = double.NaN;
            Max = double.NaN;
        }

        public ScalarMeasurement(ScalarMeasurementConfiguration configuration)
            : this()
        {
            Configuration = configuration;
            Name = configuration.Name;
        }

        [XmlIgnore]
        public ScalarMeasurementConfiguration Configuration { get; private set; }

        public string Name { get; set; }
        public DateTime Time { get; set; }
        public bool AlarmActive { get; set; }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (double.IsNaN(Min) || value < Min)
                {
                    Min = value;
                }
                if (double.IsNaN(Max) || value > Max)
                {
                    Max = value;
                }
            }
        }

        /// <summary>
        /// The value in its configuration's format and units, for example "1.235E-12 A" or
        /// "12.3 V".
        /// </summary>
        public string FormattedValue
        {
            get
            {
                if (Configuration == null)
                {
                    return Value.ToString();
                }
                string text = Configuration.Formatting == FormatType.Fixed ? Value.ToString(Configuration.Format) : Value.ToString("0.000E+00");
                return text + " " + Configuration.UnitString;
            }
        }

        [XmlIgnore]
        public double Min { get; private set; }
        [XmlIgnore]
        public double Max { get; private set; }

        [XmlIgnore]
        public double MinLimit { get; set; }
        [XmlIgnore]
        public double MaxLimit { get; set; }
        [XmlIgnore]
        public bool LimitsEnabled { get; set; }
    }
}
