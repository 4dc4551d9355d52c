/*
 * Drives SentryDataService over a real loopback TCP link and a UDP socket, with the test playing
 * the unit's side, and checks the MVVM messages the service publishes. LoopbackUnit listens on a
 * free port, starts the service against it and keeps the accepted socket. Through that socket a
 * test reads the framed commands the service writes and writes framed replies back.
 * Messages.Receive waits for the typed message each reply turns into. All of this meets on the
 * process-wide Messenger, which is why parallel test runs are switched off for the assembly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.Measurements;
using Model.MvvmMessages;
using Xunit;
using ConnectedStatus = Model.MvvmMessages.mvvmConnectionMessage.ConnectedStatus;

// The Messenger is shared by the whole run, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class Messages
    {
        /// <summary>
        /// Runs the action and returns the first T sent on the Messenger (that matches) within 5 s.
        /// </summary>
        public static T Receive<T>(Action action, Func<T, bool> match = null)
        {
            // A blocking collection lets the handler add from whatever thread sends the message
            // while the test thread waits in TryTake.
            var received = new BlockingCollection<T>();
            // A fresh object keys this registration, so the Unregister in the finally block
            // removes only this handler.
            var recipient = new object();
            Messenger.Default.Register<T>(recipient, m =>
            {
                // A null match takes the first T of any content; a filter skips messages from
                // other senders, such as a different data service.
                if (match == null || match(m))
                {
                    received.Add(m);
                }
            }, true);
            try
            {
                action();
                T message;
                // If nothing arrives within 5000 ms the assertion fails with the type's name
                // instead of the test hanging; later matches stay in the collection and are
                // dropped.
                Assert.True(received.TryTake(out message, 5000), typeof(T).Name + " not received");
                return message;
            }
            finally
            {
                // Unregistering in finally keeps a failed wait from leaving behind a handler that
                // would fire during later tests.
                Messenger.Default.Unregister<T>(recipient);
            }
        }
    }

    /// <summary>
    /// The unit's end of a SentryDataService link on loopback, speaking the framing.
    /// </summary>
    internal sealed class LoopbackUnit : IDisposable
    {
        /// <summary>
        /// The accepted socket is the unit's end of the link; the service owns the other end.
        /// </summary>
        private readonly TcpClient _client;

        public LoopbackUnit()
        {
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint before the service connects to it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Only Item1 of the returned pair is kept, so a failed connect leaves Service null.
            // The connect completes against the listen backlog, which is why it can finish before
            // AcceptTcpClient runs on the next line.
            Service = SentryDataService.StartSocketDataService("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port).Item1;
            _client = listener.AcceptTcpClient();
            // Bounds each Read, so a command the service never sends makes the read fail after 5 s
            // instead of blocking forever.
            _client.ReceiveTimeout = 5000;
            // Stopping the listener frees the port and leaves the already accepted client open.
            listener.Stop();
        }

        public SentryDataService Service { get; private set; }

        public CommandMessage Read()
        {
            // Decodes one framed CommandMessage, blocking until it arrives or the receive timeout
            // expires.
            return MessageFraming.Read(_client.GetStream());
        }

        /// <summary>
        /// Sends the unit's message and returns the T message the data service turns it into.
        /// </summary>
        public T Reply<T>(CommandMessage message)
        {
            byte[] frame = MessageFraming.Frame(message);
            // The write is the action passed to Receive, so the handler is registered before the
            // bytes leave and a fast reply cannot be missed.
            return Messages.Receive<T>(() => _client.GetStream().Write(frame, 0, frame.Length));
        }

        /// <summary>
        /// Closes the unit's end; returns the status the data service then sends.
        /// </summary>
        public ConnectedStatus Close()
        {
            // Matching on DataService keeps a status from another service from being taken for
            // this link's status.
            return Messages.Receive<mvvmConnectionMessage>(_client.Close, m => m.DataService == Service).Status;
        }

        public void Dispose()
        {
            // Dispose waits for the closing status, so a using block fails if the service never
            // reports that the link went down.
            Close();
        }
    }

    public class DataServiceTests
    {
        [Fact]
        public void ConnectingSendsConnectingThenConnected()
        {
            var statuses = new List<mvvmConnectionMessage>();
            // Registered before LoopbackUnit is built, so the Connecting status sent while
            // StartSocketDataService runs is captured as well.
            Messenger.Default.Register<mvvmConnectionMessage>(statuses, statuses.Add);
            using (var unit = new LoopbackUnit())
            {
                // Unregistered while the link is still open, so the status that Dispose triggers
                // is not added to the list before it is compared.
                Messenger.Default.Unregister<mvvmConnectionMessage>(statuses);

                Assert.Equal(new[] { ConnectedStatus.Connecting, ConnectedStatus.Connected }, statuses.Select(m => m.Status).ToArray());
                // The Connected message carries the service instance that sent it.
                Assert.Same(unit.Service, statuses[1].DataService);
            }
        }

        [Fact]
        public void AFailedConnectReturnsTheExceptionAndSendsNotConnected()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // A listener that has just been stopped leaves a port with nothing listening on it, so
            // the connect below is refused.
            listener.Stop();
            var statuses = new List<mvvmConnectionMessage>();
            Messenger.Default.Register<mvvmConnectionMessage>(statuses, statuses.Add);

            // On failure the exception is returned in Item2 rather than thrown, and Item1 is null.
            Tuple<SentryDataService, Exception> result = SentryDataService.StartSocketDataService("127.0.0.1", port);

            Messenger.Default.Unregister<mvvmConnectionMessage>(statuses);
            Assert.Null(result.Item1);
            Assert.IsType<SocketException>(result.Item2);
            Assert.Equal(new[] { ConnectedStatus.Connecting, ConnectedStatus.NotConnected }, statuses.Select(m => m.Status).ToArray());
        }

        [Theory]
        [InlineData(false, ConnectedStatus.Terminated)]
        [InlineData(true, ConnectedStatus.Closed)]
        public void ALinkTheUnitClosesGivesItsStatus(bool closeRequested, ConnectedStatus expected)
        {
            // No using block here: Close is called once below, and Dispose would call it a second
            // time and wait for a second status.
            var unit = new LoopbackUnit();
            if (closeRequested)
            {
                unit.Service.SendCloseConnectionRequest();
                // Reading the CloseConnection command first shows the request reached the unit
                // before the unit drops the link, which is what turns Terminated into Closed.
                Assert.Equal("CloseConnection", unit.Read().Command);
            }

            Assert.Equal(expected, unit.Close());
        }

        [Fact]
        public void ConfigurationsComeBackWithTheirOwnTypes()
        {
            using (var unit = new LoopbackUnit())
            {
                unit.Service.GetAllConfigurations();
                Assert.Equal("GetAllConfigurations", unit.Read().Command);
                var gamma = new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Scientific)
                {
                    LoggingIntervalSeconds = 60
                };

                // The unit's reply lists a scalar configuration and a plain one; the service
                // publishes them in a mvvmGetAllConfigurationsResponse.
                List<Configuration> list = unit.Reply<mvvmGetAllConfigurationsResponse>(new CommandMessage("GetAllConfigurations")
                {
                    Configurations = new List<Configuration> { gamma, new Configuration(ConfigurationDefinition.ElectrometerRange) }
                }).ConfigurationList;

                // IsType demands the exact subclass, so the framing must keep the scalar
                // configuration's derived type and not only the base Configuration fields.
                var back = Assert.IsType<ScalarMeasurementConfiguration>(list[0]);
                // "A" is the unit text expected for the ElectricCurrent category.
                Assert.Equal(new object[] { "GammaCurrent", "A", FormatType.Scientific, 60 }, new object[] { back.Name, back.UnitString, back.Formatting, back.LoggingIntervalSeconds });
                Assert.Equal("ElectrometerRange", list[1].Name);
            }
        }

        [Fact]
        public void ACommandsReplyComesBackAsItsStatus()
        {
            using (var unit = new LoopbackUnit())
            {
                unit.Service.DeleteDatabaseRecordsOlderThan("Event", new DateTime(2026, 1, 2), true);
                CommandMessage request = unit.Read();
                // The flag is sent as its text "True", and the cutoff time travels in the
                // message's Time field rather than as an argument.
                Assert.Equal(new[] { "Event", "True" }, request.Arguments);
                Assert.Equal(new DateTime(2026, 1, 2), request.Time);

                // The reply reuses the request's command name, as a unit answering this command
                // would.
                CommandStatus status = unit.Reply<mvvmCommandStatusResponse>(new CommandMessage(request.Command)
                {
                    Status = true,
                    Message = "12 records deleted",
                    Elapsed = 345
                }).Response;

                // Elapsed is compared as a long, hence 345L; a boxed int 345 would not equal it.
                Assert.Equal(new object[] { "DeleteDatabaseRecords", true, "12 records deleted", 345L }, new object[] { status.Command, status.Status, status.Message, status.Elapsed });
            }
        }

        [Fact]
        public void AUnitIdBecomesTheUnitInfoInstance()
        {
            // Clears the shared singleton first, so the Same check below proves that this reply
            // set it.
            UnitInfo.Instance = null;
            using (var unit = new LoopbackUnit())
            {
                unit.Service.GetUnitId();
                Assert.Equal("GetUnitId", unit.Read().Command);

                UnitInfo info = unit.Reply<mvvmGetUnitIdResponse>(new CommandMessage("GetUnitId")
                {
                    UnitInfo = new UnitInfo { UnitSerialNumber = "SN42", FirmwareRevision = "1.2" }
                }).UnitInformation;

                Assert.Equal("SN42", info.UnitSerialNumber);
                // Same, not Equal: the service makes the received object itself the singleton.
                Assert.Same(info, UnitInfo.Instance);
            }
        }

        [Fact]
        public void ASqlQueryGoesOutWithItsParametersAndItsDatasetComesBack()
        {
            const string sql = "SELECT TOP(10) Time, Value FROM ScalarMeasurement WHERE ConfigurationId = @id AND Time > @start";
            var start = new DateTime(2026, 3, 4, 5, 6, 7);
            using (var unit = new LoopbackUnit())
            {
                unit.Service.SendSqlQuery(sql, new Dictionary<string, object> { { "@id", 1 }, { "@start", start } });
                CommandMessage request = unit.Read();
                Assert.Equal(new[] { "SqlQuery", sql }, new[] { request.Command, request.Arguments[0] });
                // Flattening to name, value pairs compares names, values and order in one
                // assertion; the expected order is the order the parameters were added to the
                // dictionary.
                Assert.Equal(new object[] { "@id", 1, "@start", start }, request.Parameters.SelectMany(p => new[] { p.Name, p.Value }));

                var table = new DataTable("Table");
                table.Columns.Add("Time", typeof(DateTime));
                table.Columns.Add("Value", typeof(double));
                table.Rows.Add(start, -1e-12);
                var data = new DataSet();
                data.Tables.Add(table);
                // The dataset travels inside the framed reply and is published as a
                // mvvmDatasetResponse.
                DataTable back = unit.Reply<mvvmDatasetResponse>(new CommandMessage("SqlQuery") { Dataset = data }).Dataset.Tables[0];

                // The DateTime and the tiny double both have to come back with their types and
                // exact values.
                Assert.Equal(new object[] { start, -1e-12 }, back.Rows[0].ItemArray);
            }
        }

        [Fact]
        public void CompositeNotificationsArriveDecoded()
        {
            // Only SampleTime and VoltageData are set on the waveform that is sent.
            var waveform = new ElectrometerWaveform { SampleTime = new[] { 0, 0.1, 0.2 }, VoltageData = new[] { 0.5, 0.6, 0.7 } };
            var battery = new SmartBatteryStatus { Voltage = 12.6, RelativeStateOfCharge = 80 };
            using (var unit = new LoopbackUnit())
            {
                ElectrometerWaveform wave = unit.Reply<mvvmWaveformMeasurement>(new CommandMessage("Waveform")
                {
                    Composite = new WaveformMeasurement { Name = "X1Waveform", CompositeValue = Serializers.Serializer(waveform) }
                }).Measurement.Waveform;
                SmartBatteryStatus status = unit.Reply<mvvmBatteryMeasurement>(new CommandMessage("BatteryStatus")
                {
                    Composite = new BatteryMeasurement { Name = "BatteryStatus", CompositeValue = Serializers.Serializer(battery) }
                }).Measurement.BatteryStatus;

                Assert.Equal(new[] { 0.5, 0.6, 0.7 }, wave.VoltageData);
                // CurrentData was never set on the sent waveform, yet the decoded one holds one
                // entry per sample.
                Assert.Equal(3, wave.CurrentData.Length);
                Assert.Equal(12.6, status.Voltage);
                Assert.Equal(80, status.RelativeStateOfCharge);
            }
        }

        [Fact]
        public void DiscoveryAnswersArriveWithTheUnitsAddressAndPort()
        {
            // App.config sends discovery to 127.0.0.1:50101.
            using (var unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, 50101)))
            {
                // Makes Receive below fail after 5 s instead of hanging if no discovery probe
                // arrives.
                unit.Client.ReceiveTimeout = 5000;
                // The whole exchange runs inside the action, so the DiscoveryResponse handler is
                // in place before the answer is sent.
                DiscoveryResponse response = Messages.Receive<DiscoveryResponse>(() =>
                {
                    UdpDiscoveryClient.StartDiscoveryThread();
                    // Receive fills this with the probe's sender, which is where the answer goes
                    // back.
                    IPEndPoint from = null;
                    Assert.Equal("Discovery", MessageFraming.Read(new MemoryStream(unit.Receive(ref from))).Command);
                    byte[] answer = MessageFraming.Frame(new CommandMessage("Discovery")
                    {
                        Discovery = new DiscoveryResponse { HostName = "unit", UnitSerialNumber = "SN42", IPPortNumber = 5000 }
                    });
                    unit.Send(answer, answer.Length, from);
                });
                // Stops the discovery started above once its answer has been received.
                UdpDiscoveryClient.Close();

                // The address is not in the payload that was sent, so the client takes it from the
                // endpoint the answer came from; the port and serial number come from the payload.
                Assert.Equal(new object[] { "127.0.0.1", 5000, "SN42" }, new object[] { response.IPAddress, response.IPPortNumber, response.UnitSerialNumber });
            }
        }
    }
}
