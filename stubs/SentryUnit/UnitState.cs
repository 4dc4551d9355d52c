// Stand-in for the unit's firmware. This file: the unit's state (its configuration list, measurement
// values, event states, electrometer and HPIC configuration, IDs, clock offset and high-voltage
// control) and how it moves on with time. Every answer the unit gives is computed from this state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonLibrary;
using Model;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace SentryUnit
{
    /// <summary>
    /// One scalar measurement: its configuration, value and when (PC clock) it is next sent and
    /// logged.
    /// </summary>
    public class MeasurementState
    {
        public ScalarMeasurementConfiguration Configuration { get; set; }
        public double Value { get; set; }
        public bool AlarmActive { get; set; }
        public DateTime NextUpdate { get; set; }
        public DateTime NextLog { get; set; }
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// The value in the configured unit (kV, nA, ms), as the unit reports and logs it.
        /// </summary>
        public double Reported
        {
            get
            {
                string unit = Configuration.UnitString, baseUnit = UnitTypeConverter.BaseUnit(Configuration.Units);
                int prefix = baseUnit.Length > 0 && unit.Length > baseUnit.Length ? "fpnum k".IndexOf(unit[0]) : -1;
                return prefix < 0 ? Value : Value / Math.Pow(1000, prefix - 5);
            }
        }

        public ScalarMeasurement Snapshot(DateTime time)
        {
            return new ScalarMeasurement { Name = Configuration.Name, Time = time, Value = Reported, AlarmActive = AlarmActive };
        }
    }

    public partial class UnitState
    {
        public const string Firmware = "2.4.1-standin";
        public const double HpicMinimumVoltage = 100.0;

        private readonly string _configFile;

        public UnitState(UnitOptions options, string dataFolder)
        {
            Lock = new object();
            DataFolder = dataFolder;
            _configFile = Path.Combine(dataFolder, "RSDetecton.config.xml");
            Electrometer = DefaultElectrometer();
            Hpic = new HpicConfiguration { Sensitivity = 1.0e-8 };
            Unit = new UnitInfo
            {
                UnitName = "SentryUnit",
                UnitSerialNumber = "RS-10001",
                HpicSerialNumber = "HPIC-2207",
                DaqSerialNumber = "DAQ-3391",
                ElectrometerSerialNumber = "EM-4410",
                FirmwareRevision = Firmware
            };
            ElectrometerRevision = "C";
            HvMethod = HighVoltageControlMethod.Setpoint;
            HvSetpoint = 400.0;
            HvSlope = 10.0;
            AcquisitionEnabled = true;
            SetValues = new Dictionary<string, double>(options.Values);

            BuildConfigurations();
            LoadConfigFile();
            if (options.SerialNumber != null)
            {
                Unit.UnitSerialNumber = options.SerialNumber;
            }
            foreach (string name in SetValues.Keys)
            {
                if (!Measurements.ContainsKey(name))
                {
                    throw new ArgumentException("--set names no measurement of the unit: " + name + " (there are " + string.Join(", ", Measurements.Keys) + ")");
                }
            }
            if (SetValues.ContainsKey("HighVoltage"))
            {
                HvSetpoint = SetValues["HighVoltage"];
            }
            if (SetValues.ContainsKey("ElectrometerTemperature"))
            {
                Electrometer.Temperature = SetValues["ElectrometerTemperature"];
            }
            HvOutput = HvSetpoint;
            // The events start in the states the starting values give, with no prior state.
            Step(0.0);
            foreach (SentinelState e in Events.Values)
            {
                e.PriorState = null;
                e.Comment = "Unit started";
            }
            SaveConfigFile();
        }

        /// <summary>
        /// Held by every reader and writer of the state.
        /// </summary>
        public object Lock { get; private set; }

        public string DataFolder { get; private set; }
        public List<Configuration> Configurations { get; private set; }
        public Dictionary<string, MeasurementState> Measurements { get; private set; }
        public Dictionary<string, SentinelState> Events { get; private set; }
        public Dictionary<string, double> SetValues { get; private set; }
        public ElectrometerConfiguration Electrometer { get; set; }
        public HpicConfiguration Hpic { get; set; }
        public UnitInfo Unit { get; private set; }
        public string ElectrometerRevision { get; private set; }
        public TimeSpan ClockOffset { get; set; }
        public HighVoltageControlMethod HvMethod { get; set; }
        public double HvSetpoint { get; set; }
        public double HvSlope { get; set; }
        public double HvCurrentLimit { get; set; }
        public double HvOutput { get; set; }
        public bool AcquisitionEnabled { get; set; }
        public WaveformTriggerMode Trigger { get; set; }
        public DateTime AcquisitionStart { get; set; }
        public int WaveformCount { get; set; }
        public string Led { get; set; }

        /// <summary>
        /// The unit's clock: the PC's clock plus the offset SetTime left.
        /// </summary>
        public DateTime Now
        {
            get { return DateTime.Now + ClockOffset; }
        }

        public static ElectrometerConfiguration DefaultElectrometer()
        {
            return new ElectrometerConfiguration
            {
                LowRangeCapacitance = 10e-12,
                HighRangeCapacitance = 1000e-12,
                CapacitanceTemperatureCoefficient = 100e-6,
                CalibrationTemperature = 25.0,
                Temperature = 30.0,
                X10Gain = 10.0,
                AcquisitionTime = 2.0
            };
        }

        public double CapacitanceFactor
        {
            get { return 1 + Electrometer.CapacitanceTemperatureCoefficient * (Electrometer.Temperature - Electrometer.CalibrationTemperature); }
        }

        public Configuration FindConfiguration(int id)
        {
            return Configurations.FirstOrDefault(c => c.ConfigurationId == id);
        }

        public Configuration FindConfiguration(string name)
        {
            return Configurations.FirstOrDefault(c => c.Name == name);
        }

        public List<ScalarMeasurement> AllMeasurements()
        {
            DateTime now = Now;
            return Measurements.Values.Select(m => m.Snapshot(m.LastUpdate == DateTime.MinValue ? now : m.LastUpdate)).ToList();
        }

        public List<SentinelState> AllEvents()
        {
            return Events.Values.Select(Copy).ToList();
        }

        public static SentinelState Copy(SentinelState s)
        {
            return new SentinelState(s.Name) { Time = s.Time, CurrentState = s.CurrentState, PriorState = s.PriorState, Comment = s.Comment };
        }

        /// <summary>
        /// Puts an event in a state. Returns a copy of the event when it was raised (its state
        /// changed, or always is set), null when nothing happened.
        /// </summary>
        public SentinelState RaiseEvent(string name, string state, string comment, bool always)
        {
            SentinelState e = Events[name];
            if (e.CurrentState == state && !always)
            {
                return null;
            }
            e.PriorState = e.CurrentState;
            e.CurrentState = state;
            e.Time = Now;
            e.Comment = comment;
            return Copy(e);
        }

        /// <summary>
        /// Replaces a configuration by the one the program sent; returns why not, or null.
        /// </summary>
        public string ApplyConfiguration(Configuration incoming, DateTime now)
        {
            if (incoming == null)
            {
                return "No configuration was sent";
            }
            Configuration existing = FindConfiguration(incoming.ConfigurationId) ?? FindConfiguration(incoming.Name);
            if (existing == null)
            {
                return "Unknown configuration " + incoming.Name + " (" + incoming.ConfigurationId + ")";
            }
            if (existing.GetType() != incoming.GetType() || existing.Name != incoming.Name || existing.Type != incoming.Type)
            {
                return "Configuration " + existing.Name + " cannot change its name, type or kind";
            }
            var scalar = incoming as ScalarMeasurementConfiguration;
            if (scalar != null)
            {
                if (double.IsNaN(scalar.UpdateIntervalSeconds) || scalar.UpdateIntervalSeconds < 0.1 || scalar.UpdateIntervalSeconds > 86400)
                {
                    return "UpdateIntervalSeconds must be between 0.1 and 86400, not " + scalar.UpdateIntervalSeconds;
                }
                if (scalar.LoggingIntervalSeconds < 0 || scalar.LoggingIntervalSeconds > 86400)
                {
                    return "LoggingIntervalSeconds must be between 0 (not logged) and 86400, not " + scalar.LoggingIntervalSeconds;
                }
                if (scalar.Units != ((ScalarMeasurementConfiguration)existing).Units)
                {
                    return "The units category of " + scalar.Name + " is fixed";
                }
                if (scalar.Units != UnitCategory.None && !UnitTypeConverter.UnitsOf(scalar.Units).Contains(scalar.UnitString))
                {
                    return "Unit \"" + scalar.UnitString + "\" does not suit " + scalar.Name;
                }
            }
            var serial = incoming as SerialPortConfiguration;
            if (serial != null && !new[] { 9600, 19200, 38400, 57600, 115200, 230400, 460800 }.Contains(serial.BaudRate))
            {
                return "Baud rate " + serial.BaudRate + " is not one the unit's serial ports support";
            }
            var system = incoming as ValsaVexConfiguration;
            if (system != null)
            {
                if (string.IsNullOrEmpty(system.UnitName))
                {
                    return "The unit name may not be empty";
                }
                Unit.UnitName = system.UnitName;
            }

            incoming.DateModified = now;
            Configurations[Configurations.IndexOf(existing)] = incoming;
            if (scalar != null)
            {
                MeasurementState m = Measurements[scalar.Name];
                m.Configuration = scalar;
                m.NextUpdate = DateTime.Now.AddSeconds(scalar.UpdateIntervalSeconds);
                m.NextLog = DateTime.Now.AddSeconds(scalar.LoggingIntervalSeconds);
            }
            return null;
        }

        /// <summary>
        /// The configuration file the unit keeps (RSDetecton.config.xml, shown by the program's
        /// Help menu): the configuration list and IDs, in the program's SavedConfiguration form.
        /// </summary>
        public void SaveConfigFile()
        {
            var saved = new SavedConfiguration(Configurations)
            {
                UnitSerialNumber = Unit.UnitSerialNumber,
                FirmwareRevision = Unit.FirmwareRevision,
                DaqSerialNumber = Unit.DaqSerialNumber,
                ElectrometerSerialNumber = Unit.ElectrometerSerialNumber
            };
            File.WriteAllText(_configFile, Serializers.Serializer(saved));
        }

        private void LoadConfigFile()
        {
            if (!File.Exists(_configFile))
            {
                return;
            }
            try
            {
                SavedConfiguration saved = Serializers.Deserialize<SavedConfiguration>(File.ReadAllText(_configFile));
                foreach (Configuration configuration in saved.ConfigurationList)
                {
                    DateTime modified = configuration.DateModified;
                    if (ApplyConfiguration(configuration, modified) != null)
                    {
                        UnitLog.WriteLine("Configuration file: " + configuration.Name + " left at its default");
                    }
                }
                Unit.UnitSerialNumber = saved.UnitSerialNumber ?? Unit.UnitSerialNumber;
                Unit.DaqSerialNumber = saved.DaqSerialNumber ?? Unit.DaqSerialNumber;
            }
            catch (Exception e)
            {
                UnitLog.WriteLine("Configuration file " + _configFile + " unreadable, defaults used: " + e.Message);
            }
        }
    }
}
