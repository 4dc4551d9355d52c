/*
 * Keeps the latest high-voltage and gamma-current values for a panel with a test menu and a
 * scatter graph. A configuration list, taken once per connection, creates one ScalarMeasurement
 * for each matching configuration. Measurement messages then overwrite their Value, and a
 * disconnect clears the flag so the next list replaces them. Picking a test from the menu records
 * the test type and sends the high-voltage configuration back with a one-second update interval.
 * Handlers that touch controls re-post themselves to the UI thread, while the configuration and
 * measurement handlers change only fields.
 */
using System;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Configurations;
using Model.DataService;
using Model.Measurements;
using Model.MvvmMessages;

namespace UserControls
{
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class UserControlHighVoltage : UserControl
    {
        private readonly SentryDataService _dataService;
        /// <summary>
        /// Stays null until a configuration list contains the gamma-current entry.
        /// </summary>
        private ScalarMeasurement _gammaCurrent;
        /// <summary>
        /// Stays null until a configuration list contains the high-voltage entry.
        /// SetHVUpdateInterval checks for this.
        /// </summary>
        private ScalarMeasurement _highVoltage;
        /// <summary>
        /// Set by the Test menu items and read when a SetConfiguration status response comes back.
        /// </summary>
        private TestType _testType = TestType.None;
        private bool _configurationComplete;

        public UserControlHighVoltage(SentryDataService dataService)
        {
            InitializeComponent();
            // Once enabled, the timer ticks every 1000 ms, that is once a second.
            timer1.Interval = 1000;
            _dataService = dataService;

            Messenger.Default.Register<mvvmScalarMeasurement>(this, ProcessMeasurement);
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
            Messenger.Default.Register<mvvmCommandStatusResponse>(this, CommandStatusResponseHandler);
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);
            Messenger.Default.Register<mvvmConnectionMessage>(this, ProcessConnectionMessage);
        }

        private void ProcessConnectionMessage(mvvmConnectionMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmConnectionMessage>(ProcessConnectionMessage), msg);
            }
            else
            {
                if ((msg.Status == mvvmConnectionMessage.ConnectedStatus.Disconnected) ||
                    (msg.Status == mvvmConnectionMessage.ConnectedStatus.NotConnected))
                {
                    // Lets the next configuration list rebuild both measurements. Until then,
                    // measurement messages are dropped.
                    _configurationComplete = false;
                }
            }
        }

        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), msg);
            }
            else
            {
                if (msg.Message == "Resize") ResizeUserControl();
            }
        }

        private void CommandStatusResponseHandler(mvvmCommandStatusResponse msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmCommandStatusResponse>(CommandStatusResponseHandler), msg);
            }
            else
            {
                // Only responses to the SetConfiguration command reach the switch; other command
                // responses are ignored.
                if (msg.Response.Command == "SetConfiguration")
                {
                    switch (_testType)
                    {
                        case TestType.HVTest:
                            break;
                        case TestType.SaturationTest:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            if (!_configurationComplete)
            {
                foreach (var cfg in resp.ConfigurationList)
                {
                    // Matches by name and then casts, so an entry with either name must be a
                    // ScalarMeasurementConfiguration or the cast throws. Other entries are
                    // ignored.
                    if (cfg.Name == ConfigurationDefinition.HighVoltage.Name) _highVoltage = new ScalarMeasurement((ScalarMeasurementConfiguration)cfg);
                    else if (cfg.Name == ConfigurationDefinition.GammaCurrent.Name) _gammaCurrent = new ScalarMeasurement((ScalarMeasurementConfiguration)cfg);
                }
                // Set even when neither name was found, which leaves that field null.
                _configurationComplete = true;
            }
        }

        private void ProcessMeasurement(mvvmScalarMeasurement msg)
        {
            if (!_configurationComplete)
            {
                return;
            }

            // Names other than these two are ignored. The new value replaces the previous one.
            if (msg.Measurement.Name == ConfigurationDefinition.HighVoltage.Name)
            {
                _highVoltage.Value = msg.Measurement.Value;
            }
            else if (msg.Measurement.Name == ConfigurationDefinition.GammaCurrent.Name)
            {
                _gammaCurrent.Value = msg.Measurement.Value;
            }
        }

        private void SetHVUpdateInterval(int seconds)
        {
            // This edits the stored configuration and then sends it, so 1 gives an interval of
            // 00:00:01. Until the configuration list has brought it, nothing is sent.
            if (_highVoltage == null)
            {
                return;
            }
            _highVoltage.Configuration.UpdateIntervalSpan = TimeSpan.FromSeconds(seconds);
            _dataService.SetConfiguration(_highVoltage.Configuration);
        }

        private void SetVoltage(double voltage)
        {
            // Formats with one decimal place in the current culture, so 3 shows as 3.0 and 1.26 as
            // 1.3.
            toolStripTextBoxSetpoint.Text = voltage.ToString("0.0");
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void hVTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The test type is stored before the configuration is sent, so the status response for
            // it is handled under the new type.
            _testType = TestType.HVTest;
            SetHVUpdateInterval(1); // 1 second
        }

        private void saturationTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _testType = TestType.SaturationTest;
            SetHVUpdateInterval(1); // 1 second
        }

        public void ResizeUserControl()
        {
            switch (ParentForm.WindowState)
            {
                case FormWindowState.Normal:
                    break;
                case FormWindowState.Maximized:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// None is the starting value until a Test menu item is chosen.
        /// </summary>
        private enum TestType
        {
            None,
            HVTest,
            SaturationTest
        }
    }
}
