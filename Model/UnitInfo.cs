namespace Model
{
    /// <summary>
    /// The unit's identity. Instance holds the last one the unit reported.
    /// </summary>
    public class UnitInfo
    {
        public static UnitInfo Instance { get; set; }

        public string UnitName { get; set; }
        public string UnitSerialNumber { get; set; }
        public string HpicSerialNumber { get; set; }
        public string DaqSerialNumber { get; set; }
        public string ElectrometerSerialNumber { get; set; }
        public string FirmwareRevision { get; set; }
    }
}
