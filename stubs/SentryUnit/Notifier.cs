// Stand-in for the unit's firmware. This file: the unit's acquisition and notification loop. Every
// tick it moves the state on, sends each scalar measurement due at its update interval, each event
// change, a battery status now and then and the waveforms of a trigger to the links that enabled
// notifications, and logs measurements, events, waveforms and battery status to the database.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using CommonLibrary;
using Model.Commands;
using Model.Configurations;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;

namespace SentryUnit
{
    public class Notifier
    {
        public const int TickMilliseconds = 100;
        public const int BatterySeconds = 30;

        private readonly UnitState _state;
        private readonly UnitDatabase _database;
        private readonly LinkServer _links;
        private DateTime _nextBattery = DateTime.Now;
        private DateTime _lastCurrentUpdate = DateTime.MinValue;

        public Notifier(UnitState state, UnitDatabase database, LinkServer links)
        {
            _state = state;
            _database = database;
            _links = links;
        }

        public void Start()
        {
            new Thread(Run) { IsBackground = true, Name = "Notifier" }.Start();
        }

        /// <summary>
        /// Sends raised events to the listening links and logs each change of state.
        /// </summary>
        public void PublishEvents(List<SentinelState> raised)
        {
            foreach (SentinelState e in raised)
            {
                if (e.CurrentState != e.PriorState)
                {
                    Configuration configuration;
                    lock (_state.Lock)
                    {
                        configuration = _state.FindConfiguration(e.Name);
                    }
                    _database.InsertEvent(configuration.ConfigurationId, e);
                    UnitLog.WriteLine("Event " + e.Name + ": " + e.PriorState + " -> " + e.CurrentState + " (" + e.Comment + ")");
                }
                Broadcast(new CommandMessage { Command = "EventChanged", Status = true, Events = new List<SentinelState> { e } });
            }
        }

        /// <summary>
        /// What a link gets when it enables notifications: every measurement's value and the
        /// battery status.
        /// </summary>
        public void Greet(Link link)
        {
            CommandMessage all;
            CommandMessage battery;
            lock (_state.Lock)
            {
                all = new CommandMessage { Command = "GetAllScalarMeasurements", Status = true, Measurements = _state.AllMeasurements() };
                battery = BatteryMessage(_state.Now);
            }
            link.Send(all);
            link.Send(battery);
        }

        private void Run()
        {
            DateTime last = DateTime.Now;
            while (true)
            {
                DateTime tick = DateTime.Now;
                Performance.Record(ConfigurationDefinition.AcquisitionThreadTickInterval.Name, (tick - last).TotalMilliseconds);
                try
                {
                    Tick(tick, (tick - last).TotalSeconds);
                }
                catch (Exception e)
                {
                    UnitLog.WriteLine("Notifier: " + e);
                }
                last = tick;
                int rest = TickMilliseconds - (int)(DateTime.Now - tick).TotalMilliseconds;
                Thread.Sleep(Math.Max(10, rest));
            }
        }

