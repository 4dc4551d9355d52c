// Stand-in for the unit's firmware. This file: the answers to the requests that drive the unit's
// hardware: high voltage, electrometer acquisition, waveform trigger, event states, performance
// histograms and restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Model.Commands;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace SentryUnit
{
    public partial class RequestHandler
    {
        private CommandMessage SetHighVoltage(CommandMessage request)
        {
            HighVoltageControlMethod method;
            double setpoint, slope, limit;
            if (!Enum.TryParse(Argument(request, 0), out method) || !Number(request, 1, out setpoint) || !Number(request, 2, out slope) || !Number(request, 3, out limit))
            {
                return Reply(false, "SetHighVoltageControl wants a control method, setpoint, slope and current limit");
            }
            if (setpoint < 0 || setpoint > 500)
            {
                return Reply(false, "The HV setpoint must be between 0 and 500 V, not " + setpoint);
            }
            if (method == HighVoltageControlMethod.Ramp && slope <= 0)
            {
                return Reply(false, "A ramp needs a slope above 0 V/s");
            }
            lock (_state.Lock)
            {
                _state.HvMethod = method;
                _state.HvSetpoint = setpoint;
                _state.HvSlope = slope > 0 ? slope : _state.HvSlope;
                _state.HvCurrentLimit = limit;
            }
            return Reply(true, "HV " + method + " to " + setpoint.ToString("0.0") + " V" + (method == HighVoltageControlMethod.Ramp ? " at " + slope + " V/s" : ""));
        }

        private CommandMessage WaveformTrigger(CommandMessage request)
        {
            WaveformTriggerMode mode;
            if (!Enum.TryParse(Argument(request, 0), out mode))
            {
                return Reply(false, "WaveformTrigger wants Single, Continuous or Disable, not " + Argument(request, 0));
            }
            lock (_state.Lock)
            {
                if (mode != WaveformTriggerMode.Disable && !_state.AcquisitionEnabled)
                {
                    return Reply(false, "Acquisition is disabled");
                }
                _state.Trigger = mode;
                _state.AcquisitionStart = DateTime.Now;
            }
            return Reply(true, "Waveform trigger " + mode);
        }

        private CommandMessage SetState(CommandMessage request)
        {
            string name = Argument(request, 0);
            string value = Argument(request, 1);
            var allowed = new Dictionary<string, string[]>
            {
                { ConfigurationDefinition.ElectrometerRangeMode.Name, new[] { "Autorange", "Zero" } }
            };
            if (name == null || !allowed.ContainsKey(name) || !allowed[name].Contains(value))
            {
                return Reply(false, "SetState takes " + string.Join("; ", allowed.Select(a => a.Key + " = " + string.Join(" or ", a.Value))));
            }
            SentinelState raised;
            lock (_state.Lock)
            {
                raised = _state.RaiseEvent(name, value, "Set by the program", false);
            }
            if (raised != null)
            {
                Notifier.PublishEvents(new List<SentinelState> { raised });
            }
            return Reply(true, name + " = " + value);
        }

        private CommandMessage GetPerformance(CommandMessage request)
        {
            string name = Argument(request, 0);
            var reply = new CommandMessage { Status = true, Performance = Performance.Get(name) };
            if (reply.Performance == null)
            {
                // An empty histogram rather than none, so a window that reads it has something.
                reply.Status = false;
                reply.Message = "No histogram named " + name;
                reply.Performance = new PerformanceMeasurement
                {
                    Name = name,
                    Histogram = new PerformanceHistogram
                    {
                        Units = "", MinBin = 0, MaxBin = 1, XArray = new double[0], Bins = new double[0],
                        MinUnderrange = double.MaxValue, MaxOverrange = double.MinValue
                    }
                };
            }
            return reply;
        }

        /// <summary>
        /// Like a restart: every link is closed once its reply is out, notifications and
        /// waveform triggers stop, and the watchdog log says so. Settings and data are kept.
        /// </summary>
        private void Restart()
        {
            UnitLog.WriteLine("Restart requested");
            System.IO.File.AppendAllText(System.IO.Path.Combine(_state.DataFolder, System.IO.Path.Combine("LOG", "Watchdog.log")),
                                         DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " Restart requested by the program" + Environment.NewLine);
            lock (_state.Lock)
            {
                _state.Trigger = WaveformTriggerMode.Disable;
                _state.AcquisitionEnabled = true;
            }
            foreach (Link link in Links.All)
            {
                link.CloseAfterSending();
            }
        }

        private CommandMessage SetAcquisitionEnable(CommandMessage request)
        {
            bool enable;
            if (!bool.TryParse(Argument(request, 0), out enable))
            {
                return Reply(false, "SetElectrometerAcquisitionEnable wants True or False, not " + Argument(request, 0));
            }
            lock (_state.Lock)
            {
                _state.AcquisitionEnabled = enable;
                if (!enable)
                {
                    _state.Trigger = WaveformTriggerMode.Disable;
                }
            }
            return Reply(true, enable ? "Acquisition enabled" : "Acquisition disabled");
        }
    }
}
