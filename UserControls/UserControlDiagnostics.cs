/*
 * Shows a grid of diagnostic tests and runs the ones the user picks, one after another.
 * Configuration responses from the messenger decide whether the COM1 and COM4 loopback tests
 * exist, and SetupTests rebuilds the test list. The Select Tests button turns the enabled tests
 * and an iteration count into _testsToRun, then StartTests runs a clone of the first one. Each
 * finished test calls ResultCallback, which counts the result and either starts a clone of the
 * next entry or ends the run. A one-second timer refreshes the grid and can force a timeout for
 * COM3.
 */
using System;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model.Configurations;
using Model.DataService;
using Model.MvvmMessages;
using UnitTests;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using Model;

namespace UserControls
{
    public partial class UserControlDiagnostics : UserControl
    {
        /// <summary>
        /// Static, so every instance shares them; null means the port was absent or not
        /// display-enabled in the last configuration list.
        /// </summary>
        private static SerialPortConfiguration _com4Config;
        private static SerialPortConfiguration _com1Config;
        /// <summary>
        /// Position in _testsToRun of the test now running; only StartTests and ResultCallback
        /// change it.
        /// </summary>
        private int _testIndex;
        private int _numberOfTestIterations = 1;
        /// <summary>
        /// Rows shown in the grid, one clone per test started; StartTests does not clear it, so
        /// earlier runs stay listed.
        /// </summary>
        private readonly BindingList<UnitTestBase> _testsRunBS = new BindingList<UnitTestBase>();
        private readonly BindingList<UnitTestBase> _allTests = new BindingList<UnitTestBase>();
        private UnitTestBase _currentTest;
        /// <summary>
        /// Enabled tests repeated once per iteration, for example tests A, B, C with 2 iterations
        /// gives A, B, C, A, B, C.
        /// </summary>
        private readonly List<UnitTestBase> _testsToRun = new List<UnitTestBase>();
        /// <summary>
        /// Kept so ListContainsUsbLoopbackTest can match its Name.
        /// </summary>
        private SerialLoopbackTest _usbLoopbackTest;
        private readonly SentryDataService _dataService;
        private int _testsRun;
        private int _testsFailed;
        /// <summary>
        /// Checked only when a test reports back, so the running test still finishes before the run
        /// ends.
        /// </summary>
        private bool _stopTest;

        public UserControlDiagnostics(SentryDataService dataService)
        {
            InitializeComponent();
            _dataService = dataService;
            // The grid shows the tests that have been run, not the full list in _allTests.
            bindingSourceDiagnostics.DataSource = _testsRunBS;
            // refresh the diagnostics text display every 1 second
            tickTimer.Interval = 1000;
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);

            // Read in all configurations.
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            // Messenger callbacks can arrive off the UI thread, so the call is queued onto it and
            // this call returns.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessConfigurationList), new object[] { resp });
                return;
            }