        private void Tick(DateTime real, double dt)
        {
            var watch = Stopwatch.StartNew();
            var updates = new List<ScalarMeasurement>();
            var rows = new List<Tuple<DateTime, int, double>>();
            var composites = new List<CommandMessage>();
            List<SentinelState> raised;
            DateTime now;
            lock (_state.Lock)
            {
                raised = _state.Step(dt);
                now = _state.Now;
                Performance.Record(ConfigurationDefinition.AcquisitionThreadExecutionTime.Name, watch.Elapsed.TotalMilliseconds);
                foreach (MeasurementState m in _state.Measurements.Values)
                {
                    if (real >= m.NextUpdate)
                    {
                        m.LastUpdate = now;
                        m.NextUpdate = real.AddSeconds(m.Configuration.UpdateIntervalSeconds);
                        updates.Add(m.Snapshot(now));
                        if (m.Configuration.Name == ConfigurationDefinition.GammaCurrent.Name)
                        {
                            if (_lastCurrentUpdate != DateTime.MinValue)
                            {
                                Performance.Record(ConfigurationDefinition.ElectrometerUpdateInterval.Name, (real - _lastCurrentUpdate).TotalMilliseconds);
                            }
                            _lastCurrentUpdate = real;
                        }
                    }
                    if (m.Configuration.LoggingIntervalSeconds > 0 && real >= m.NextLog)
                    {
                        m.NextLog = real.AddSeconds(m.Configuration.LoggingIntervalSeconds);
                        rows.Add(Tuple.Create(now, m.Configuration.ConfigurationId, m.Reported));
                    }
                }
                if (real >= _nextBattery)
                {
                    _nextBattery = real.AddSeconds(BatterySeconds);
                    composites.Add(BatteryMessage(now));
                }
                if (_state.Trigger != WaveformTriggerMode.Disable && _state.AcquisitionEnabled
                    && (real - _state.AcquisitionStart).TotalSeconds >= _state.Electrometer.AcquisitionTime)
                {
                    Performance.Record(ConfigurationDefinition.IntegrationTime.Name, (real - _state.AcquisitionStart).TotalMilliseconds);
                    composites.Add(WaveformMessage(ConfigurationDefinition.X1Waveform.Name, now, _state.BuildWaveform(false)));
                    composites.Add(WaveformMessage(ConfigurationDefinition.X10Waveform.Name, now, _state.BuildWaveform(true)));
                    _state.WaveformCount++;
                    raised.Add(_state.RaiseEvent(ConfigurationDefinition.ElectrometerUpdate.Name, "Updated", "Waveform " + _state.WaveformCount, true));
                    _state.AcquisitionStart = real;
                    if (_state.Trigger == WaveformTriggerMode.Single)
                    {
                        _state.Trigger = WaveformTriggerMode.Disable;
                    }
                }
            }

            var sendWatch = Stopwatch.StartNew();
            foreach (ScalarMeasurement update in updates)
            {
                Broadcast(new CommandMessage { Command = "ScalarMeasurement", Status = true, Measurements = new List<ScalarMeasurement> { update } });
            }
            foreach (CommandMessage composite in composites)
            {
                Broadcast(composite);
            }
            PublishEvents(raised);
            Performance.Record(ConfigurationDefinition.NotifyThreadExecutionTime.Name, sendWatch.Elapsed.TotalMilliseconds);

            if (rows.Count > 0)
            {
                Performance.Record(ConfigurationDefinition.DataLogInsertQueueCount.Name, rows.Count);
                _database.InsertScalars(rows);
            }
            foreach (CommandMessage composite in composites)
            {
                _database.InsertComposite(composite.Composite.Time, ConfigurationIdOf(composite.Composite.Name), composite.Composite.CompositeValue);
            }

            var ledWatch = Stopwatch.StartNew();
            UpdateLed(real);
            Performance.Record(ConfigurationDefinition.LEDThreadExecutionTime.Name, ledWatch.Elapsed.TotalMilliseconds);
        }

        /// <summary>
        /// The status LED: red while an alarm is raised, green otherwise, blinking once a second.
        /// </summary>
        private void UpdateLed(DateTime real)
        {
            lock (_state.Lock)
            {
                bool alarm = _state.Events[UnitState.HighRadiationAlarm.Name].CurrentState == "Alarm"
                             || _state.Events[UnitState.LowBatteryAlarm.Name].CurrentState == "Alarm";
                _state.Led = (real.Millisecond < 500 ? "On " : "Off ") + (alarm ? "Red" : "Green");
            }
        }

        private CommandMessage BatteryMessage(DateTime now)
        {
            return new CommandMessage
            {
                Command = "BatteryStatus",
                Status = true,
                Composite = new BatteryMeasurement { Name = ConfigurationDefinition.BatteryStatus.Name, Time = now, CompositeValue = Serializers.Serializer(_state.BuildBatteryStatus()) }
            };
        }

        private static CommandMessage WaveformMessage(string name, DateTime now, ElectrometerWaveform waveform)
        {
            return new CommandMessage
            {
                Command = "Waveform",
                Status = true,
                Composite = new WaveformMeasurement { Name = name, Time = now, CompositeValue = Serializers.Serializer(waveform) }
            };
        }

        private int ConfigurationIdOf(string name)
        {
            lock (_state.Lock)
            {
                return _state.FindConfiguration(name).ConfigurationId;
            }
        }

        private void Broadcast(CommandMessage message)
        {
            List<Link> listeners = _links.Listeners;
            if (listeners.Count > 0)
            {
                byte[] frame = Wire.Frame(message);
                foreach (Link link in listeners)
                {
                    link.Send(frame);
                }
            }
        }
    }
}
