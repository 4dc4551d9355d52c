namespace Model.Electrometer
{
    /// <summary>
    /// The electrometer's calibration: its integrating capacitances at the calibration
    /// temperature and how they drift with temperature, the X10 stage's gain and the acquisition
    /// time in seconds.
    /// </summary>
    public class ElectrometerConfiguration
    {
        public double LowRangeCapacitance { get; set; }
        public double HighRangeCapacitance { get; set; }
        /// <summary>
        /// Relative change of capacitance per degree C.
        /// </summary>
        public double CapacitanceTemperatureCoefficient { get; set; }
        public double CalibrationTemperature { get; set; }
        public double Temperature { get; set; }
        public double X10Gain { get; set; }
        public double AcquisitionTime { get; set; }

        /// <summary>
        /// Sets ElectrometerState's capacitances from its configuration at the present
        /// temperature; for example 1e-12 F, 100 ppm/C, 10 C above calibration gives 1.001e-12 F.
        /// </summary>
        public static void CalculateTemperatureRelateValues()
        {
            ElectrometerConfiguration configuration = ElectrometerState.Configuration;
            double factor = 1 + configuration.CapacitanceTemperatureCoefficient * (configuration.Temperature - configuration.CalibrationTemperature);
            ElectrometerState.LowRangeCapacitance = configuration.LowRangeCapacitance * factor;
            ElectrometerState.HighRangeCapacitance = configuration.HighRangeCapacitance * factor;
        }
    }
}
