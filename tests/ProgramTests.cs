using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Configurations;
using Model.DataService;
using Model.MvvmMessages;
using UserControls;
using ValsaVex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// While it lives, answers each modal window the program opens: records its text (a message
    /// box's message, else the title), lets the test fill a dialog, then presses its accept button
    /// (Yes, OK, Save, Open), or its cancel button when it has none.
    /// </summary>
    internal sealed class ModalAnswerer : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread whenever messages are dispatched: inside a
        /// modal window's own loop and inside Pump's DoEvents.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Add returns false for a form already seen, so each modal window is answered once even
        /// while it stays open across ticks.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();

        public ModalAnswerer(Action<Form> fill = null)
        {
            _timer.Tick += (sender, e) =>
            {
                // ToList copies the forms first, because pressing a button can close one and
                // change OpenForms mid-loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && _answered.Add(f)).ToList())
                {
                    // Under Mono a message box is a Form keeping its message here.
                    FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Texts.Add(message == null ? form.Text : (string)message.GetValue(form));
                    // Only non-message windows are handed to fill. The accept button is then
                    // pressed, or cancel if there is none, and a window with neither is left open.
                    if (message == null && fill != null)
                    {
                        fill(form);
                    }
                    (form.AcceptButton ?? form.CancelButton)?.PerformClick();
                }
            };
            _timer.Start();
        }

        /// <summary>
        /// Texts are kept in the order the windows appeared.
        /// </summary>
        public List<string> Texts { get; } = new List<string>();

        public void WaitFor(string text)
        {
            // Matches on a prefix, so "Unit Configuration successfully restored" also matches the
            // text that ends in "...".
            ProgramTests.Pump(() => Texts.Any(t => t.StartsWith(text)), text + " not shown; shown: " + string.Join(" | ", Texts));
        }

        public void Dispose()
        {
            // Stops the timer, so modal windows opened after disposal are no longer answered.
            _timer.Dispose();
        }
    }

    /// <summary>
    /// The main window against the unit stand-in, started with the program's switches.
    /// </summary>
    public class ProgramTests : IClassFixture<UnitStandInFixture>, IDisposable
    {
        private readonly UnitStandInFixture _unit;
        /// <summary>
        /// A ConcurrentQueue, so lines can be added from whichever thread writes them.
        /// </summary>
        private readonly ConcurrentQueue<string> _debug = new ConcurrentQueue<string>();
        private FormElectometerTest _form;
        /// <summary>
        /// The user control on each tab page, captured in Start for Unregister.
        /// </summary>
        private List<Control> _tabs = new List<Control>();

        public ProgramTests(UnitStandInFixture unit)
        {
            _unit = unit;
            // xUnit builds a new instance for each test, so the handler is added here and removed
            // in Dispose.
            SentryDebug.LineWritten += Debug;
        }

        public void Dispose()
        {
            SentryDebug.LineWritten -= Debug;
            if (_form != null)
            {
                // Handlers go first, so nothing that is still queued reaches a window being torn
                // down.
                Unregister(Messenger.Default.Unregister);
                if (!_form.IsDisposed)
                {
                    // The link's reader ends before the window goes, or the Debug tab would take
                    // its last debug lines without a handle.
                    SentryDataService service = TabHost.Get<SentryDataService>(_form, "_dataService");
                    Messages.Receive<mvvmConnectionMessage>(service.CloseDataService, m => m.DataService == service);
                    _form.Dispose();
                }
            }
            // Clears any wait windows a failed test left behind.
            foreach (FormWaitMessage wait in Application.OpenForms.OfType<FormWaitMessage>().ToList())
            {
                wait.Dispose();
            }
            // /internal turned on the program's debug log file; later tests need none.
            typeof(SentryDebug).GetField("_logFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void SwitchesSetTheModesAndOnlyInternalShowsTheFactoryMenus()
        {
            // These two statics are set by switches, so they are saved and restored in finally.
            string flukePort = UserControlElectrometerTest.FlukeComPortName;
            bool keithley = UserControlElectrometerTest.KeithleyConnected;
            try
            {
                // /nosuch is an unknown switch, and the assertions below expect it to change
                // nothing.
                using (FormElectometerTest user = Construct("/ipaddress:127.0.0.1:5000", "/edithpic", "/flukecom:com7", "/KEITHLEY", "/rts", "/baud:115200", "/nosuch"))
                using (FormElectometerTest factory = Construct("/internal"))
                {
                    string[] fields = { "_ipAddressCommandLinePresent", "_ipAddress", "_tcpPort", "_hpicEditAllowMode", "_rtsControl", "_defaultSerialBaudRate", "_factoryMode" };
                    // The ipaddress switch is split into the address and port 5000. Without
                    // switches the expected defaults are an empty address, port -1 and a baud rate
                    // of 460800.
                    Assert.Equal(new object[] { true, "127.0.0.1", 5000, true, true, 115200, false }, fields.Select(f => TabHost.Get<object>(user, f)));
                    Assert.Equal(new object[] { false, "", -1, false, false, 460800, true }, fields.Select(f => TabHost.Get<object>(factory, f)));
                    // /flukecom:com7 is stored upper-cased, and /KEITHLEY matches without regard
                    // to case.
                    Assert.Equal(new object[] { "COM7", true }, new object[] { UserControlElectrometerTest.FlukeComPortName, UserControlElectrometerTest.KeithleyConnected });

                    string[] factoryMenus = { "diagnosticsToolStripMenuItem", "setHVToolStripMenuItem", "generateTestDatabaseDataToolStripMenuItem",
                                              "copyDatabaseFileToolStripMenuItem", "generateTestDataOnRecordingIntervalToolStripMenuItem" };
                    // The five factory menus are hidden for the user window. The factory window
                    // has them plus the electrometer configuration menu, which the user window
                    // also keeps.
                    Assert.All(factoryMenus, m => Assert.False(Menu(user, m).Available, m));
                    Assert.All(factoryMenus.Concat(new[] { "setElectrometerConfigurationToolStripMenuItem" }), m => Assert.True(Menu(factory, m).Available, m));
                    Assert.True(Menu(user, "setElectrometerConfigurationToolStripMenuItem").Available);
                    // The unit ID menu's text depends on the mode.
                    Assert.Equal(new[] { "Get Unit ID", "Get/Set Unit ID" }, new[] { user, factory }.Select(f => Menu(f, "setUnitIDToolStripMenuItem").Text));
                }
            }
            finally
            {
                UserControlElectrometerTest.FlukeComPortName = flukePort;
                UserControlElectrometerTest.KeithleyConnected = keithley;
            }
        }

        [Fact]
        public void StartUpChainUnlocksTheMenusCreatesTheTabsAndShowsTheSerialNumber()
        {
            Start("/internal");

            Assert.All(new[] { "databaseToolStripMenuItem", "fileToolStripMenuItem", "utilityToolStripMenuItem" }, m => Assert.True(Menu(_form, m).Enabled, m));
            // With /internal, fourteen tabs in this order.
            Assert.Equal(new[] { "Events", "Measurements", "Configurations", "Plots", "Event Log", "History", "Waveform", "Composite Log", "Electrometer",
                                 "Diagnostics", "High Voltage", "Battery Status", "Performance Histogram", "Debug" },
                         TabHost.Get<TabControl>(_form, "tabControl").TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Equal("ValsaVex Configuration IP:127.0.0.1  SN:RS-TEST-1", _form.Text);
        }

        [Fact]
        public void DatabaseMenusReachTheUnitAndShowItsReplies()
        {
            Start("/internal");
            var olderThan = new DateTime(2020, 1, 2, 3, 4, 5);
            using (var dialogs = new ModalAnswerer(form =>
            {
                if (form is FormDeleteRecords)
                {
                    // Both clearing menus open FormDeleteRecords. Delete-all is checked only for
                    // the one titled "Delete Measurements", so events are cut by date instead.
                    TabHost.Get<CheckBox>(form, "checkBoxDeleteAll").Checked = form.Text == "Delete Measurements";
                    TabHost.Get<DateTimePicker>(form, "dateTimePickerOlderThan").Value = olderThan;
                }
                if (form is FormGenerateTestData)
                {
                    TabHost.Get<NumericUpDown>(form, "numericUpDownCount").Value = 7;
                    TabHost.Get<Button>(form, "buttonGenerate").PerformClick();
                }
            }))
            {
                var menus = new[]
                {
                    new[] { "generateTestDatabaseDataToolStripMenuItem", "Test data written", "replied LogTestMeasurements OK: 7 test records" },
                    new[] { "clearEventsToolStripMenuItem", "Database records deleted.", "records of Event older than 2020-01-02 03:04:05" },
                    new[] { "clearMeasurementsToolStripMenuItem", "Database table cleared", "replied DeleteDatabaseRecords OK: ScalarMeasurement" },
                    new[] { "copyDatabaseFileToolStripMenuItem", "Copy Database file Successfully", "replied CopyDatabaseFile OK" },
                    new[] { "compactDatabaseToolStripMenuItem", "Database Compaction Successful", "replied SqlDatabaseCompact OK" },
                    new[] { "cleanDatabaseToolStripMenuItem", "Database Clean Successful", "replied SqlDatabaseClean OK" }
                };
                foreach (string[] menu in menus)
                {
                    Click(menu[0]);
                    dialogs.WaitFor(menu[1]);
                    Pump(() => _unit.UnitLog.Contains(menu[2]), menu[2] + " not in the unit's log");
                    // Every wait window must be gone after each operation.
                    Assert.Empty(Application.OpenForms.OfType<FormWaitMessage>());
                }

                // A copy the unit fails (it has no FTP folder) is reported as failed.
                string ftp = Path.Combine(_unit.DataFolder, "FTP");
                Directory.Move(ftp, ftp + ".away");
                try
                {
                    Click("copyDatabaseFileToolStripMenuItem");
                    dialogs.WaitFor("Copy Database file Failure");
                }
                finally
                {
                    Directory.Move(ftp + ".away", ftp);
                }
            }
            // A unit without configurations still opens the test data dialog.
            new FormGenerateTestData(new List<Configuration>()).Dispose();
        }

        [Fact]
        public void UtilityMenusSetTheUnitsTimeIdAndHpicSensitivity()
        {
            Start("/internal");
            using (var dialogs = new ModalAnswerer(form =>
            {
                if (form is FormTime)
                {
                    // The time is set by the dialog's own button, pressed by fill.
                    TabHost.Get<Button>(form, "buttonSetTime").PerformClick();
                }
                if (form is FormUnitId)
                {
                    TabHost.Get<TextBox>(form, "textBoxHpic").Text = "HP-7";
                    TabHost.Get<TextBox>(form, "textBoxDaq").Text = "DQ-7";
                }
                if (form is FormHpicConfig)
                {
                    TabHost.Get<TextBox>(form, "textBoxSensitivity").Text = "3.5E-10";
                }
            }))
            {
                Click("setUnitTimeToolStripMenuItem");
                dialogs.WaitFor("Unit Date/Time Successfully Set");
                Click("setUnitIDToolStripMenuItem");
                dialogs.WaitFor("Unit ID written");
                Click("setElectrometerConfigurationToolStripMenuItem");
                // The HPIC dialog shows no confirmation, so five texts: titles and message texts
                // in the order they appeared.
                Assert.Equal(new[] { "Unit Time", "Unit Date/Time Successfully Set", "Unit ID", "Unit ID written", "HPIC Configuration" }, dialogs.Texts);
            }

            // Read back without the window, whose handlers would take these replies.
            Unregister(Messenger.Default.Unregister);
            // With the handlers gone, the requests below get their replies back directly.
            SentryDataService service = TabHost.Get<SentryDataService>(_form, "_dataService");
            UnitInfo id = Messages.Receive<mvvmGetUnitIdResponse>(service.GetUnitId).UnitInformation;
            // The serial number is unchanged; the HPIC and DAQ numbers are the ones typed in.
            Assert.Equal(new[] { "RS-TEST-1", "HP-7", "DQ-7" }, new[] { id.UnitSerialNumber, id.HpicSerialNumber, id.DaqSerialNumber });
            // The typed "3.5E-10" comes back as 3.5e-10.
            Assert.Equal(3.5e-10, Messages.Receive<mvvmGetHpicConfigurationResponse>(service.GetHpicConfiguration).HpicConfiguration.Sensitivity);
        }

        [Fact]
        public void ASavedUnitConfigurationIsRestoredToTheUnit()
        {
            Start();
            string file = Path.Combine(_unit.DataFolder, "saved.xml");
            using (var dialogs = new ModalAnswerer(form =>
            {
                // Mono's file dialog: the file name box starts with the program's default name.
                form.Controls.OfType<ComboBox>().Single(c => c.Text == "ValsaVex.xml").Text = file;
            }))
            {
                Click("saveUnitConfigurationToolStripMenuItem");
                dialogs.WaitFor("Configuration written successfully");
                var saved = Serializers.Deserialize<SavedConfiguration>(File.ReadAllText(file));
                ((ScalarMeasurementConfiguration)saved.ConfigurationList.Single(c => c.Name == "GammaCurrent")).LoggingIntervalSeconds = 77;
                // The interval is edited in the saved file, so reading 77 back shows the restore
                // took its values from the file.
                File.WriteAllText(file, Serializers.Serializer(saved));

                Click("restoreUnitConfigurationToolStripMenuItem");
                dialogs.WaitFor("Unit Configuration successfully restored");
                Assert.Equal(new[] { "Save Unit Configuration", "Configuration written successfully", "Restore Unit Configuration", "Unit Configuration successfully restored..." },
                             dialogs.Texts);

                // A configuration the unit does not take is reported.
                ((ScalarMeasurementConfiguration)saved.ConfigurationList.Single(c => c.Name == "GammaCurrent")).UpdateIntervalSeconds = 0;
                // An update interval of 0 is expected to be refused, and the message counts one of
                // the configurations as failed.
                File.WriteAllText(file, Serializers.Serializer(saved));
                Click("restoreUnitConfigurationToolStripMenuItem");
                dialogs.WaitFor("Unit Configuration not fully restored: 1 of " + saved.ConfigurationList.Count);
            }

            Unregister(Messenger.Default.Unregister);
            List<Configuration> back = Messages.Receive<mvvmGetAllConfigurationsResponse>(TabHost.Get<SentryDataService>(_form, "_dataService").GetAllConfigurations).ConfigurationList;
            // The refused restore left the 77 from the first restore in place.
            Assert.Equal(77, ((ScalarMeasurementConfiguration)back.Single(c => c.Name == "GammaCurrent")).LoggingIntervalSeconds);
        }

        [Fact]
        public void ReconnectAfterCloseRerunsTheStartUpChainOnce()
        {
            Start();
            // The measurement count is taken before the reconnect; equal counts afterwards show
            // the rerun chain added no duplicates.
            var measurements = TabHost.Get<IList>(_form, "MeasurementList");
            int count = measurements.Count;
            using (var dialogs = new ModalAnswerer())
            {
                Click("closeUnitConnectionToolStripMenuItem");
                dialogs.WaitFor("Connection with unit is closed.");
                Click("reconnectWithUnitToolStripMenuItem");
                Pump(() => TabHost.Get<bool>(_form, "_configurationComplete"), "the start-up chain did not run again");
            }
            // Guards against the equality holding only because both counts are zero.
            Assert.True(count > 0);
            Assert.Equal(count, measurements.Count);
        }

        [Fact]
        public void DiscoveryFindsTheSerialUnitEachTimeTheDialogOpens()
        {
            // A process-wide static, saved and restored in finally.
            bool ignoreIp = SentryDataService.IgnoreIpAddress;
            SentryDataService.IgnoreIpAddress = true;
            try
            {
                // Closed before its first probe, two seconds after it opens.
                var first = new FormDiscovery(460800);
                first.Show();
                first.Close();

                var again = new FormDiscovery(460800);
                again.Show();
                try
                {
                    var listed = TabHost.Get<BindingList<DiscoveredConnection>>(again, "BindingList");
                    Pump(() => listed.Any(c => c.ConnectionName == _unit.SerialPortName), "the unit on " + _unit.SerialPortName + " was not found");
                }
                finally
                {
                    again.Close();
                }
            }
            finally
            {
                SentryDataService.IgnoreIpAddress = ignoreIp;
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClosingTurnsNotificationsOffAndClosesOnTheReplyOrAfterThreeSeconds(bool replyArrives)
        {
            Start();
            // The closed link's Disconnected would reach the closed window.
            Unregister(r => Messenger.Default.Unregister<mvvmConnectionMessage>(r));
            // Connection messages are unregistered above. For the false case, command status
            // replies are also unregistered, so the close can only end by the three-second
            // timeout.
            if (!replyArrives)
            {
                Messenger.Default.Unregister<mvvmCommandStatusResponse>(_form);
            }
            // Only log text written after this point is searched below.
            int logged = _unit.UnitLog.Length;
            var watch = Stopwatch.StartNew();
            using (var dialogs = new ModalAnswerer())
            {
                _form.Close();

                // The close is cancelled on the first pass, so the window stays visible until the
                // reply or the timeout.
                Assert.True(_form.Visible, "the first pass cancels the close");
                Pump(() => _form.IsDisposed, "the window did not close");
                Pump(() => _unit.UnitLog.Substring(logged).Contains("replied NotifyEnable OK: Notifications disabled"), "notifications not turned off");
                // Closing must open no modal window.
                Assert.Empty(dialogs.Texts);
            }
            // The debug line tells which path ended the close.
            Assert.Contains(_debug, l => l.EndsWith(replyArrives ? "Recvd NotifyEnable resp" : "Recvd NotifyEnable timeout"));
            // A reply must end the close within 2.5 s; without one it takes at least 3 s.
            Assert.True(replyArrives ? watch.ElapsedMilliseconds < 2500 : watch.ElapsedMilliseconds >= 3000, watch.ElapsedMilliseconds + " ms");
        }

        /// <summary>
        /// Runs the window's messages until done (10 s at most).
        /// </summary>
        internal static void Pump(Func<bool> done, string failure)
        {
            // done is checked once more after the loop, so a change in the last pass still counts
            // before the assert.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents also runs the timers, ModalAnswerer's among them.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done(), failure);
        }

        /// <summary>
        /// Mono keeps the command line in the runtime; the window reads it in its constructor.
        /// </summary>
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        private static FormElectometerTest Construct(params string[] switches)
        {
            // The real command line is saved so it can be restored in finally, even if the
            // constructor throws.
            string[] commandLine = Environment.GetCommandLineArgs();
            string[] args = new[] { "ValsaVex.exe" }.Concat(switches).ToArray();
            // argv[0] is the program name, as on a real command line.
            mono_runtime_set_main_args(args.Length, args);
            try
            {
                return new FormElectometerTest();
            }
            finally
            {
                mono_runtime_set_main_args(commandLine.Length, commandLine);
            }
        }

        private static ToolStripMenuItem Menu(FormElectometerTest form, string name)
        {
            return TabHost.Get<ToolStripMenuItem>(form, name);
        }

        private void Start(params string[] switches)
        {
            // The Events and Measurements tabs keep their rows in statics that only a reconnect
            // empties; each window here stands for a new run of the program.
            foreach (FieldInfo field in new[] { typeof(UserControlEvents), typeof(UserControlMeasurements), typeof(FormElectometerTest) }
                         .SelectMany(t => t.GetFields(BindingFlags.NonPublic | BindingFlags.Static)))
            {
                (field.GetValue(null) as IDictionary)?.Clear();
                (field.GetValue(null) as IList)?.Clear();
            }
            _form = Construct(new[] { "/ipaddress:127.0.0.1:" + _unit.TcpPort }.Concat(switches).ToArray());
            _form.Show();
            // Controls[0] is each page's user control, kept for Unregister.
            _tabs = TabHost.Get<TabControl>(_form, "tabControl").TabPages.Cast<TabPage>().Select(t => t.Controls[0]).ToList();
            Pump(() => TabHost.Get<bool>(_form, "_configurationComplete"), "the start-up chain did not end");
        }

        private void Click(string menuItem)
        {
            Menu(_form, menuItem).PerformClick();
        }

        private void Unregister(Action<object> unregister)
        {
            foreach (Control tab in _tabs)
            {
                unregister(tab);
            }
            // The window is unregistered after its tabs.
            unregister(_form);
        }

        private void Debug(string line)
        {
            _debug.Enqueue(line);
        }
    }
}
