// Stand-in for the unit's firmware. This file: the answer to every request the program's
// SentryDataService sends. A reply carries the request's Command, Status, Message and Elapsed (the
// milliseconds the unit took), plus the data asked for; everything is computed from the state.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommonLibrary;
using Model;
using Model.Commands;
using Model.Configurations;
using Model.Electrometer;

namespace SentryUnit
{
    public partial class RequestHandler
    {
        private readonly UnitState _state;
        private readonly UnitDatabase _database;
        private readonly SelfTests _selfTests;

        public RequestHandler(UnitState state, UnitDatabase database, SelfTests selfTests)
        {
            _state = state;
            _database = database;
            _selfTests = selfTests;
        }

        public LinkServer Links { get; set; }
        public Notifier Notifier { get; set; }

        public void Handle(Link link, CommandMessage request)
        {
            var watch = Stopwatch.StartNew();
            UnitLog.WriteLine(link.Name + ": received " + request.Command + Describe(request.Arguments));
            CommandMessage reply;
            try
            {
                reply = Answer(link, request, watch);
            }
            catch (Exception e)
            {
                UnitLog.WriteLine(request.Command + " failed: " + e);
                reply = Reply(false, request.Command + " failed: " + e.Message);
            }
            if (reply != null)
            {
                Finish(link, request, reply, watch);
            }
        }

        /// <summary>
        /// Sends a reply: the request's Command, the time taken, and a line in the log.
        /// </summary>
        private void Finish(Link link, CommandMessage request, CommandMessage reply, Stopwatch watch)
        {
            reply.Command = request.Command;
            reply.Elapsed = watch.ElapsedMilliseconds;
            link.Send(reply);
            Performance.Record(ConfigurationDefinition.PingReturnTime.Name, watch.Elapsed.TotalMilliseconds);
            UnitLog.WriteLine(link.Name + ": replied " + reply.Command + " " + (reply.Status ? "OK" : "FAILED")
                              + (string.IsNullOrEmpty(reply.Message) ? "" : ": " + reply.Message) + " (" + reply.Elapsed + " ms)");
        }

        /// <summary>
        /// Runs a slow request on its own thread, so the link goes on reading; it replies there.
        /// </summary>
        private CommandMessage Later(Link link, CommandMessage request, Stopwatch watch, Func<CommandMessage> work)
        {
            new Thread(() =>
            {
                CommandMessage reply;
                try
                {
                    reply = work();
                }
                catch (Exception e)
                {
                    reply = Reply(false, request.Command + " failed: " + e.Message);
                }
                Finish(link, request, reply, watch);
            }) { IsBackground = true, Name = request.Command }.Start();
            return null;
        }

