/*
 * Manages one connection to a unit over TCP or a serial port. It opens the link, frames and writes
 * each request, and runs a background reader that turns each incoming message into a Messenger
 * message. Services are cached per link key, so reconnecting to the same address and port, or the
 * same serial port, reuses the same object with a fresh stream, link and reader thread. Writes
 * from any thread are serialized by a lock, while the reader alone consumes the input. When the
 * reader ends, the close flags decide which connection status it reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;
using Model.Configurations;
using Model.Electrometer;
using Model.Measurements;
using Model.MvvmMessages;
using ConnectedStatus = Model.MvvmMessages.mvvmConnectionMessage.ConnectedStatus;

namespace Model.DataService
{
    /// <summary>
    /// The program's link to one unit, over TCP or a serial line. Each request method sends one
    /// message; a reader thread sends each reply and notification on as its Messenger message.
    /// </summary>
    public class SentryDataService
    {
        /// <summary>
        /// One object per serial port or address and port: a new connection to it reopens that
        /// object, so that every holder of it (the tabs) uses the open link.
        /// </summary>
        private static readonly Dictionary<string, SentryDataService> Services = new Dictionary<string, SentryDataService>();

        /// <summary>
        /// _stream is what requests are written to and what the reader reads from; _link owns the
        /// underlying connection and is disposed to close it.
        /// </summary>
        private Stream _stream;
        private IDisposable _link;
        /// <summary>
        /// Guards writes so that frames from concurrent requests are not interleaved on the stream.
        /// </summary>
        private readonly object _writeLock = new object();
        /// <summary>
        /// Set by SendCloseConnectionRequest; it lets the reader report Closed instead of
        /// Terminated or Error when the unit drops the link after being asked to.
        /// </summary>
        private volatile bool _closeRequested;
        /// <summary>
        /// Set by CloseDataService; it takes precedence over _closeRequested, so a local close
        /// reports Disconnected.
        /// </summary>
        private volatile bool _closedHere;
        private Thread _reader;

        /// <summary>
        /// When set, network discovery is not used.
        /// </summary>
        public static bool IgnoreIpAddress { get; set; }

        /// <summary>
        /// The host address discovery is sent from; null for any.
        /// </summary>
        public static IPAddress LocalIpAddress { get; set; }

        /// <summary>
        /// Private, so instances come only from Start, which keys them in Services.
        /// </summary>
        private SentryDataService(string connectionName)
        {
            ConnectionName = connectionName;
        }

        /// <summary>
        /// The serial port's name, or the unit's IP address.
        /// </summary>
        public string ConnectionName { get; private set; }

        /// <summary>
        /// The host's IPv4 addresses, loopback left out.
        /// </summary>
        public static List<IPAddress> GetHostIpAddress()
        {
            // Walks every interface whatever its operational state, and keeps its IPv4 unicast
            // addresses that are not loopback.
            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .Where(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
                .ToList();
        }

        /// <summary>
        /// The cache key is "address:port", so two ports on the same address get separate services,
        /// while ConnectionName is the bare address.
        /// </summary>
        public static Tuple<SentryDataService, Exception> StartSocketDataService(string ipAddress, int port)
        {
            return Start(ipAddress, ipAddress + ":" + port, () =>
            {
                // Connect blocks until the TCP connection succeeds or throws; Start catches the
                // exception and returns it.
                var client = new TcpClient();
                client.Connect(ipAddress, port);
                return Tuple.Create((Stream)client.GetStream(), (IDisposable)client);
            });
        }

        /// <summary>
        /// The serial line is fixed at 8 data bits, no parity and one stop bit; rtsControl only
        /// switches RTS/CTS handshaking on or off.
        /// </summary>
        public static Tuple<SentryDataService, Exception> StartSerialPortDataService(string portName, int baudRate, bool rtsControl)
        {
            return Start(portName, portName, () =>
            {
                var serialPort = new SerialPort(portName, baudRate, Parity.None, 8, StopBits.One)
                {
                    Handshake = rtsControl ? Handshake.RequestToSend : Handshake.None,
                    // The reader wakes up this often, so that closing can wait for it to stop.
                    ReadTimeout = 250
                };
                serialPort.Open();
                // The port's stream is wrapped so that read timeouts become retries instead of
                // exceptions; the SerialPort itself is the link disposed on close.
                return Tuple.Create((Stream)new SerialReadStream(serialPort.BaseStream), (IDisposable)serialPort);
            });
        }

        /// <summary>
        /// Opens the link first and only then looks up or creates the service, so a failed open
        /// leaves the cache untouched and reports NotConnected. A found or new service gets the new
        /// stream and link, both close flags cleared, and a new reader thread.
        /// </summary>
        private static Tuple<SentryDataService, Exception> Start(string connectionName, string key, Func<Tuple<Stream, IDisposable>> open)
        {
            // Listeners are told Connecting, with no service yet, before the open, which may block
            // for a while.
            Messenger.Default.Send(new mvvmConnectionMessage(null, ConnectedStatus.Connecting));
            try
            {
                Tuple<Stream, IDisposable> link = open();
                SentryDataService service;
                // Services is static and can be reached from several threads, so the lookup and
                // the insert happen together under its lock.
                lock (Services)
                {
                    if (!Services.TryGetValue(key, out service))
                    {
                        Services[key] = service = new SentryDataService(connectionName);
                    }
                }
                service._stream = link.Item1;
                service._link = link.Item2;
                // Both flags are cleared so that the new reader's final status reflects only this
                // connection, not the close of an earlier one.
                service._closedHere = service._closeRequested = false;
                // As a background thread, the reader does not keep the process alive at exit if
                // the connection is never closed.
                service._reader = new Thread(service.ReadMessages) { IsBackground = true, Name = "SentryDataService " + connectionName };
                service._reader.Start();
                // Connected carries the service itself, so listeners get the object to send
                // requests through.
                Messenger.Default.Send(new mvvmConnectionMessage(service, ConnectedStatus.Connected));
                return new Tuple<SentryDataService, Exception>(service, null);
            }
            catch (Exception e)
            {
                // Any failure of open, such as a refused TCP connection or a missing or busy port,
                // is logged and returned as the tuple's exception instead of being thrown.
                SentryDebug.WriteLine("Unable to connect to " + connectionName + ": " + e.Message);
                Messenger.Default.Send(new mvvmConnectionMessage(null, ConnectedStatus.NotConnected));
                return new Tuple<SentryDataService, Exception>(null, e);
            }
        }

        /// <summary>
        /// Returns once the reader has sent its last lines and status, while the windows still
        /// have their handles.
        /// </summary>
        public void CloseDataService()
        {
            // Set first so that the reader, wherever it stops, reports Disconnected.
            _closedHere = true;
            // A serial reader still blocked in a read when its port closes goes on reading
            // whatever file later gets the same descriptor (under Mono), so it is stopped first;
            // a socket's reader ends when the socket closes.
            var serial = _stream as SerialReadStream;
            if (serial != null)
            {
                serial.Stopping = true;
            }
            else
            {
                _link.Dispose();
            }
            // On the reader thread, for example inside a Messenger handler run from Dispatch, Join
            // would wait on itself, so it is skipped there; elsewhere the wait is capped at one
            // second.
            if (Thread.CurrentThread != _reader)
            {
                _reader.Join(1000);
            }
            // Closes the serial port once its reader has stopped or the second has passed.
            _link.Dispose();
        }

        /// <summary>
        /// Same as CloseDataService, for either link type.
        /// </summary>
        public void CloseSerialPort()
        {
            CloseDataService();
        }

        #region Requests

        /// <summary>
        /// Returns false when the frame could not be written; of the other requests, only
        /// SetConfiguration also passes that result back.
        /// </summary>
        public bool SendDiscovery(string connectionName)
        {
            return Send(new CommandMessage("Discovery", connectionName));
        }

        public void SetNotifyEnable(bool enable)
        {
            // Boolean arguments travel as bool.ToString(), that is "True" or "False".
            Send(new CommandMessage("NotifyEnable", enable.ToString()));
        }

        public void GetAllConfigurations()
        {
            Send(new CommandMessage("GetAllConfigurations"));
        }

        public bool SetConfiguration(Configuration configuration)
        {
            // The single configuration goes in a one-item list, in the same Configurations member
            // that GetAllConfigurations replies fill.
            return Send(new CommandMessage("SetConfiguration") { Configurations = new List<Configuration> { configuration } });
        }

        public void GetAllEvents()
        {
            Send(new CommandMessage("GetAllEvents"));
        }

        public void GetElectrometerConfiguration()
        {
            Send(new CommandMessage("GetElectrometerConfiguration"));
        }

        public void SetElectrometerConfigurationToDefault()
        {
            Send(new CommandMessage("SetElectrometerConfigurationToDefault"));
        }

        public void SetElectrometerAcquisitionEnable(bool enable)
        {
            Send(new CommandMessage("SetElectrometerAcquisitionEnable", enable.ToString()));
        }

        public void GetHpicConfiguration()
        {
            Send(new CommandMessage("GetHpicConfiguration"));
        }

        public void SetHpicConfiguration(HpicConfiguration configuration)
        {
            Send(new CommandMessage("SetHpicConfiguration") { HpicConfiguration = configuration });
        }

        public void GetElectrometerId()
        {
            Send(new CommandMessage("GetElectrometerId"));
        }

        public void GetUnitId()
        {
            Send(new CommandMessage("GetUnitId"));
        }

        public void SetUnitId(UnitInfo unitInfo)
        {
            Send(new CommandMessage("SetUnitId") { UnitInfo = unitInfo });
        }

        public void GetTime()
        {
            Send(new CommandMessage("GetTime"));
        }

        public void SetTime(DateTime time)
        {
            // The time travels in the Time member, written by XmlSerializer, not as an argument
            // string.
            Send(new CommandMessage("SetTime") { Time = time });
        }

        public void GetDatabaseSummary(bool countRows)
        {
            Send(new CommandMessage("GetDatabaseSummary", countRows.ToString()));
        }

        /// <summary>
        /// Deletes the table's records older than the date; DateTime.MinValue deletes them all.
        /// </summary>
        public void DeleteDatabaseRecordsOlderThan(string table, DateTime olderThan, bool compactAfterwards)
        {
            // The arguments are the table name and "True" or "False" for compacting; the cutoff
            // date travels in Time.
            Send(new CommandMessage("DeleteDatabaseRecords", table, compactAfterwards.ToString()) { Time = olderThan });
        }

        public void LogTestData(LogTestMeasurements command)
        {
            Send(new CommandMessage("LogTestMeasurements") { LogTest = command });
        }

        public void ClearDebugLogFile()
        {
            Send(new CommandMessage("ClearDebugLog"));
        }

        public void CopyDatabaseFile()
        {
            Send(new CommandMessage("CopyDatabaseFile"));
        }

        public void CompactDatabaseFile()
        {
            Send(new CommandMessage("SqlDatabaseCompact"));
        }

        public void CleanDatabaseFile()
        {
            Send(new CommandMessage("SqlDatabaseClean"));
        }

        public void SendSqlQuery(string sql)
        {
            // The SQL text is the only argument; the reply's DataSet is passed on as
            // mvvmDatasetResponse.
            Send(new CommandMessage("SqlQuery", sql));
        }

        /// <summary>
        /// A query whose values are passed apart from its text, by name ("@start").
        /// </summary>
        public void SendSqlQuery(string sql, Dictionary<string, object> parameters)
        {
            // Each dictionary entry becomes a QueryParameter; a null dictionary throws from Select
            // here, to the caller, before Send runs.
            Send(new CommandMessage("SqlQuery", sql)
            {
                Parameters = parameters.Select(p => new QueryParameter { Name = p.Key, Value = p.Value }).ToList()
            });
        }

        public void SendCloseConnectionRequest()
        {
            // Set before sending, so the flag is already in place if the unit closes the link
            // before the write returns.
            _closeRequested = true;
            Send(new CommandMessage("CloseConnection"));
        }

        public void SendRestartUnitRequest()
        {
            Send(new CommandMessage("RestartUnit"));
        }

        public void SetHighVoltageControl(HighVoltageControlMethod controlMethod, double setpoint, double slope, double currentLimit)
        {
            // The control method goes as its enum name, followed by the three numbers in
            // round-trip form.
            Send(new CommandMessage("SetHighVoltageControl", controlMethod.ToString(), Invariant(setpoint), Invariant(slope), Invariant(currentLimit)));
        }

        public void SendWaveformTrigger(WaveformTriggerMode mode)
        {
            Send(new CommandMessage("WaveformTrigger", mode.ToString()));
        }

        public void SetState(string name, string state)
        {
            Send(new CommandMessage("SetState", name, state));
        }

        public void GetPerformanceMeasurement(string name)
        {
            Send(new CommandMessage("GetPerformanceMeasurement", name));
        }

        /// <summary>
        /// Clears one histogram, or every one for "All".
        /// </summary>
        public void ClearPerformanceMeasurement(string name)
        {
            Send(new CommandMessage("ClearPerformanceMeasurement", name));
        }

        public void SendTestRequest(string testName, string parameter)
        {
            Send(new CommandMessage("TestRequest", testName, parameter));
        }

        #endregion Requests

        /// <summary>
        /// Round-trip format in the invariant culture keeps every digit and always uses '.', so 0.1
        /// is sent as "0.1" whatever the host's decimal separator.
        /// </summary>
        private static string Invariant(double value)
        {
            return value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Frames the message and writes it under the lock, flushing so the data leaves at once.
        /// Any exception is logged and reported as false instead of being thrown.
        /// </summary>
        private bool Send(CommandMessage message)
        {
            SentryDebug.WriteLine("Send " + message.Command + " to " + ConnectionName);
            try
            {
                // Serialization happens outside the lock, so only the write itself holds it.
                byte[] frame = MessageFraming.Frame(message);
                lock (_writeLock)
                {
                    _stream.Write(frame, 0, frame.Length);
                    _stream.Flush();
                }
                return true;
            }
            catch (Exception e)
            {
                SentryDebug.WriteLine("Send " + message.Command + " failed: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs on the reader thread until the stream ends or throws, and a failing handler is
        /// logged and skipped without ending the connection. The final status is Disconnected after
        /// a local close, Closed after a requested close, and otherwise Terminated for a clean end
        /// of stream or Error for a read failure. The link is then disposed and the status sent.
        /// </summary>
        private void ReadMessages()
        {
            ConnectedStatus status;
            try
            {
                CommandMessage message;
                // Read returns null at end of stream, including after the 0 that SerialReadStream
                // returns once Stopping is set, which ends the loop.
                while ((message = MessageFraming.Read(_stream)) != null)
                {
                    SentryDebug.WriteLine("Received " + message.Command + " from " + ConnectionName);
                    try
                    {
                        // Exceptions from Dispatch, such as an empty Events list on EventChanged,
                        // or from Messenger recipients, are caught by the inner catch.
                        Dispatch(message);
                    }
                    catch (Exception e)
                    {
                        SentryDebug.WriteException(e);
                    }
                }
                status = _closedHere ? ConnectedStatus.Disconnected : _closeRequested ? ConnectedStatus.Closed : ConnectedStatus.Terminated;
            }
            catch (Exception e)
            {
                SentryDebug.WriteLine("Read from " + ConnectionName + " failed: " + e.Message);
                // A socket disposed by CloseDataService can surface here as a read exception;
                // _closedHere turns that into Disconnected instead of Error.
                status = _closedHere ? ConnectedStatus.Disconnected : _closeRequested ? ConnectedStatus.Closed : ConnectedStatus.Error;
            }
            // Disposing here as well closes a connection that the unit ends without
            // CloseDataService being called.
            _link.Dispose();
            Messenger.Default.Send(new mvvmConnectionMessage(this, status));
        }

        /// <summary>
        /// Maps each reply or notification by its Command to a Messenger message; any Command not
        /// listed becomes a CommandStatus with the message's status, text and elapsed time.
        /// </summary>
        private void Dispatch(CommandMessage message)
        {
            switch (message.Command)
            {
                case "GetAllConfigurations":
                    Messenger.Default.Send(new mvvmGetAllConfigurationsResponse(message.Configurations));
                    break;
                case "GetAllEvents":
                    Messenger.Default.Send(new mvvmGetAllEventsResponse(message.Events));
                    break;
                case "EventChanged":
                    // Only the first event or measurement of a notification is passed on.
                    Messenger.Default.Send(new mvvmSentinelState(message.Events[0]));
                    break;
                case "ScalarMeasurement":
                    Messenger.Default.Send(new mvvmScalarMeasurement(message.Measurements[0]));
                    break;
                case "GetAllScalarMeasurements":
                    Messenger.Default.Send(new mvvmGetAllScalarMeasurementsResponse(message.Measurements));
                    break;
                case "Waveform":
                    // The casts need the composite's runtime type to match; any other type throws
                    // InvalidCastException, which ReadMessages' inner catch logs.
                    Messenger.Default.Send(new mvvmWaveformMeasurement((WaveformMeasurement)message.Composite));
                    break;
                case "BatteryStatus":
                    Messenger.Default.Send(new mvvmBatteryMeasurement((BatteryMeasurement)message.Composite));
                    break;
                case "GetElectrometerConfiguration":
                    Messenger.Default.Send(new mvvmGetElectrometerConfigurationResponse(message.ElectrometerConfiguration));
                    break;
                case "GetHpicConfiguration":
                    Messenger.Default.Send(new mvvmGetHpicConfigurationResponse(message.HpicConfiguration));
                    break;
                case "GetElectrometerId":
                    // The reply's first two arguments become the response's two values.
                    Messenger.Default.Send(new mvvmGetElectrometerIdResponse(message.Arguments[0], message.Arguments[1]));
                    break;
                case "GetUnitId":
                    // The unit info is stored in the static UnitInfo.Instance before sending, so
                    // it is already set when recipients run.
                    UnitInfo.Instance = message.UnitInfo;
                    Messenger.Default.Send(new mvvmGetUnitIdResponse(message.UnitInfo));
                    break;
                case "GetTime":
                    Messenger.Default.Send(new mvvmGetTimeResponse(message.Time));
                    break;
                case "GetDatabaseSummary":
                    Messenger.Default.Send(new mvvmGetDatabaseSummaryResponse(message.DatabaseSummary));
                    break;
                case "SqlQuery":
                    Messenger.Default.Send(new mvvmDatasetResponse(message.Dataset));
                    break;
                case "GetPerformanceMeasurement":
                    Messenger.Default.Send(new mvvmPerformanceMeasurementResponse(message.Performance));
                    break;
                case "TestRequest":
                    Messenger.Default.Send(new mvvmTestResponse(this, message.TestResponse));
                    break;
                case "Discovery":
                    // The unit's answer is stamped with this service's ConnectionName, the serial
                    // port or IP address, and sent as the DiscoveryResponse itself rather than
                    // wrapped.
                    message.Discovery.CommChannelName = ConnectionName;
                    Messenger.Default.Send(message.Discovery);
                    break;
                default:
                    Messenger.Default.Send(new mvvmCommandStatusResponse(new CommandStatus
                    {
                        Command = message.Command,
                        Status = message.Status,
                        Message = message.Message,
                        Elapsed = message.Elapsed
                    }));
                    break;
            }
        }

        /// <summary>
        /// A serial port's stream whose reads time out now and then: a timed-out read is tried
        /// again, or ends the stream once the service is closing.
        /// </summary>
        private class SerialReadStream : Stream
        {
            private readonly Stream _portStream;

            public SerialReadStream(Stream portStream)
            {
                _portStream = portStream;
            }

            /// <summary>
            /// Set by CloseDataService from another thread, hence volatile; it is checked only
            /// after a read times out.
            /// </summary>
            public volatile bool Stopping;

            /// <summary>
            /// Retries each time the port's 250 ms ReadTimeout expires; once Stopping is set, the
            /// next timeout returns 0, which MessageFraming treats as end of stream. Data that
            /// arrives is still returned while Stopping is set.
            /// </summary>
            public override int Read(byte[] buffer, int offset, int count)
            {
                while (true)
                {
                    try
                    {
                        return _portStream.Read(buffer, offset, count);
                    }
                    catch (TimeoutException)
                    {
                        if (Stopping)
                        {
                            return 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes and flushes pass straight to the port; the stream cannot seek and reports no
            /// length or position.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count) { _portStream.Write(buffer, offset, count); }
            public override void Flush() { _portStream.Flush(); }
            public override bool CanRead { get { return true; } }
            public override bool CanWrite { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
