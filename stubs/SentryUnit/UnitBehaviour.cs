// Stand-in for the unit's firmware. This file: the configuration list the unit starts with, and how
// its measurements, high voltage, electrometer range and alarms follow from its state over time.
using System;
using System.Collections.Generic;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;

namespace SentryUnit
{
    public partial class UnitState
    {
        public static readonly ConfigurationItem DoseRate = new ConfigurationItem(4, "DoseRate", "ScalarMeasurement");
        public static readonly ConfigurationItem ElectrometerTemperature = new ConfigurationItem(5, "ElectrometerTemperature", "ScalarMeasurement");
        public static readonly ConfigurationItem HighVoltageState = new ConfigurationItem(24, "HighVoltageState", "Event");
        public static readonly ConfigurationItem HighRadiationAlarm = new ConfigurationItem(30, "HighRadiationAlarm", "AlarmEvent");
        public static readonly ConfigurationItem LowBatteryAlarm = new ConfigurationItem(31, "LowBatteryAlarm", "AlarmEvent");

        /// <summary>
        /// Above this current (amps, either sign) the high radiation alarm is raised.
        /// </summary>
        public const double AlarmCurrent = 1e-10;
        public const double LowBatteryVoltage = 11.0;

        /// <summary>
        /// How fast (V/s) the supply moves its output when it is not ramping at a given slope.
        /// </summary>
        public const double HvSlewRate = 200.0;

        private void BuildConfigurations()
        {
            DateTime now = DateTime.Now;
            Configurations = new List<Configuration>
            {
                Scalar(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Scientific, "0.000E+00", null, 1, 60, "Ion chamber current"),
                Scalar(ConfigurationDefinition.BatteryVoltage, UnitCategory.ElectricPotential, FormatType.Fixed, "0.00", null, 5, 300, "Battery terminal voltage"),
                Scalar(ConfigurationDefinition.HighVoltage, UnitCategory.ElectricPotential, FormatType.Fixed, "0.0", null, 10, 300, "Ion chamber bias voltage"),
                Scalar(DoseRate, UnitCategory.None, FormatType.Fixed, "0.0", "uR/h", 1, 60, "Exposure rate: GammaCurrent / HPIC sensitivity"),
                Scalar(ElectrometerTemperature, UnitCategory.None, FormatType.Fixed, "0.0", "C", 10, 600, "Electrometer board temperature"),
                Item(ConfigurationDefinition.X1Waveform, true, "Electrometer waveform without the gain stage"),
                Item(ConfigurationDefinition.X10Waveform, true, "Electrometer waveform through the X10 gain stage"),
                Item(ConfigurationDefinition.BatteryStatus, false, "Smart battery status"),
                Item(ConfigurationDefinition.ElectrometerRangeMode, false, "Autorange or Zero"),
                Item(ConfigurationDefinition.ElectrometerRange, false, "Integrating capacitor in use"),
                Item(ConfigurationDefinition.ElectrometerGain, false, "Gain stage the current is measured with"),
                Item(ConfigurationDefinition.ElectrometerUpdate, true, "Raised after each pair of waveforms"),
                Item(HighVoltageState, false, "High-voltage supply: Off, Ramping or Regulated"),
                Item(HighRadiationAlarm, false, "Raised above " + AlarmCurrent.ToString("0E+0") + " A"),
                Item(LowBatteryAlarm, false, "Raised below " + LowBatteryVoltage.ToString("0.0") + " V"),
                new SerialPortConfiguration { ConfigurationId = 50, Name = "COM1:", Type = "Serial", BaudRate = 115200, DisplayEnabled = true, Description = "USB-A port" },
                new SerialPortConfiguration { ConfigurationId = 51, Name = "COM4:", Type = "Serial", BaudRate = 115200, DisplayEnabled = true, Description = "USB-A port" },
                new ValsaVexConfiguration { ConfigurationId = 60, Name = "SentinelConfiguration", Type = "System", UnitName = Unit.UnitName, DisplayEnabled = true, Description = "Unit settings" }
            };
            foreach (Configuration configuration in Configurations)
            {
                configuration.DateModified = now;
            }

            Measurements = new Dictionary<string, MeasurementState>();
            Events = new Dictionary<string, SentinelState>();
            foreach (Configuration configuration in Configurations)
            {
                var scalar = configuration as ScalarMeasurementConfiguration;
                if (scalar != null)
                {
                    Measurements.Add(scalar.Name, new MeasurementState
                    {
                        Configuration = scalar,
                        NextUpdate = now.AddSeconds(scalar.UpdateIntervalSeconds),
                        NextLog = now.AddSeconds(scalar.LoggingIntervalSeconds)
                    });
                }
                else if (configuration.Type == "Event" || configuration.Type == "AlarmEvent")
                {
                    Events.Add(configuration.Name, new SentinelState(configuration.Name) { Time = now, Comment = "Unit started" });
                }
            }
            Events[ConfigurationDefinition.ElectrometerRangeMode.Name].CurrentState = "Autorange";
            Events[ConfigurationDefinition.ElectrometerRange.Name].CurrentState = AcquisitionRangeState.RangeLow.ToString();
            Events[ConfigurationDefinition.ElectrometerGain.Name].CurrentState = ElectometerOutputGain.GainX10.ToString();
            Events[ConfigurationDefinition.ElectrometerUpdate.Name].CurrentState = "Idle";
            Events[HighVoltageState.Name].CurrentState = "Regulated";
            Events[HighRadiationAlarm.Name].CurrentState = "Normal";
            Events[LowBatteryAlarm.Name].CurrentState = "Normal";
        }

