/*
 * Shows scalar measurements in a grid whose rows live in static collections that every instance
 * shares. Messenger messages drive it: a connected or connecting status clears the rows, a
 * configuration list builds one row per allowed scalar configuration and sets
 * ConfigurationComplete, and only after that do single measurements or measurement lists update
 * row values. Handlers reached off the UI thread re-post themselves with BeginInvoke. The static
 * PerformMeasurementTests copies limits into the rows and shows or hides the Min and Max columns
 * through the most recently built instance, and CellFormatting colours cells from those values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model.Configurations;
using Model.Measurements;
using Model.MvvmMessages;

namespace UserControls
{
    public partial class UserControlMeasurements : UserControl
    {
        private readonly Form _parentForm;
        /// <summary>
        /// Rows keyed by name; each entry is the same object held in MeasurementBindingList, so
        /// changing an entry here changes what the grid shows.
        /// </summary>
        private static readonly Dictionary<string, ScalarMeasurement > MeasurementDictionary = new Dictionary<string, ScalarMeasurement>();
        private static readonly Dictionary<string, ScalarMeasurementConfiguration > MeasurementConfigurationDictionary = new Dictionary<string, ScalarMeasurementConfiguration>();
        private static UserControlMeasurements _instance;
        /// <summary>
        /// The grid's data source, filled in configuration order.
        /// </summary>
        private static readonly BindingList<ScalarMeasurement> MeasurementBindingList = new BindingList<ScalarMeasurement>();
        /// <summary>
        /// Times earlier than this count as never sampled: a Time of DateTime.MinValue (year 1)
        /// falls below it and its cells are blanked.
        /// </summary>
        private static readonly DateTime MinDateTime = new DateTime(1000, 1, 1);
        /// <summary>
        /// Gates the measurement handlers; it is set once a configuration list has been applied and
        /// cleared again on connect.
        /// </summary>
        public bool ConfigurationComplete = false;
        private readonly Color _alarmColor = Color.MistyRose;
        private readonly Color _errorColor = Color.Red;
        private readonly Color _normalColor = SystemColors.Window;
        private readonly bool _factoryMode;


        public UserControlMeasurements(Form parentForm, bool factoryMode)
        {
            InitializeComponent();
            // Must be set before the call to PerformMeasurementTests below, which reaches the grid
            // through _instance.
            _instance = this;
            _parentForm = parentForm;
            _factoryMode = factoryMode;
            bindingSourceMeasurements.DataSource = MeasurementBindingList;
            Messenger.Default.Register<mvvmScalarMeasurement>(this, ProcessMeasurement);
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);            
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);
            Messenger.Default.Register<mvvmConnectionMessage>(this, ProcessConnectionMessage);
            Messenger.Default.Register<mvvmGetAllScalarMeasurementsResponse>(this, ProcessMeasurementList);
            // With null limits this only hides the Min and Max columns until tests are enabled.
            UserControlMeasurements.PerformMeasurementTests(false, null);
            _parentForm.FormClosing += ParentFormClosing;

        }

        

        private void ParentFormClosing(object sender, FormClosingEventArgs e)
        {
            // A closing window takes no more messages; a cancelled close keeps them.
            if (!e.Cancel)
            {
                Messenger.Default.Unregister(this);
            }
        }

        private void ProcessConnectionMessage(mvvmConnectionMessage msg)
        {
            // BeginInvoke queues the same call on the UI thread, where InvokeRequired is false and
            // the work runs.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmConnectionMessage>(ProcessConnectionMessage), msg);
                return;
            }
            // A new connection drops every row and reopens configuration, so the next
            // configuration list rebuilds the grid from scratch.
            if (msg.Status == mvvmConnectionMessage.ConnectedStatus.Connected || msg.Status == mvvmConnectionMessage.ConnectedStatus.Connecting)
            {
                MeasurementDictionary.Clear();
                MeasurementConfigurationDictionary.Clear();
                MeasurementBindingList.Clear();
                ConfigurationComplete = false;
            }
        }

        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), msg);
                return;
            }
            // Only the "Resize" text acts; any other sentry message is ignored.
            if (msg.Message == "Resize")
                ResizeUserControl();
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            // Checked before marshalling, so a list arriving after configuration finished is
            // dropped on whichever thread it came from.
            if (ConfigurationComplete)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessConfigurationList), resp);
                return;
            }

            foreach (Configuration cfg in resp.ConfigurationList)
            {
                if (cfg.Type == "ScalarMeasurement")
                {
                    // Factory-only configurations appear only when the control was built in
                    // factory mode.
                    if (cfg.FactoryUseOnly && !_factoryMode)
                        continue;
                    // The rows are shared, so a name already listed, by another instance or by a
                    // list queued before this one, is kept.
                    if (MeasurementDictionary.ContainsKey(cfg.Name))
                        continue;
                    // The cast requires every configuration typed "ScalarMeasurement" to be a
                    // ScalarMeasurementConfiguration, or an InvalidCastException is thrown.
                    ScalarMeasurement measurement = new ScalarMeasurement((ScalarMeasurementConfiguration)cfg);
                    MeasurementDictionary.Add(cfg.Name, measurement);
                    MeasurementBindingList.Add(measurement);
                }
            }
            // Set even when the list held no scalar items, so an empty list still opens the gate
            // for measurements.
            ConfigurationComplete = true;
        }

        private void ProcessMeasurement(mvvmScalarMeasurement msg)
        {
            if (!ConfigurationComplete)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmScalarMeasurement>(ProcessMeasurement), msg);
                return;
            }

            // Measurements whose names were not configured are ignored.
            if (MeasurementDictionary.ContainsKey(msg.Measurement.Name))
            {
                ScalarMeasurement meas = MeasurementDictionary[msg.Measurement.Name];
                meas.Time = msg.Measurement.Time;
                meas.Value = msg.Measurement.Value;
                meas.AlarmActive = msg.Measurement.AlarmActive;
                // ResetBindings(false) makes the grid re-read every row, which also reruns
                // CellFormatting for the new alarm state.
                bindingSourceMeasurements.ResetBindings(false);
            }
        }

        private void ProcessMeasurementList(mvvmGetAllScalarMeasurementsResponse resp)
        {
            if (!ConfigurationComplete)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllScalarMeasurementsResponse>(ProcessMeasurementList), resp);
                return;
            }

            foreach (ScalarMeasurement meas in resp.MeasurementList)
            {
                // Unknown names are skipped; the refresh below runs once per matched item.
                if (!MeasurementDictionary.ContainsKey(meas.Name))
                    continue;
                ScalarMeasurement measurement = MeasurementDictionary[meas.Name];
                measurement.Time = meas.Time;
                measurement.Value = meas.Value;
                measurement.AlarmActive = meas.AlarmActive;
                bindingSourceMeasurements.ResetBindings(false);
            }
        }

        public void ResizeUserControl()
        {
            // While minimized the control keeps its size.
            if (ParentForm.WindowState == FormWindowState.Normal || ParentForm.WindowState == FormWindowState.Maximized)
            {
                Width = ParentForm.ClientSize.Width;
                Height = ParentForm.ClientSize.Height;
            }
        }

        /// <summary>
        /// Applies limits by name, skipping names with no row; null limits leave row limits
        /// unchanged. Column visibility is set either way, and a control must have been constructed
        /// first or _instance is null.
        /// </summary>
        public static void PerformMeasurementTests(bool enable, MeasurementLimits limits)
        {
            if (limits != null)
            {
                foreach (MeasurementLimit lim in limits.LimitsList)
                {
                    if (MeasurementDictionary.ContainsKey(lim.Name))
                    {
                        ScalarMeasurement measurement = MeasurementDictionary[lim.Name];
                        measurement.MinLimit = lim.Min;
                        measurement.MaxLimit = lim.Max;
                        measurement.LimitsEnabled = lim.Enabled;
                    }
                }
            }
            DataGridViewColumnCollection cols = _instance.dataGridViewMeasurement.Columns;
            // Columns are found by the Name given in the designer, "Min" and "Max".
            DataGridViewColumn col = cols["Min"];
            if (col != null) 
                col.Visible = enable;
            col = cols["Max"];
            if (col != null) 
                col.Visible = enable;
        }

        private void dataGridViewMeasurement_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            int columnIndex = e.ColumnIndex;
            DataGridViewRow row = dataGridViewMeasurement.Rows[e.RowIndex];
            ScalarMeasurement meas = (ScalarMeasurement) (row.DataBoundItem);
            // Indexes follow the designer's column order: 0 Name, 1 Time, 2 Value, 3 Min, 4 Max;
            // reordering the columns changes which branch runs.
            if (columnIndex == 1)
            {
                // The cell style's "Not Sampled" applies only to a null Time, so an unsampled but
                // non-null Time is shown blank here instead.
                if (meas.Time < MinDateTime)
                    e.Value = "";
            }
            else if (columnIndex == 2)
            {
                // An unsampled value is blanked and keeps its current background; a sampled one is
                // shaded by its alarm state.
                if (meas.Time < MinDateTime)
                    e.Value = "";
                else
                    e.CellStyle.BackColor = meas.AlarmActive ? _alarmColor : _normalColor;
            }
            else if (e.ColumnIndex == 3)
            {
                // For example MinLimit 5 and Min 4.2 with limits enabled gives red; with limits
                // disabled the cell stays normal.
                if (meas.Min < meas.MinLimit && meas.LimitsEnabled)
                {
                    e.CellStyle.BackColor = _errorColor;
                }
                else
                {
                    e.CellStyle.BackColor = _normalColor;
                }
            }
            else if (e.ColumnIndex == 4)
            {
                // For example MaxLimit 10 and Max 10.5 with limits enabled gives red; a Max equal
                // to the limit stays normal.
                if (meas.Max > meas.MaxLimit && meas.LimitsEnabled)
                {
                    e.CellStyle.BackColor = _errorColor;
                }
                else
                {
                    e.CellStyle.BackColor = _normalColor;
                }
            }
        }
    }
}
