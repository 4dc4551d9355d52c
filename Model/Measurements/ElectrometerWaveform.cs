using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using Model.Events;

namespace Model.Measurements
{
    /// <summary>
    /// One integration of the electrometer: the integrator voltage at each sample time (seconds),
    /// and what the unit computed from it. CurrentData is filled in by the program.
    /// </summary>
    public class ElectrometerWaveform
    {
        private double[] _currentData;

        public EventStates Gain { get; set; }
        public double[] SampleTime { get; set; }
        public double[] VoltageData { get; set; }
        public double IntegrationStartTime { get; set; }
        public double IntegrationEndTime { get; set; }
        public int IntegratorPointCount { get; set; }
        public double Leakage { get; set; }
        public double Capacitance { get; set; }
        public int NumberOfAveragedSlopes { get; set; }
        public double VStdDev { get; set; }
        public double VAverage { get; set; }
        public double Slope { get; set; }
        public double HV { get; set; }

        [XmlIgnore]
        public double MaxCurrent { get; set; }

        public int Count
        {
            get { return SampleTime == null ? 0 : SampleTime.Length; }
        }

        [XmlIgnore]
        public double[] CurrentData
        {
            get
            {
                if (_currentData == null || _currentData.Length != Count)
                {
                    _currentData = new double[Count];
                }
                return _currentData;
            }
        }

        /// <summary>
        /// One "time,voltage" line per sample.
        /// </summary>
        public string ToStringWithData()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < Count; i++)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0},{1}\n", SampleTime[i], VoltageData[i]);
            }
            return sb.ToString();
        }
    }
}
