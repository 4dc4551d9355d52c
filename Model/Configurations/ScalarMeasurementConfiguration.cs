/*
 * Describes a measurement the unit reports as a single number: its unit category, the unit chosen
 * for display, how its value is formatted, and its update and logging intervals. The full
 * constructor takes the ID, name and type from a ConfigurationItem through the base, and sets
 * UnitString to the category's first unit.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Model.Configurations
{
    public enum FormatType
    {
        Fixed,
        Scientific,
        Log
    }

    /// <summary>
    /// The kind of quantity a measurement holds, which decides the units it can be shown in.
    /// </summary>
    public enum UnitCategory
    {
        None,
        ElectricCurrent,
        ElectricPotential,
        Time
    }

    public class ScalarMeasurementConfiguration : Configuration
    {
        public ScalarMeasurementConfiguration()
        {
            // XmlSerializer uses this constructor; it gives the same "0.00" default as the shorter
            // full constructor, and a stored Format element then overrides it.
            Format = "0.00";
        }

        public ScalarMeasurementConfiguration(ConfigurationItem item, UnitCategory units, FormatType formatting)
            : this(item, units, formatting, "0.00")
        {
        }

        public ScalarMeasurementConfiguration(ConfigurationItem item, UnitCategory units, FormatType formatting, string format)
            : base(item)
        {
            Units = units;
            Formatting = formatting;
            Format = format;
            UnitString = UnitTypeConverter.BaseUnit(units);
        }

        public UnitCategory Units { get; set; }

        [TypeConverter(typeof(UnitTypeConverter))]
        public string UnitString { get; set; }

        public FormatType Formatting { get; set; }

        /// <summary>
        /// The number format of Fixed values, for example "0.0".
        /// </summary>
        public string Format { get; set; }

        public double UpdateIntervalSeconds { get; set; }

        public int LoggingIntervalSeconds { get; set; }

        /// <summary>
        /// Derived from UpdateIntervalSeconds and kept out of both the XML and the grid, so the
        /// seconds value is the only stored form; 1.5 seconds reads back as a TimeSpan of 1.5
        /// seconds.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public TimeSpan UpdateIntervalSpan
        {
            get { return TimeSpan.FromSeconds(UpdateIntervalSeconds); }
            set { UpdateIntervalSeconds = value.TotalSeconds; }
        }
    }
}