        private static ScalarMeasurementConfiguration Scalar(ConfigurationItem item, UnitCategory units, FormatType formatting, string format,
                                                             string unitString, double updateSeconds, int loggingSeconds, string description)
        {
            var configuration = new ScalarMeasurementConfiguration(item, units, formatting, format)
            {
                UpdateIntervalSeconds = updateSeconds,
                LoggingIntervalSeconds = loggingSeconds,
                Description = description,
                FactoryUseOnly = item == ElectrometerTemperature
            };
            if (unitString != null)
            {
                configuration.UnitString = unitString;
            }
            return configuration;
        }

        private static Configuration Item(ConfigurationItem item, bool factoryUseOnly, string description)
        {
            return new Configuration(item) { FactoryUseOnly = factoryUseOnly, Description = description };
        }

        /// <summary>
        /// The current the ion chamber delivers: the value it was given, collected fully once the
        /// high voltage is at or above HpicMinimumVoltage and in proportion below.
        /// </summary>
        public double ChamberCurrent
        {
            get
            {
                double given = SetValues.ContainsKey("GammaCurrent") ? SetValues["GammaCurrent"] : -1.0e-12;
                return given * Math.Min(1.0, Math.Max(0.0, HvOutput) / HpicMinimumVoltage);
            }
        }

