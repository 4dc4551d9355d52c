/*
 * Gives the configurations, events and performance measurements a fixed ID, name and type, so
 * other code can build or look up configuration entries without literal strings. Configuration's
 * constructor copies these three values, and ScalarMeasurementConfiguration builds on that
 * constructor.
 */
namespace Model.Configurations
{
    /// <summary>
    /// A configuration the program knows by name.
    /// </summary>
    public class ConfigurationItem
    {
        /// <summary>
        /// The type string is one of the Configuration.Type values, or "Performance" for the
        /// performance measurements below.
        /// </summary>
        public ConfigurationItem(int configurationId, string name, string type)
        {
            ConfigurationId = configurationId;
            Name = name;
            Type = type;
        }

        /// <summary>
        /// The setters are private, so an item's ID, name and type cannot change after
        /// construction, and the static readonly items below can be shared.
        /// </summary>
        public int ConfigurationId { get; private set; }
        public string Name { get; private set; }
        public string Type { get; private set; }
    }

    /// <summary>
    /// The configurations, events and performance measurements the program refers to by name.
    /// </summary>
    public static class ConfigurationDefinition
    {
        /// <summary>
        /// IDs group by kind: 1 to 3 are scalar measurements, 10 to 12 composite, 20 to 23 events
        /// and 40 to 48 performance; no item here uses 4 to 9, 13 to 19 or 24 to 39.
        /// </summary>
        public static readonly ConfigurationItem GammaCurrent = new ConfigurationItem(1, "GammaCurrent", "ScalarMeasurement");
        public static readonly ConfigurationItem BatteryVoltage = new ConfigurationItem(2, "BatteryVoltage", "ScalarMeasurement");
        public static readonly ConfigurationItem HighVoltage = new ConfigurationItem(3, "HighVoltage", "ScalarMeasurement");

        public static readonly ConfigurationItem X1Waveform = new ConfigurationItem(10, "X1Waveform", "CompositeMeasurement");
        public static readonly ConfigurationItem X10Waveform = new ConfigurationItem(11, "X10Waveform", "CompositeMeasurement");
        public static readonly ConfigurationItem BatteryStatus = new ConfigurationItem(12, "BatteryStatus", "CompositeMeasurement");

        /// <summary>
        /// Every event item here has the type "Event"; none is an "AlarmEvent".
        /// </summary>
        public static readonly ConfigurationItem ElectrometerRangeMode = new ConfigurationItem(20, "ElectrometerRangeMode", "Event");
        public static readonly ConfigurationItem ElectrometerRange = new ConfigurationItem(21, "ElectrometerRange", "Event");
        public static readonly ConfigurationItem ElectrometerGain = new ConfigurationItem(22, "ElectrometerGain", "Event");
        public static readonly ConfigurationItem ElectrometerUpdate = new ConfigurationItem(23, "ElectrometerUpdate", "Event");

        /// <summary>
        /// The performance items use the type "Performance", which is not among the six types
        /// Configuration lists for the unit's table.
        /// </summary>
        public static readonly ConfigurationItem ElectrometerUpdateInterval = new ConfigurationItem(40, "ElectrometerUpdateInterval", "Performance");
        public static readonly ConfigurationItem NotifyThreadExecutionTime = new ConfigurationItem(41, "NotifyThreadExecutionTime", "Performance");
        public static readonly ConfigurationItem IntegrationTime = new ConfigurationItem(42, "IntegrationTime", "Performance");
        public static readonly ConfigurationItem AcquisitionThreadTickInterval = new ConfigurationItem(43, "AcquisitionThreadTickInterval", "Performance");
        public static readonly ConfigurationItem AcquisitionThreadExecutionTime = new ConfigurationItem(44, "AcquisitionThreadExecutionTime", "Performance");
        public static readonly ConfigurationItem DataLogInsertQueueCount = new ConfigurationItem(45, "DataLogInsertQueueCount", "Performance");
        public static readonly ConfigurationItem LEDThreadExecutionTime = new ConfigurationItem(46, "LEDThreadExecutionTime", "Performance");
        public static readonly ConfigurationItem PingReturnTime = new ConfigurationItem(47, "PingReturnTime", "Performance");
        public static readonly ConfigurationItem DeleteRecordsTime = new ConfigurationItem(48, "DeleteRecordsTime", "Performance");
    }
}
