namespace Model.Electrometer
{
    public enum AcquisitionRangeState
    {
        RangeLow,
        RangeHigh
    }

    public enum ElectometerOutputGain
    {
        GainX1,
        GainX10
    }

    public enum WaveformTriggerMode
    {
        Disable,
        Single,
        Continuous
    }

    /// <summary>
    /// How the high-voltage supply is driven: off, straight to the setpoint, or ramped to it at
    /// the slope.
    /// </summary>
    public enum HighVoltageControlMethod
    {
        Off,
        Setpoint,
        Ramp
    }

    /// <summary>
    /// What the program knows of the connected unit's electrometer.
    /// </summary>
    public static class ElectrometerState
    {
        public static ElectrometerConfiguration Configuration { get; set; }

        /// <summary>
        /// The integrating capacitances in farads at the electrometer's present temperature.
        /// </summary>
        public static double LowRangeCapacitance { get; set; }
        public static double HighRangeCapacitance { get; set; }

        public static string SerialNumber { get; set; }
        public static string Revision { get; set; }
    }
}
