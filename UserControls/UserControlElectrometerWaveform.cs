/*
 * Shows the X1 and X10 electrometer waveforms in two child UserControlWaveform panels and drives
 * acquisition from the toolbars. Messenger messages arrive on any thread and are re-posted to the
 * UI thread with BeginInvoke before they touch controls. Configuration state first arrives as a
 * full event list, and after the electrometer ID response later changes come as single state
 * updates; both are routed by state name through a handler dictionary. New waveform data is only
 * stored when it arrives, and it is processed and plotted when the ElectrometerUpdate state fires,
 * which also produces the X10/X1 dV/dT ratio and its running average.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using NationalInstruments.UI;

using Model;
using Model.DataService;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;
using Model.MvvmMessages;
using Model.Configurations;

using GalaSoft.MvvmLight.Messaging;
using CommonLibrary;

using GPIB;

namespace UserControls
{
    public partial class UserControlElectrometerWaveform : UserControl
    {
        /// <summary>
        /// Toggled by EnableLogging and pushed to both child controls; while true, a FormClosing
        /// message flushes both waveforms.
        /// </summary>
        bool m_LogEnable;
        /// <summary>
        /// Tracks the Continuous button's two states so one click starts the trigger and the next
        /// one stops it.
        /// </summary>
        bool m_ContinousTriggerActive;

        SentryDataService m_DataService;

        public static UserControlElectrometerWaveform Instance;

        /// <summary>
        /// Maps a sentinel state name to its handler; filled once by SetupDictionary and used by
        /// both ProcessEventStateList and EventUpdateEvent.
        /// </summary>
        private Dictionary<string, Action<SentinelState>> EventHandlerDictionary = new Dictionary<string, Action<SentinelState>>();

        /// <summary>
        /// Static, so it is shared by every instance; set by the gain combo handler and shown in
        /// the gain box at construction.
        /// </summary>
        private static ElectometerOutputGain ElectrometerGain = ElectometerOutputGain.GainX1;

        string m_Gain;

        /// <summary>
        /// Static like ElectrometerGain; the range combo handler writes it and the constructor
        /// shows its name.
        /// </summary>
        private static AcquisitionRangeState Range = AcquisitionRangeState.RangeLow;

        string m_Range;

        string m_RangeMode;

        /// <summary>
        /// Latest X10/X1 dV/dT ratio and the running sum, count and mean built from it;
        /// ClearStatistics resets the sum and count only.
        /// </summary>
        double m_dVdT_X10_X1Ratio = 0;
        double m_dVdT_X10_X1RatioSum = 0d;
        double m_dVdT_X10_X1RatioCount = 0;
        double m_dVdT_X10_X1RatioAvg = 0;

        private List<ElectrometerWaveform> m_X1WaveformList = new List<ElectrometerWaveform>();

        private List<ElectrometerWaveform> m_X10WaveformList = new List<ElectrometerWaveform>();

        /// <summary>
        /// Set by the Reset Stats button and consumed on the next ElectrometerUpdate, so the clear
        /// runs on the UI thread between updates.
        /// </summary>
        bool m_ResetStatsRequested;
        /// <summary>
        /// Set when the output current changes; together with m_UpdatesSinceCurrentChanged it holds
        /// off statistics for two updates.
        /// </summary>
        bool m_CurrentChanged;

        /// <summary>
        /// Set by the ConfigurationComplete message; until then range mode selections are not sent
        /// to the data service.
        /// </summary>
        bool m_FormLoaded;

        int m_UpdatesSinceCurrentChanged = 0;

        private double m_CurrentOutputCurrent;

        bool m_LoggingEnabled;

        /// <summary>
        /// Set by the electrometer ID response and used as the switch between the one-shot event
        /// list and the live state updates.
        /// </summary>
        bool m_ConfigurationComplete;

        /// <summary>
        /// Once set, HandleElectrometerUpdate ignores all further updates.
        /// </summary>
        bool m_FormClosing;

        private UserControlWaveform m_UCX1Waveform;
        private UserControlWaveform m_UCX10Waveform;

        public UserControlElectrometerWaveform(SentryDataService dataService)
        {
            InitializeComponent();

            m_DataService = dataService;
            // The static Instance always refers to the most recently constructed control.
            Instance = this;

            // The gain box first selects its first item and then shows the name of the static
            // default gain as text.
            toolStripComboBoxGain1.SelectedIndex = 0;
            toolStripComboBoxGain1.Text = ElectrometerGain.ToString();

            toolStripComboBoxRange1.Text = Range.ToString();

            SetupDictionary();

            Messenger.Default.Register<mvvmWaveformMeasurement>(this, HandleWaveformMeasurementUpdate);
            Messenger.Default.Register<mvvmSentinelState>(this, EventUpdateEvent);
            Messenger.Default.Register<mvvmGetAllEventsResponse>(this, ProcessEventStateList);
            Messenger.Default.Register<InputCurrentChangedMessage>(this, HandleInputCurrentChangedEvent);
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);
            Messenger.Default.Register<mvvmGetElectrometerIdResponse>(this, ProcessElectrometerID);

            m_UCX1Waveform = new UserControlWaveform("X1Waveform", EventStates.X1Waveform);
            m_UCX1Waveform.Dock = DockStyle.Fill;

            m_UCX10Waveform = new UserControlWaveform("X10Waveform", EventStates.X10Waveform);
            m_UCX10Waveform.Dock = DockStyle.Fill;

            splitContainerPlots.Panel1.Controls.Add(m_UCX1Waveform);
            splitContainerPlots.Panel2.Controls.Add(m_UCX10Waveform);

            // Needs both child controls, so it has to stay after they are created or it would
            // dereference null.
            ClearStatistics();
        }

        /// <summary>
        /// Handles plain text notifications from the rest of the program; each message name is
        /// acted on by at most one branch.
        /// </summary>
        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), msg);
                return;
            }

            if (msg.Message == "ConfigurationComplete")
            {
                m_FormLoaded = true;
                return;
            }

            // FormClosing is only acted on while logging is on: both waveforms are written,
            // logging is turned off and further updates are blocked.
            if (m_LogEnable && msg.Message == "FormClosing")
            {
                m_FormClosing = true;
                m_UCX1Waveform.WriteWaveform();
                m_UCX10Waveform.WriteWaveform();
                m_LogEnable = false;
                return;
            }

            if (msg.Message == "Resize")
            {
                ResizeUserControl();
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so this may only run once, which the
        /// constructor ensures.
        /// </summary>
        private void SetupDictionary()
        {
            EventHandlerDictionary.Add(ConfigurationDefinition.ElectrometerRangeMode.Name, HandleElectrometerRangeModeEvent);
            EventHandlerDictionary.Add(ConfigurationDefinition.ElectrometerRange.Name, HandleElectrometerRangeEvent);
            EventHandlerDictionary.Add(ConfigurationDefinition.ElectrometerGain.Name, HandleElectrometerGainChange);
            EventHandlerDictionary.Add(ConfigurationDefinition.ElectrometerUpdate.Name, HandleElectrometerUpdate);
        }

        private void ProcessElectrometerID(mvvmGetElectrometerIdResponse id)
        {
            m_ConfigurationComplete = true;
        }

        /// <summary>
        /// Ignored until configuration is complete; afterwards it shows the new current, hands it
        /// to both children and starts the two-update hold-off.
        /// </summary>
        private void HandleInputCurrentChangedEvent(InputCurrentChangedMessage msg)
        {
            if(!m_ConfigurationComplete)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<InputCurrentChangedMessage>(HandleInputCurrentChangedEvent), msg);
                return;
            }

            // With this format, -2.2e-12 is shown as -2.2e-12.
            toolStripTextBoxCurrentOutput.Text = msg.Value.ToString("0.0e00");
            m_UCX1Waveform.m_CurrentOutputCurrent = m_UCX10Waveform.m_CurrentOutputCurrent = msg.Value;

            m_CurrentChanged = true;

            ClearStatistics();
        }

        /// <summary>
        /// Only used during startup: once the electrometer ID has arrived, later event lists are
        /// ignored. Names without an entry in the dictionary are skipped.
        /// </summary>
        private void ProcessEventStateList(mvvmGetAllEventsResponse resp)
        {
            if(m_ConfigurationComplete)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllEventsResponse>(ProcessEventStateList), resp);
                return;
            }

            string name;

            foreach (SentinelState state in resp.EventList)
            {
                name = state.Name;

                if(state.Name == ConfigurationDefinition.ElectrometerRange.Name)
                {
                    HandleElectrometerRangeEvent(state);
                }

                if (EventHandlerDictionary.ContainsKey(name))
                {
                    EventHandlerDictionary[name](state);
                }
            }
        }

        /// <summary>
        /// "RangeLow" selects Low and sets the shared waveform range to low. "RangeHigh" selects
        /// High. Any other text selects the third item, Over, and the shared range becomes high.
        /// </summary>
        private void HandleElectrometerRangeEvent(SentinelState state)
        {
            m_Range = state.CurrentState;
            UserControlWaveform.Range = m_Range == "RangeLow" ? AcquisitionRangeState.RangeLow : AcquisitionRangeState.RangeHigh;

            if (m_Range == "RangeLow")
            {
                toolStripComboBoxRange1.SelectedIndex = 0;
            }
            else if (m_Range == "RangeHigh")
            {
                toolStripComboBoxRange1.SelectedIndex = 1;
            }
            else
            {
                toolStripComboBoxRange1.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Copies the mode text to both children and to the range mode box; while m_FormLoaded is
        /// set, that selection change is sent back to the data service by the combo handler.
        /// </summary>
        private void HandleElectrometerRangeModeEvent(SentinelState state)
        {
            m_RangeMode = state.CurrentState;
            m_UCX1Waveform.RangeMode = m_UCX10Waveform.RangeMode = m_RangeMode;

            toolStripComboBoxRangeMode.SelectedItem = state.CurrentState;
        }

        /// <summary>
        /// "GainX1" and "GainX10" select X1 and X10; any other text selects Unknown.
        /// </summary>
        private void HandleElectrometerGainChange(SentinelState state)
        {
            m_Gain = state.CurrentState;

            if (m_Gain == "GainX1")
            {
                toolStripComboBoxGain1.SelectedIndex = 0;
            }
            else if (m_Gain == "GainX10")
            {
                toolStripComboBoxGain1.SelectedIndex = 1;
            }
            else
            {
                toolStripComboBoxGain1.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// Live state changes after configuration, marshalled to the UI thread and dispatched by
        /// name; unknown names are ignored.
        /// </summary>
        private void EventUpdateEvent(mvvmSentinelState evnt)
        {
            if (!m_ConfigurationComplete)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentinelState>(EventUpdateEvent), evnt);
                return;
            }

            if (EventHandlerDictionary.ContainsKey(evnt.State.Name))
            {
                EventHandlerDictionary[evnt.State.Name](evnt.State);
            }
        }

        /// <summary>
        /// Resets both children's statistics, blanks the ratio boxes and zeroes the ratio sum and
        /// count; the stored average keeps its last value.
        /// </summary>
        private void ClearStatistics()
        {
            m_UCX1Waveform.ClearStatistics();
            m_UCX10Waveform.ClearStatistics();

            toolStripTextBoxX10X1.Text = "";
            toolStripTextBoxX10X1RatioAvg.Text = "";
            m_dVdT_X10_X1RatioSum = 0d;
            m_dVdT_X10_X1RatioCount = 0;
        }

        /// <summary>
        /// The ratio is taken only when the X10 waveform has more than two samples and the X1 slope
        /// is nonzero, so the division never uses a zero divisor. For example, slopes of 0.5 and
        /// 0.05 give 10.000; after a second ratio of 9.8 the average is 19.8 / 2 = 9.900.
        /// </summary>
        private void ComputeX10X1Ratio()
        {
            if (m_UCX10Waveform.Waveform.Count > 2 && m_UCX1Waveform._dVdT != 0)
            {
                m_dVdT_X10_X1Ratio = m_UCX10Waveform._dVdT / m_UCX1Waveform._dVdT;

                m_dVdT_X10_X1RatioSum += m_dVdT_X10_X1Ratio;
                m_dVdT_X10_X1RatioCount++;
                m_dVdT_X10_X1RatioAvg = m_dVdT_X10_X1RatioSum / m_dVdT_X10_X1RatioCount;

                toolStripTextBoxX10X1.Text = m_dVdT_X10_X1Ratio.ToString("0.000");
                toolStripTextBoxX10X1RatioAvg.Text = m_dVdT_X10_X1RatioAvg.ToString("0.000");
            }
            else
            {
                toolStripTextBoxX10X1.Text = "----";

                // The average box is only changed here before any ratio has been counted;
                // otherwise it keeps showing the last valid average.
                if (m_dVdT_X10_X1RatioCount == 0)
                {
                    toolStripTextBoxX10X1RatioAvg.Text = m_dVdT_X10_X1RatioAvg.ToString("----");
                }
            }
        }


        /// <summary>
        /// Only stores the waveform in the child whose name matches; other measurement names are
        /// dropped. Nothing is drawn until the next ElectrometerUpdate.
        /// </summary>
        private void HandleWaveformMeasurementUpdate(mvvmWaveformMeasurement meas)
        {
            if (meas.Measurement.Name == ConfigurationDefinition.X1Waveform.Name)
            {
                m_UCX1Waveform.Waveform = meas.Measurement.Waveform;
            }
            else if (meas.Measurement.Name == ConfigurationDefinition.X10Waveform.Name)
            {
                m_UCX10Waveform.Waveform = meas.Measurement.Waveform;
            }
        }

        /// <summary>
        /// Does nothing until both children hold a waveform. Each call handles a pending reset
        /// first and then either counts down the current change hold-off or updates both waveforms
        /// and the ratio; both paths replot.
        /// </summary>
        private void HandleElectrometerUpdate(SentinelState state)
        {
            if (m_UCX1Waveform.Waveform == null || m_UCX10Waveform.Waveform == null || m_FormClosing)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                BeginInvoke(new Action<SentinelState>(HandleElectrometerUpdate), state);
                return;
            }

            if(m_ResetStatsRequested)
            {
                ClearStatistics();
                m_ResetStatsRequested = false;
            }

            if(m_CurrentChanged)
            {
                // This prevents one waveform being computed
                // in Event Handler Stats. Without this the current
                // value change caused waveform to disappear for
                // a second than then the stats restart

                m_UpdatesSinceCurrentChanged++;

                // Trace: the change sets the flag; update one makes the count 1; update two clears
                // the statistics and resets the flag and count; update three computes again.
                if (m_UpdatesSinceCurrentChanged == 2)
                {
                    ClearStatistics();
                    m_CurrentChanged = false;
                    m_UpdatesSinceCurrentChanged = 0;
                }
            }
            else
            {
                m_UCX1Waveform.UpdateWaveform();
                m_UCX10Waveform.UpdateWaveform();
                ComputeX10X1Ratio();
            }

            PlotWaveforms();
        }

        /// <summary>
        /// The HV box always shows the X1 waveform's HV value, and both plots share one time span.
        /// </summary>
        private void PlotWaveforms()
        {
            toolStripTextBoxHV.Text = m_UCX1Waveform.Waveform.HV.ToString("0.0");

            double maxTime;

            // The span is the configured acquisition time plus 0.1, rounded by Round with a 0.2
            // step; an acquisition time of 1.0 gives 1.1 before rounding.
            maxTime = (ElectrometerState.Configuration.AcquisitionTime + 0.1).Round(0.2);

            m_UCX1Waveform.PlotWaveform(maxTime);
            m_UCX10Waveform.PlotWaveform(maxTime);
        }

        /// <summary>
        /// Sets a range that is symmetric about zero, using the largest magnitude among the non-NaN
        /// samples. For data from -3 to 7, 7 is passed to RoundToDecade and the axis spans minus to
        /// plus that value.
        /// </summary>
        private void ScaleYAxisBipolar(double[] YData, YAxis yAxes)
        {
            double maxValue = double.MinValue;
            double minValue = double.MaxValue;

            for (int i = 0; i < YData.Length; i++)
            {
                if (!double.IsNaN(YData[i]))
                {
                    if (YData[i] > maxValue)
                    {
                        maxValue = YData[i];
                    }

                    if (YData[i] < minValue)
                    {
                        minValue = YData[i];
                    }
                }
            }

            double autoScaleMax = Math.Max(Math.Abs(maxValue), Math.Abs(minValue)).RoundToDecade();

            yAxes.Range = new NationalInstruments.UI.Range(-autoScaleMax, autoScaleMax);
        }

        /// <summary>
        /// Fills the parent's client area unless the parent form is minimized.
        /// </summary>
        public void ResizeUserControl()
        {
            if (this.ParentForm.WindowState == FormWindowState.Normal || this.ParentForm.WindowState == FormWindowState.Maximized)
            {
                this.Width = this.Parent.ClientSize.Width;
                this.Height = this.Parent.ClientSize.Height;
            }
        }

        /// <summary>
        /// In Zero mode the current traces are hidden and the voltage axes are left alone; in any
        /// other mode the current traces are shown and both voltage axes go back to 0 to 4.
        /// </summary>
        private void SetupUIElements()
        {
            if (m_RangeMode == "Zero")
            {
                scatterPlotCurrentX1.Visible = false;
                scatterPlotCurrentX10.Visible = false;
            }
            else
            {
                scatterPlotCurrentX1.Visible = true;
                scatterPlotCurrentX10.Visible = true;
                yAxisVoltageX1.Range = new NationalInstruments.UI.Range(0, 4);
                yAxisVoltageX10.Range = new NationalInstruments.UI.Range(0, 4);
            }
        }

        private void toolStripButtonSingleTrigger_Click(object sender, EventArgs e)
        {
            SetupUIElements();
            m_DataService.SendWaveformTrigger(WaveformTriggerMode.Single);
        }

        /// <summary>
        /// Starting a run prepares the plots, requests continuous triggering and disables Single;
        /// stopping it sends Disable and restores both buttons.
        /// </summary>
        private void toolStripButtonContinous_Click(object sender, EventArgs e)
        {
            if (m_ContinousTriggerActive)
            {
                m_DataService.SendWaveformTrigger(WaveformTriggerMode.Disable);
                toolStripButtonContinous.Text = "Continuous";
                toolStripButtonSingleTrigger.Enabled = true;
                m_ContinousTriggerActive = false;
            }
            else
            {
                SetupUIElements();
                m_DataService.SendWaveformTrigger(WaveformTriggerMode.Continuous);
                toolStripButtonContinous.Text = "Stop Waveform";
                toolStripButtonSingleTrigger.Enabled = false;
                m_ContinousTriggerActive = true;
            }
        }

        /// <summary>
        /// Turning logging off writes both children's waveforms before the flag is cleared. The
        /// final line keeps both children in step with the toggle in either direction.
        /// </summary>
        public void EnableLogging()
        {
            if (m_LogEnable)
            {
                m_UCX1Waveform.WriteWaveform();
                m_UCX10Waveform.WriteWaveform();

                m_LogEnable = false;
                logDataToolStripMenuItem.Text = "Log Waveforms";
            }
            else
            {
                m_LogEnable = true;
                logDataToolStripMenuItem.Text = "Stop Logging";
            }
            m_UCX1Waveform.LogEnable = m_UCX10Waveform.LogEnable = m_LogEnable;
        }

        /// <summary>
        /// Only "X10" selects the X10 gain; X1, Unknown and any other text all give X1.
        /// </summary>
        private void toolStripComboBoxGain1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(toolStripComboBoxGain1.Text == "X10")
            {
                ElectrometerGain = ElectometerOutputGain.GainX10;
            }
            else
            {
                ElectrometerGain = ElectometerOutputGain.GainX1;
            }
        }
        
        /// <summary>
        /// Only "Low" selects the low range; High, Over and Unknown all map to the high range.
        /// </summary>
        private void toolStripComboBoxRange1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (toolStripComboBoxRange1.Text == "Low")
            {
                Range = AcquisitionRangeState.RangeLow;
            }
            else
            {
                Range = AcquisitionRangeState.RangeHigh;
            }
        }

        /// <summary>
        /// Accepts zero and negative values greater than -1e-5. For example -2.2e-12 passes, while
        /// -1e-5 and any positive value fail.
        /// </summary>
        private bool IsCurrentValid(double current)
        {
            return (current > -0.00001 && current <= 0);
        }

        /// <summary>
        /// A value that does not parse or falls outside IsCurrentValid stops here with a message
        /// box. When the device cannot be opened, nothing is output and no change message is sent.
        /// </summary>
        private void toolStripButtonSetCurrent_Click(object sender, EventArgs e)
        {
            double current;

            bool ok = double.TryParse(toolStripTextBoxCurrentOutput.Text, out current);

            if (!ok || !IsCurrentValid(current))
            {
                MessageBox.Show("Invalid Current Entered");
                return;
            }

            m_CurrentOutputCurrent = current;

            Keithley263 k263 = Keithley263.OpenDevice(0, 8, "0901395", true);

            if (k263 != null)
            {
                k263.OutputCurrent(current);

                // This control is also registered for this message, so sending it updates the
                // current box and children and starts the statistics hold-off.
                Messenger.Default.Send<InputCurrentChangedMessage>(new InputCurrentChangedMessage(current));
            }
        }

        private void toolStripButtonResetStats_Click(object sender, EventArgs e)
        {
            m_ResetStatsRequested = true;
        }

        private void logDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The check mark is set to the state logging will be in after the toggle.
            logDataToolStripMenuItem.Checked = !m_LogEnable;
            EnableLogging();
        }

        /// <summary>
        /// Until ConfigurationComplete arrives, selection changes, including those made by
        /// HandleElectrometerRangeModeEvent, are not sent to the data service.
        /// </summary>
        private void toolStripComboBoxRangeMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string mode = (string)toolStripComboBoxRangeMode.SelectedItem;

            if (m_FormLoaded)
            {
                m_DataService.SetState(ConfigurationDefinition.ElectrometerRangeMode.Name, mode);
            }
        }

        /// <summary>
        /// The HV settings are sent only when the dialog closes with OK; the last argument is
        /// always 0.
        /// </summary>
        private void toolStripButtonSetHV_Click(object sender, EventArgs e)
        {
            FormHvControl frmHVControl = new FormHvControl();

            if (frmHVControl.ShowDialog() == DialogResult.OK)
            {
                m_DataService.SetHighVoltageControl(frmHVControl.ControlMethod, frmHVControl.Setpoint, frmHVControl.Slope, 0d);
            }
            frmHVControl.Dispose();
        }

        /// <summary>
        /// Opens the axis range dialog on the X1 voltage plot's Y axis, so the dialog edits that
        /// axis itself.
        /// </summary>
        private void toolStripButtonYAxisX1_Click(object sender, EventArgs e)
        {
            FormYAxisRange formYAxis = new FormYAxisRange((YAxisScaled)scatterPlotVoltageX1.YAxis);

            formYAxis.ShowDialog();
            formYAxis.Dispose();
        }

        private void toolStripButtonYAxisX10_Click(object sender, EventArgs e)
        {
            FormYAxisRange formYAxis = new FormYAxisRange((YAxisScaled)scatterPlotVoltageX10.YAxis);

            formYAxis.ShowDialog();
            formYAxis.Dispose();
        }

        /// <summary>
        /// Builds tab-separated text: the gain label, a header row, then one row per sample with
        /// time and voltage to four decimals and current in exponent form. The text replaces the
        /// clipboard contents.
        /// </summary>
        public void CopyDataToClipboard(ElectrometerWaveform waveform, string strGain)
        {
            StringBuilder clipText = new StringBuilder();

            clipText.AppendFormat(strGain + "\n");
            clipText.AppendFormat("Time\tVoltage\tCurrent\n");
            
            for (int iLoop = 0; iLoop < waveform.Count; iLoop++)
            {
                clipText.AppendFormat("{0:0.0000}\t{1:0.0000}\t{2:0.0000e00}\n", waveform.SampleTime[iLoop], waveform.VoltageData[iLoop], waveform.CurrentData[iLoop]);
            }

            Clipboard.SetText(clipText.ToString(), TextDataFormat.UnicodeText); 
        }
    }
}