            foreach (var configuration in resp.ConfigurationList)
            {
                // A configuration that is not display-enabled sets the field back to null, so its
                // test is left out.
                if (configuration.Name == "COM4:") // usb-A
                {
                    _com4Config = (SerialPortConfiguration)configuration;
                    if (!_com4Config.DisplayEnabled)
                    {
                        _com4Config = null;
                    }
                }
                else if (configuration.Name == "COM1:") // usb-A
                {
                    _com1Config = (SerialPortConfiguration)configuration;
                    if (!_com1Config.DisplayEnabled)
                    {
                        _com1Config = null;
                    }
                }
            }
            // Rebuilt on every response, so the dialog always shows the ports from the latest
            // list.
            SetupTests();
         }

        private void SetupTests()
        {
            // Add all possible tests to this test list, anew for each configuration list
            _allTests.Clear();
            // The order of these additions is the order of the dialog list and of each iteration.
            _allTests.Add(new EthernetEchoTest(_dataService, ResultCallback));
            _usbLoopbackTest = new SerialLoopbackTest("COM2:(USB-B)", "COM2:", _dataService, ResultCallback);
            _allTests.Add(_usbLoopbackTest);
            _allTests.Add(new SerialLoopbackTest("COM3:(RS-232)", "COM3:", _dataService, ResultCallback));
            if (_com1Config!=null)
            {
                _allTests.Add(new SerialLoopbackTest("COM1:(USB-A)", "COM1:", _dataService, ResultCallback));
            }
            if (_com4Config != null)
            {
                _allTests.Add(new SerialLoopbackTest("COM4:(USB-A)", "COM4:", _dataService, ResultCallback));
            }
           
            // Each of these tests gets a fixed expected duration here.
            _allTests.Add(new EepromTests(TestNames.ElectrometerEepromTest, TimeSpan.FromSeconds(20), _dataService, ResultCallback));
            _allTests.Add(new SdCardTest(TestNames.SDCardTest, TimeSpan.FromSeconds(2), _dataService, ResultCallback));
            _allTests.Add(new LedTest(TestNames.LedTest, TimeSpan.FromSeconds(15), _dataService, ResultCallback));
        }

        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), new object[] { msg });
                return;
            }
            // Every other message text is ignored.
            if (msg.Message == "Resize")
            {
                ResizeUserControl();
                return;
            }
        }

        private void StartTests()
        {
            // Counters restart per run, but rows from earlier runs remain in the grid.
            _testsRun = 0;
            _testsFailed = 0;
            toolStripTextBoxTestsRun.Text = "0";
            toolStripTextBoxTestsFailed.Text = "0";
            _stopTest = false;
            toolStripButtonStop.Visible = true;
            tickTimer.Start();
            _testIndex = 0;
            // Runs a clone, so each row is its own object rather than the entry from _allTests.
            _currentTest = _testsToRun[0].Clone();
            _testsRunBS.Add(_currentTest);
            bindingSourceDiagnostics.ResetBindings(false);
            dataGridViewResults.Refresh();
            SentryDebug.WriteLine("nextTest.StartTest " + _currentTest.Name);
            _currentTest.StartTest();
        }

        private void toolStripButtonSelectTests_Click(object sender, EventArgs e)
        {
            // After OK, tests whose Enabled flag is true are queued.
            FormSelectTests dlg = new FormSelectTests(_allTests);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _testsToRun.Clear();
                _numberOfTestIterations = dlg.NumberOfIterations;
                for (int j = 0; j < _numberOfTestIterations; j++)
                {
                    foreach (var test in _allTests)
                    {
                        if (test.Enabled)
                        {
                            _testsToRun.Add(test);
                        }
                    }
                }
                // An OK with nothing enabled, or zero iterations, leaves the list empty and
                // nothing starts.
                if (_testsToRun.Count == 0)
                {
                    MessageBox.Show("No tests selected");
                    return;
                }
                // The run starts only if the user confirms the cable, picks a port and that port
                // opens; any cancel or open failure returns first.
                if (ListContainsUsbLoopbackTest())
                {
                    DialogResult res = MessageBox.Show("USB Loopback test selected.  Ensure USB cable is connected. If not cancel test, connect cable and restart.", "USB Test", MessageBoxButtons.OKCancel);
                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                    // Select the COM port to use for USB loopback test
                    var comPortDialog = new FormSelectComPort();
                    if (comPortDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Open the serial port
                        if (!SerialLoopbackTest.OpenSerialBounceBackPort(comPortDialog.SelectedSerialPort))
                        {
                            MessageBox.Show("Unable to open serial port " + comPortDialog.SelectedSerialPort);
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                StartTests();
            }

        }

        private bool ListContainsUsbLoopbackTest()
        {
            foreach (var test in _testsToRun)
            {
                if (test.Name == _usbLoopbackTest.Name)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Called by each test when it finishes, possibly from another thread, hence the marshal
        /// below.
        /// </summary>
        private void ResultCallback(UnitTestBase test)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<UnitTestBase>(ResultCallback), new object[] { test });
                return;
            }

            _testsRun++;
            test.StopTest();
            toolStripTextBoxTestsRun.Text = _testsRun.ToString();
            if (!test.Passed)
            {
                toolStripTextBoxTestsFailed.Text = (++_testsFailed).ToString();
            }
            // The plain | evaluates both sides; with 6 entries the run ends after index 5 reports,
            // or sooner after Stop.
            if ((_testIndex == _testsToRun.Count - 1) | _stopTest)
            {
                // Closes the port opened by the Select Tests handler.
                if (ListContainsUsbLoopbackTest())
                {
                    SerialLoopbackTest.CloseSerialPort();
                }
                // Make sure last cell is displayed
                dataGridViewResults.FirstDisplayedScrollingRowIndex = dataGridViewResults.Rows.Count-1;
                // this is called by the last test that was run so stop has
                // already been clicked.
                toolStripButtonStop.Visible = false;
                return;
            }
            // Pre-increment moves to the next entry before it is cloned and started.
            _currentTest = _testsToRun[++_testIndex].Clone();
            _testsRunBS.Add(_currentTest);
            // Make sure last cell is displayed
            dataGridViewResults.FirstDisplayedScrollingRowIndex = dataGridViewResults.Rows.Count - 1;
            // pause a bit to let binding source update before updateing display
            for (int j = 0; j < 50; j++)
            {
                // About 50 ms in total while DoEvents lets the grid take in the new row before the
                // test starts.
                Thread.Sleep(1);
                Application.DoEvents();
            }
            _currentTest.StartTest();

        }

        /// <summary>
        /// Runs every second while the timer is on and always reads _currentTest.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // if a test is running and it is the COM3 test assume that it 
            // crashed so clean things up.
            if ((_currentTest.TimeRemaining <= TimeSpan.Zero) && _currentTest.TestRunning && (_currentTest.TestParameter == "COM3:"))
            {
                // Sends a failing Timeout response for COM3 under the current test's name.
                Messenger.Default.Send(new mvvmTestResponse(_dataService, new Model.Commands.TestResponse(_currentTest.Name, "COM3:", "Timeout", false)));

            }
            dataGridViewResults.Refresh();
            // Make sure last cell is displayed
            dataGridViewResults.FirstDisplayedScrollingRowIndex = dataGridViewResults.Rows.Count - 1;
        }

        public void ResizeUserControl()
        {
            // Skipped when minimized, so the control is not sized from a minimized parent.
            if ((ParentForm.WindowState == FormWindowState.Normal) || (ParentForm.WindowState == FormWindowState.Maximized))
            {
                // Leaves a 10 pixel margin, for example a 800 by 600 client area gives 790 by 590.
                Width = Parent.ClientSize.Width - 10;
                Height = Parent.ClientSize.Height - 10;
            }
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            // Only sets the flag; ResultCallback acts on it when the current test reports.
            _stopTest = true;
        }
    }
}
