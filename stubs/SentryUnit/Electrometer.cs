// Stand-in for the unit's firmware. This file: the electrometer's waveforms and the smart battery's
// status. A waveform is the integrator's voltage over one acquisition: a ramp whose slope is the
// input current over the range capacitance (times the X10 gain on the X10 output), starting near
// the top of the 0-4 V swing and reset when it nears the bottom, with a little noise.
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace SentryUnit
{
    public partial class UnitState
    {
        public const double TopVoltage = 3.8;
        public const double BottomVoltage = 0.3;
        public const double SamplesPerSecond = 50;

        private readonly Random _noise = new Random(1234);

        /// <summary>
        /// The electrometer's input leakage (amps): 0.5 fA at 25 C, doubling every 10 C.
        /// </summary>
        public double Leakage
        {
            get { return -0.5e-15 * Math.Pow(2, (Electrometer.Temperature - 25.0) / 10.0); }
        }

        /// <summary>
        /// One waveform through the X1 or the X10 output, in the range and mode the events hold.
        /// </summary>
        public ElectrometerWaveform BuildWaveform(bool x10)
        {
            bool zero = Events[ConfigurationDefinition.ElectrometerRangeMode.Name].CurrentState == "Zero";
            bool high = Events[ConfigurationDefinition.ElectrometerRange.Name].CurrentState != AcquisitionRangeState.RangeLow.ToString();
            double capacitance = (high ? Electrometer.HighRangeCapacitance : Electrometer.LowRangeCapacitance) * CapacitanceFactor;
            double current = (zero ? 0.0 : ChamberCurrent) + Leakage;
            double gain = x10 ? Electrometer.X10Gain : 1.0;
            double slope = current / capacitance * gain;
            double sigma = x10 ? 0.0005 : 0.0002;
            double time = Electrometer.AcquisitionTime > 0 ? Electrometer.AcquisitionTime : 1.0;
            int count = Math.Max(10, Math.Min(5000, (int)Math.Round(time * SamplesPerSecond) + 1));

            var waveform = new ElectrometerWaveform
            {
                Gain = x10 ? EventStates.X10Waveform : EventStates.X1Waveform,
                SampleTime = new double[count],
                VoltageData = new double[count],
                IntegrationStartTime = 0.1 * time,
                IntegrationEndTime = 0.9 * time,
                Leakage = Leakage,
                Capacitance = capacitance,
                HV = HvOutput
            };
            double start = slope <= 0 ? TopVoltage : BottomVoltage;
            double span = TopVoltage - BottomVoltage;
            for (int i = 0; i < count; i++)
            {
                double t = time * i / (count - 1);
                double travelled = Math.Abs(slope * t) % span;
                waveform.SampleTime[i] = t;
                waveform.VoltageData[i] = start + Math.Sign(slope) * travelled + Gaussian(sigma);
            }

            // The unit's own figures over the integration window: a least-squares slope, the mean
            // voltage and the scatter about the fitted line.
            List<int> window = Enumerable.Range(0, count)
                .Where(i => waveform.SampleTime[i] >= waveform.IntegrationStartTime && waveform.SampleTime[i] <= waveform.IntegrationEndTime)
                .ToList();
            double meanT = window.Average(i => waveform.SampleTime[i]);
            double meanV = window.Average(i => waveform.VoltageData[i]);
            double stt = window.Sum(i => Math.Pow(waveform.SampleTime[i] - meanT, 2));
            double stv = window.Sum(i => (waveform.SampleTime[i] - meanT) * (waveform.VoltageData[i] - meanV));
            waveform.Slope = stt > 0 ? stv / stt : 0.0;
            waveform.VAverage = meanV;
            waveform.VStdDev = Math.Sqrt(window.Sum(i => Math.Pow(waveform.VoltageData[i] - (meanV + waveform.Slope * (waveform.SampleTime[i] - meanT)), 2)) / window.Count);
            waveform.IntegratorPointCount = window.Count;
            waveform.NumberOfAveragedSlopes = window.Count - 1;
            return waveform;
        }

        public SmartBatteryStatus BuildBatteryStatus()
        {
            double voltage = Measurements[ConfigurationDefinition.BatteryVoltage.Name].Value;
            int charge = (int)Math.Round(Math.Max(0.0, Math.Min(100.0, (voltage - LowBatteryVoltage) / (12.8 - LowBatteryVoltage) * 100.0)));
            return new SmartBatteryStatus
            {
                Voltage = voltage,
                Current = -0.42,
                Temperature = Electrometer.Temperature - 2.0,
                RelativeStateOfCharge = charge,
                FullChargeCapacity = 6600,
                RemainingCapacity = 6600 * charge / 100,
                CycleCount = 37
            };
        }

        private double Gaussian(double sigma)
        {
            double u1 = 1.0 - _noise.NextDouble();
            double u2 = _noise.NextDouble();
            return sigma * Math.Sqrt(-2.0 * Math.Log(u1)) * Math.Cos(2 * Math.PI * u2);
        }
    }
}
