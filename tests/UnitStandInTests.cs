using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.MvvmMessages;
using UnitTests;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The unit stand-in driven through the program's own code: SentryDataService, the Messenger
    /// messages it sends, and the self-test classes of UnitTests.
    /// </summary>
    public class UnitStandInTests : IClassFixture<UnitStandInFixture>, IDisposable
    {
        /// <summary>
        /// Bounds every WaitFor and every self-test's finished event, so a missing reply fails the
        /// test after ten seconds instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);
        private readonly UnitStandInFixture _unit;
        /// <summary>
        /// A private token that owns this instance's Messenger registrations, so Dispose can drop
        /// exactly these handlers with one Unregister call on the shared Messenger.Default.
        /// </summary>
        private readonly object _recipient = new object();
        /// <summary>
        /// Every recorded message in arrival order; it is also the monitor WaitFor waits on, so
        /// each access goes through lock(_received).
        /// </summary>
        private readonly List<object> _received = new List<object>();
        /// <summary>
        /// Holds the service Dispose closes; the serial test keeps its service in a local so that
        /// one stays open.
        /// </summary>
        private SentryDataService _service;

        public UnitStandInTests(UnitStandInFixture unit)
        {
            _unit = unit;
        }

        public void Dispose()
        {
            // Unregistering first means a reply that arrives while the service closes cannot run a
            // handler that sends a chained request on it.
            Messenger.Default.Unregister(_recipient);
            if (_service != null)
            {
                _service.CloseDataService();
            }
        }

        [Fact]
        public void StartUpChainGetsEachReplyInOrder()
        {
            // Each reply sends the next request, as the main window does.
            Listen<mvvmGetAllConfigurationsResponse>(m => _service.GetAllEvents());
            Listen<mvvmGetAllEventsResponse>(m => _service.GetElectrometerConfiguration());
            Listen<mvvmGetElectrometerConfigurationResponse>(m => _service.GetHpicConfiguration());
            Listen<mvvmGetHpicConfigurationResponse>(m => _service.GetElectrometerId());
            Listen<mvvmGetElectrometerIdResponse>(m => _service.GetUnitId());
            Listen<mvvmGetUnitIdResponse>(m => _service.SetNotifyEnable(true));
            // The last two replies only get recorded, so the chain ends with them.
            Listen<mvvmCommandStatusResponse>(m => { });
            Listen<mvvmGetAllScalarMeasurementsResponse>(m => { });
            // Connecting after every handler is registered means no reply can arrive without a
            // handler to record it.
            _service = Connect();

            // Only the first request is sent here; each later request is sent by the handler for
            // the reply before it.
            _service.GetAllConfigurations();

            var measurements = WaitFor<mvvmGetAllScalarMeasurementsResponse>(m => true);
            // Status replies are labelled with their command so they can be told apart in the
            // order list; Take(8) checks only the chain's eight replies and ignores any messages
            // that arrive after them.
            List<string> order = Snapshot().Select(m => m is mvvmCommandStatusResponse ? "Status " + ((mvvmCommandStatusResponse)m).Response.Command : m.GetType().Name).ToList();
            Assert.Equal(new[]
            {
                "mvvmGetAllConfigurationsResponse", "mvvmGetAllEventsResponse", "mvvmGetElectrometerConfigurationResponse",
                "mvvmGetHpicConfigurationResponse", "mvvmGetElectrometerIdResponse", "mvvmGetUnitIdResponse", "Status NotifyEnable",
                "mvvmGetAllScalarMeasurementsResponse"
            }, order.Take(8));

            List<Configuration> configurations = Snapshot().OfType<mvvmGetAllConfigurationsResponse>().Single().ConfigurationList;
            foreach (string name in new[] { "GammaCurrent", "BatteryVoltage", "HighVoltage" })
            {
                Assert.IsType<ScalarMeasurementConfiguration>(configurations.Single(c => c.Name == name));
            }
            // At least one scalar measurement must be marked factory-use-only; the exact count is
            // not fixed.
            Assert.True(configurations.Count(c => c.Type == "ScalarMeasurement" && c.FactoryUseOnly) >= 1);
            Assert.True(((SerialPortConfiguration)configurations.Single(c => c.Name == "COM1:")).DisplayEnabled);
            Assert.True(((SerialPortConfiguration)configurations.Single(c => c.Name == "COM4:")).DisplayEnabled);
            Assert.IsType<ValsaVexConfiguration>(configurations.Single(c => c.Name == "SentinelConfiguration"));
            Assert.Equal("RS-TEST-1", UnitInfo.Instance.UnitSerialNumber);
            Assert.Equal(-2e-12, measurements.MeasurementList.Single(m => m.Name == "GammaCurrent").Value);
            Assert.True(Snapshot().OfType<mvvmCommandStatusResponse>().Single(m => m.Response.Command == "NotifyEnable").Response.Status);
        }

        [Fact]
        public void SqlQueryWithParametersReturnsMatchingRows()
        {
            Listen<mvvmCommandStatusResponse>(m => { });
            Listen<mvvmDatasetResponse>(m => { });
            _service = Connect();
            var start = new DateTime(2020, 3, 1, 12, 0, 0);
            _service.LogTestData(new LogTestMeasurements(ConfigurationDefinition.HighVoltage.ConfigurationId, 10, 60, false, 0, true, start, false));
            // Waiting for the logging command's status before querying makes sure the rows exist
            // when the query runs.
            Assert.True(WaitFor<mvvmCommandStatusResponse>(m => m.Response.Command == "LogTestMeasurements").Response.Status);

            // The range [start+2 min, start+7 min) is half open, and the test expects one row a
            // minute, so it holds minutes 2 to 6; TOP(3) with ORDER BY Time keeps minutes 2, 3 and
            // 4.
            _service.SendSqlQuery(
                "SELECT TOP(3) ScalarMeasurement.Time, ScalarMeasurement.Value, Configuration.Name FROM ScalarMeasurement " +
                "INNER JOIN Configuration ON Configuration.ConfigurationId = ScalarMeasurement.ConfigurationId " +
                "WHERE Configuration.Name = @name AND ScalarMeasurement.Time >= @from AND ScalarMeasurement.Time < @to ORDER BY ScalarMeasurement.Time",
                new Dictionary<string, object> { { "@name", "HighVoltage" }, { "@from", start.AddMinutes(2) }, { "@to", start.AddMinutes(7) } });

            DataTable table = WaitFor<mvvmDatasetResponse>(m => true).Dataset.Tables[0];
            // The dataset's columns must keep their SQL types, DateTime and double, rather than
            // arrive as strings.
            Assert.Equal(typeof(DateTime), table.Columns["Time"].DataType);
            Assert.Equal(typeof(double), table.Columns["Value"].DataType);
            Assert.Equal(new[] { start.AddMinutes(2), start.AddMinutes(3), start.AddMinutes(4) }, table.Rows.Cast<DataRow>().Select(r => (DateTime)r["Time"]));
            Assert.All(table.Rows.Cast<DataRow>(), r => Assert.Equal("HighVoltage", r["Name"]));
        }

        [Fact]
        public void AClosedConnectionStartedAgainReopensTheSameService()
        {
            Listen<mvvmConnectionMessage>(m => { });
            Listen<mvvmGetAllConfigurationsResponse>(m => { });
            SentryDataService first = Connect();
            // The Closed status message is matched on this exact instance, so a message about
            // another service does not satisfy the wait.
            first.SendCloseConnectionRequest();
            WaitFor<mvvmConnectionMessage>(m => m.DataService == first && m.Status == mvvmConnectionMessage.ConnectedStatus.Closed);

            // Reconnects to the same host and port; the assertion below expects the same object
            // back, reopened.
            _service = Connect();
            // The request goes through the first reference, which works only because it is the
            // reopened service.
            first.GetAllConfigurations();

            Assert.Same(first, _service);
            Assert.NotEmpty(WaitFor<mvvmGetAllConfigurationsResponse>(m => true).ConfigurationList);
        }

        [Fact]
        public void EthernetEchoTestPasses()
        {
            _service = Connect();
            // Set by the test's completion callback; WaitOne then returns as soon as a result
            // exists.
            var finished = new ManualResetEvent(false);
            var test = new EthernetEchoTest(_service, t => finished.Set());

            test.StartTest();

            Assert.True(finished.WaitOne(Timeout), "no result");
            test.StopTest();
            Assert.True(test.Passed);
            Assert.Equal("Pass", test.Status);
        }

        [Fact]
        public void UsbLoopbackTestPassesOverTwoSerialLines()
        {
            // This data service is not closed: under Mono, a serial SentryDataService closed while
            // its reader waits in a read lets that reader take the data of whatever is opened next
            // (a later test's socket). The fixture ends the line, which ends the reader.
            Tuple<SentryDataService, Exception> started = SentryDataService.StartSerialPortDataService(_unit.SerialPortName, 460800, false);
            Assert.Null(started.Item2);
            SentryDataService serial = started.Item1;
            // Opens the other end of the serial line, which sends data back, before the loopback
            // test starts.
            Assert.True(SerialLoopbackTest.OpenSerialBounceBackPort(_unit.BounceBackPortName), "bounce-back port did not open");
            try
            {
                var finished = new ManualResetEvent(false);
                var test = new SerialLoopbackTest("COM2:(USB-B)", "COM2:", serial, t => finished.Set());

                test.StartTest();

                Assert.True(finished.WaitOne(Timeout), "no result");
                test.StopTest();
                Assert.True(test.Passed, "status " + test.Status);
                // The test's name combines its class name with its first constructor argument.
                Assert.Equal("SerialLoopbackTest (COM2:(USB-B))", test.Name);
            }
            finally
            {
                // Closing in finally releases the bounce-back port even when an assertion above
                // fails.
                SerialLoopbackTest.CloseSerialPort();
            }
        }

        private SentryDataService Connect()
        {
            // Item2 carries any failure from starting the service; asserting it is null turns a
            // connection failure into a test failure with that exception shown.
            Tuple<SentryDataService, Exception> started = SentryDataService.StartSocketDataService("127.0.0.1", _unit.TcpPort);
            Assert.Null(started.Item2);
            return started.Item1;
        }

        /// <summary>
        /// Records each T the data service sends, then runs the action. The Messenger holds the
        /// handler strongly (keepTargetAlive), else the closure could be collected.
        /// </summary>
        private void Listen<T>(Action<T> then)
        {
            Messenger.Default.Register<T>(_recipient, m =>
            {
                lock (_received)
                {
                    _received.Add(m);
                    // Wakes every thread blocked in WaitFor so each one rescans the list.
                    Monitor.PulseAll(_received);
                }
                // The follow-up action runs outside the lock, so other threads are not kept from
                // the list while it sends its request.
                then(m);
            }, true);
        }

        private List<object> Snapshot()
        {
            lock (_received)
            {
                // A copy taken under the lock, so callers can enumerate it while handlers keep
                // adding messages.
                return _received.ToList();
            }
        }

        private T WaitFor<T>(Func<T, bool> match) where T : class
        {
            // The deadline is fixed once, so spurious or unrelated wake-ups shorten each later
            // wait rather than restart it.
            DateTime end = DateTime.Now + Timeout;
            lock (_received)
            {
                while (true)
                {
                    // Scans the whole list, so a message that arrived before WaitFor was called is
                    // found at once.
                    T found = _received.OfType<T>().FirstOrDefault(match);
                    if (found != null)
                    {
                        return found;
                    }
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero)
                    {
                        throw new TimeoutException("No " + typeof(T).Name + " from the unit stand-in; its log:\n" + _unit.UnitLog);
                    }
                    // Wait releases the lock so handlers can add messages, then takes it back on a
                    // pulse or when the time left runs out; the loop then rechecks.
                    Monitor.Wait(_received, left);
                }
            }
        }
    }
}