        /// <summary>
        /// Moves the state on to now, dt seconds after the last step; returns the events raised.
        /// </summary>
        public List<SentinelState> Step(double dt)
        {
            var raised = new List<SentinelState>();

            // High voltage: ramped to the setpoint at the slope, or driven straight to it (or to
            // 0 V when off) as fast as the supply slews.
            double target = HvMethod == HighVoltageControlMethod.Off ? 0.0 : HvSetpoint;
            double step = (HvMethod == HighVoltageControlMethod.Ramp ? Math.Abs(HvSlope) : HvSlewRate) * dt;
            HvOutput = Math.Abs(target - HvOutput) <= step ? target : HvOutput + Math.Sign(target - HvOutput) * step;
            string hvState = HvMethod == HighVoltageControlMethod.Off ? "Off" : Math.Abs(HvOutput - HvSetpoint) > 0.05 ? "Ramping" : "Regulated";
            Add(raised, RaiseEvent(HighVoltageState.Name, hvState, "Output " + HvOutput.ToString("0.0") + " V, setpoint " + HvSetpoint.ToString("0.0") + " V", false));

            double current = ChamberCurrent;
            Measurements[ConfigurationDefinition.GammaCurrent.Name].Value = current;
            Measurements[ConfigurationDefinition.HighVoltage.Name].Value = HvOutput;
            Measurements[ElectrometerTemperature.Name].Value = Electrometer.Temperature;
            SetValue(ConfigurationDefinition.BatteryVoltage.Name, 12.6);
            SetValue(DoseRate.Name, Math.Abs(current) / (Hpic.Sensitivity > 0 ? Hpic.Sensitivity : 1e-8) * 1e6);

            // Range and gain follow the current (Autorange), or stay low with the input grounded (Zero).
            string range = AcquisitionRangeState.RangeLow.ToString();
            string gain = ElectometerOutputGain.GainX10.ToString();
            string mode = Events[ConfigurationDefinition.ElectrometerRangeMode.Name].CurrentState;
            if (mode != "Zero")
            {
                ChooseRange(Math.Abs(current), out range, out gain);
            }
            Add(raised, RaiseEvent(ConfigurationDefinition.ElectrometerRange.Name, range, mode, false));
            Add(raised, RaiseEvent(ConfigurationDefinition.ElectrometerGain.Name, gain, mode, false));

            bool radiation = Math.Abs(Measurements[ConfigurationDefinition.GammaCurrent.Name].Value) > AlarmCurrent;
            Measurements[ConfigurationDefinition.GammaCurrent.Name].AlarmActive = radiation;
            Measurements[DoseRate.Name].AlarmActive = radiation;
            Add(raised, RaiseEvent(HighRadiationAlarm.Name, radiation ? "Alarm" : "Normal", "GammaCurrent " + current.ToString("0.000E+00") + " A", false));
            bool lowBattery = Measurements[ConfigurationDefinition.BatteryVoltage.Name].Value < LowBatteryVoltage;
            Measurements[ConfigurationDefinition.BatteryVoltage.Name].AlarmActive = lowBattery;
            Add(raised, RaiseEvent(LowBatteryAlarm.Name, lowBattery ? "Alarm" : "Normal",
                                   "BatteryVoltage " + Measurements[ConfigurationDefinition.BatteryVoltage.Name].Value.ToString("0.00") + " V", false));
            return raised;
        }

        /// <summary>
        /// The most sensitive range and gain whose integrator does not run out of swing (3.3 V) in
        /// one acquisition; "RangeOver" when even the high range at X1 would.
        /// </summary>
        private void ChooseRange(double current, out string range, out string gain)
        {
            double swing = 3.3;
            double t = Electrometer.AcquisitionTime;
            double low = Electrometer.LowRangeCapacitance * CapacitanceFactor;
            double high = Electrometer.HighRangeCapacitance * CapacitanceFactor;
            range = AcquisitionRangeState.RangeLow.ToString();
            gain = ElectometerOutputGain.GainX10.ToString();
            if (current / low * t * Electrometer.X10Gain < swing)
            {
                return;
            }
            gain = ElectometerOutputGain.GainX1.ToString();
            if (current / low * t < swing)
            {
                return;
            }
            range = AcquisitionRangeState.RangeHigh.ToString();
            gain = ElectometerOutputGain.GainX10.ToString();
            if (current / high * t * Electrometer.X10Gain < swing)
            {
                return;
            }
            gain = ElectometerOutputGain.GainX1.ToString();
            if (current / high * t >= swing)
            {
                range = "RangeOver";
            }
        }

        /// <summary>
        /// A value given on the command line wins over the one the unit would compute.
        /// </summary>
        private void SetValue(string name, double computed)
        {
            Measurements[name].Value = SetValues.ContainsKey(name) ? SetValues[name] : computed;
        }

        private static void Add(List<SentinelState> list, SentinelState raised)
        {
            if (raised != null)
            {
                list.Add(raised);
            }
        }
    }
}
