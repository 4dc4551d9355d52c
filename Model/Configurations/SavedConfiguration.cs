using System.Collections.Generic;

namespace Model.Configurations
{
    /// <summary>
    /// A unit's configuration list as saved to a file, with the IDs of the unit it came from.
    /// </summary>
    public class SavedConfiguration
    {
        public SavedConfiguration()
        {
            ConfigurationList = new List<Configuration>();
        }

        public SavedConfiguration(List<Configuration> configurationList)
        {
            ConfigurationList = configurationList;
        }

        public string UnitSerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
        public string DaqSerialNumber { get; set; }
        public string ElectrometerSerialNumber { get; set; }
        public List<Configuration> ConfigurationList { get; set; }
    }
}
