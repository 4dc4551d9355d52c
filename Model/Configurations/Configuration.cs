using System;
using System.Xml.Serialization;

namespace Model.Configurations
{
    /// <summary>
    /// One entry of the unit's configuration table. Type is "ScalarMeasurement",
    /// "CompositeMeasurement", "Event", "AlarmEvent", "Serial" or "System".
    /// </summary>
    [XmlInclude(typeof(ScalarMeasurementConfiguration))]
    [XmlInclude(typeof(SerialPortConfiguration))]
    [XmlInclude(typeof(ValsaVexConfiguration))]
    public class Configuration
    {
        public Configuration()
        {
        }

        public Configuration(ConfigurationItem item)
        {
            ConfigurationId = item.ConfigurationId;
            Name = item.Name;
            Type = item.Type;
            DisplayEnabled = true;
        }

        public int ConfigurationId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public bool FactoryUseOnly { get; set; }
        public bool DisplayEnabled { get; set; }
        public DateTime DateModified { get; set; }
    }

    public class SerialPortConfiguration : Configuration
    {
        public int BaudRate { get; set; }
    }

    /// <summary>
    /// The unit's own settings, the configuration named "SentinelConfiguration".
    /// </summary>
    public class ValsaVexConfiguration : Configuration
    {
        public static ValsaVexConfiguration Instance { get; set; }

        public string UnitName { get; set; }
    }
}