        private CommandMessage Answer(Link link, CommandMessage request, Stopwatch watch)
        {
            switch (request.Command)
            {
                case "Discovery":
                    return Links.DiscoveryMessage();
                case "NotifyEnable":
                    return NotifyEnable(link, request, watch);
                case "GetAllConfigurations":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, Configurations = _state.Configurations.ToList() };
                    }
                case "SetConfiguration":
                    return SetConfiguration(request);
                case "GetAllEvents":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, Events = _state.AllEvents() };
                    }
                case "GetElectrometerConfiguration":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, ElectrometerConfiguration = Copy(_state.Electrometer) };
                    }
                case "SetElectrometerConfigurationToDefault":
                    lock (_state.Lock)
                    {
                        double temperature = _state.Electrometer.Temperature;
                        _state.Electrometer = UnitState.DefaultElectrometer();
                        _state.Electrometer.Temperature = temperature;
                        return Reply(true, "Electrometer configuration set to its defaults");
                    }
                case "SetElectrometerAcquisitionEnable":
                    return SetAcquisitionEnable(request);
                case "GetHpicConfiguration":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, HpicConfiguration = new HpicConfiguration { Sensitivity = _state.Hpic.Sensitivity } };
                    }
                case "SetHpicConfiguration":
                    return SetHpic(request);
                case "GetElectrometerId":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, Arguments = new List<string> { _state.Unit.ElectrometerSerialNumber, _state.ElectrometerRevision } };
                    }
                case "GetUnitId":
                    lock (_state.Lock)
                    {
                        return new CommandMessage { Status = true, UnitInfo = Serializers.Deserialize<UnitInfo>(Serializers.Serializer(_state.Unit)) };
                    }
                case "SetUnitId":
                    return SetUnitId(request);
                case "GetTime":
                    return new CommandMessage { Status = true, Time = _state.Now };
                case "SetTime":
                    return SetTime(request);
                case "SetHighVoltageControl":
                    return SetHighVoltage(request);
                case "WaveformTrigger":
                    return WaveformTrigger(request);
                case "SetState":
                    return SetState(request);
                case "GetPerformanceMeasurement":
                    return GetPerformance(request);
                case "ClearPerformanceMeasurement":
                    string histogram = Argument(request, 0);
                    return Performance.Clear(histogram) ? Reply(true, histogram) : Reply(false, "No histogram named " + histogram);
                case "CloseConnection":
                    Finish(link, request, Reply(true, "Connection closed"), watch);
                    link.CloseAfterSending();
                    return null;
                case "RestartUnit":
                    Finish(link, request, Reply(true, "Unit restarting"), watch);
                    Restart();
                    return null;
                case "TestRequest":
                    return Later(link, request, watch, () =>
                    {
                        TestResponse result = _selfTests.Run(Argument(request, 0), Argument(request, 1));
                        return new CommandMessage { Status = result.Passed, Message = result.Status, TestResponse = result };
                    });
                default:
                    bool known;
                    CommandMessage reply = AnswerDatabase(link, request, watch, out known);
                    return known ? reply : Reply(false, "Unknown command " + request.Command);
            }
        }

        private CommandMessage NotifyEnable(Link link, CommandMessage request, Stopwatch watch)
        {
            bool enable;
            if (!bool.TryParse(Argument(request, 0), out enable))
            {
                return Reply(false, "NotifyEnable wants True or False, not " + Argument(request, 0));
            }
            link.NotifyEnabled = enable;
            Finish(link, request, Reply(true, enable ? "Notifications enabled" : "Notifications disabled"), watch);
            if (enable)
            {
                Notifier.Greet(link);
            }
            return null;
        }

        private CommandMessage SetConfiguration(CommandMessage request)
        {
            Configuration configuration = request.Configurations == null ? null : request.Configurations.FirstOrDefault();
            lock (_state.Lock)
            {
                string error = _state.ApplyConfiguration(configuration, _state.Now);
                if (error != null)
                {
                    return Reply(false, error);
                }
                _state.SaveConfigFile();
            }
            return Reply(true, "Configuration " + configuration.Name + " updated");
        }

        private CommandMessage SetHpic(CommandMessage request)
        {
            double sensitivity = request.HpicConfiguration == null ? double.NaN : request.HpicConfiguration.Sensitivity;
            if (double.IsNaN(sensitivity) || double.IsInfinity(sensitivity) || sensitivity <= 0)
            {
                return Reply(false, "HPIC sensitivity must be a positive number of amps per R/h, not " + sensitivity);
            }
            lock (_state.Lock)
            {
                _state.Hpic = new HpicConfiguration { Sensitivity = sensitivity };
            }
            return Reply(true, "HPIC sensitivity set to " + sensitivity.ToString("0.000E+00") + " A per R/h");
        }

        private CommandMessage SetUnitId(CommandMessage request)
        {
            UnitInfo given = request.UnitInfo;
            if (given == null || string.IsNullOrWhiteSpace(given.UnitSerialNumber))
            {
                return Reply(false, "The unit serial number may not be empty");
            }
            lock (_state.Lock)
            {
                _state.Unit.UnitSerialNumber = given.UnitSerialNumber.Trim();
                _state.Unit.HpicSerialNumber = string.IsNullOrWhiteSpace(given.HpicSerialNumber) ? _state.Unit.HpicSerialNumber : given.HpicSerialNumber.Trim();
                _state.Unit.DaqSerialNumber = string.IsNullOrWhiteSpace(given.DaqSerialNumber) ? _state.Unit.DaqSerialNumber : given.DaqSerialNumber.Trim();
                _state.SaveConfigFile();
                return Reply(true, "Unit ID set: " + _state.Unit.UnitSerialNumber);
            }
        }

        private CommandMessage SetTime(CommandMessage request)
        {
            DateTime time = request.Time.Kind == DateTimeKind.Utc ? request.Time.ToLocalTime() : request.Time;
            if (time.Year < 2000 || time.Year > 2099)
            {
                return Reply(false, "The unit's clock takes years 2000 to 2099, not " + time.Year);
            }
            lock (_state.Lock)
            {
                _state.ClockOffset = time - DateTime.Now;
            }
            return Reply(true, "Unit time set to " + time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        private static CommandMessage Reply(bool status, string message)
        {
            return new CommandMessage { Status = status, Message = message };
        }

        private static ElectrometerConfiguration Copy(ElectrometerConfiguration c)
        {
            return Serializers.Deserialize<ElectrometerConfiguration>(Serializers.Serializer(c));
        }

        private static string Argument(CommandMessage request, int index)
        {
            return request.Arguments != null && request.Arguments.Count > index ? request.Arguments[index] : null;
        }

        private static bool Number(CommandMessage request, int index, out double value)
        {
            return double.TryParse(Argument(request, index), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                   && !double.IsNaN(value) && !double.IsInfinity(value);
        }

        private static string Describe(List<string> arguments)
        {
            if (arguments == null || arguments.Count == 0)
            {
                return "";
            }
            string text = string.Join(", ", arguments);
            return " (" + (text.Length > 200 ? text.Substring(0, 200) + "..." : text) + ")";
        }
    }
}
