/*
 * Runs a stepped current test. Start reads the settle time, the readings per step and either a
 * comma list of input currents or, for a leakage test, a single 0 A step. StartStep sets the
 * source when the Keithley flag is on and starts the settle timer. When the timer fires, the
 * control switches to Averaging. GammaCurrent readings from the messenger then go into the
 * accumulator until the count is reached, which adds a grid row and starts the next step or ends
 * the test. Gain and range arrive in sentinel state messages and are held in fields until each row
 * copies them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using GPIB;
using Model.Configurations;
using Model.DataService;
using Model.Events;
using Model.MvvmMessages;
using SerialTestDevices;

namespace UserControls
{
    /// <summary>
    /// The electrometer test bench: each step sources an input current (Keithley 263), waits the
    /// settle time, averages the next GammaCurrent readings and adds a row to the grid.
    /// </summary>
    public class UserControlElectrometerTest : UserControl
    {
        /// <summary>
        /// Only read here: when null, the Fluke column is hidden and no meter is opened.
        /// </summary>
        public static string FlukeComPortName;
        /// <summary>
        /// When false, steps are still timed and averaged, but no source current is set and no
        /// input-current message is sent.
        /// </summary>
        public static bool KeithleyConnected;

        /// <summary>
        /// Static, so an open meter is shared by every instance; it is only opened while still
        /// null, so a failed open is tried again on the next Start.
        /// </summary>
        private static FlukeMeter _meter;
        /// <summary>
        /// Input currents in amps, one per step, boxed as doubles; StartStep casts the current
        /// entry back to double.
        /// </summary>
        private readonly BackAndForthList<object> _steps = new BackAndForthList<object>();
        private readonly Accumulator _accumulator = new Accumulator();
        /// <summary>
        /// Readings are only accumulated in Averaging; in Idle and WaitingToSettle they are
        /// dropped.
        /// </summary>
        private TestState _state = TestState.Idle;
        private double _inputCurrent;
        private int _step;
        /// <summary>
        /// Readings counted in the current step, reset when the settle timer fires.
        /// </summary>
        private int _readingsTaken;
        private int _readingsPerStep;
        private string _gain;
        private string _range;

        public UserControlElectrometerTest(SentryDataService dataService, string name)
        {
            InitializeComponent();
            Name = name;
            toolStripComboBoxTestType.Items.AddRange(new object[] { TestType.LinearityTest, TestType.LeakageTest });
            toolStripComboBoxTestType.SelectedIndex = 0;
            Fluke.Visible = FlukeComPortName != null;
            // Messages may come on any thread; ProcessMeasurement moves to the UI thread itself,
            // while the gain and range handlers only set fields.
            Messenger.Default.Register<mvvmScalarMeasurement>(this, ProcessMeasurement);
            Messenger.Default.Register<mvvmSentinelState>(this, ProcessEvent);
            Messenger.Default.Register<mvvmGetAllEventsResponse>(this, ProcessEventList);
        }

        private void ProcessEventList(mvvmGetAllEventsResponse resp)
        {
            resp.EventList.ForEach(SetGainOrRange);
        }

        private void ProcessEvent(mvvmSentinelState evnt)
        {
            SetGainOrRange(evnt.State);
        }

        // Only fields are set here, so this runs on the sender's thread.
        private void SetGainOrRange(SentinelState state)
        {
            if (state.Name == ConfigurationDefinition.ElectrometerGain.Name)
            {
                _gain = state.CurrentState;
            }
            else if (state.Name == ConfigurationDefinition.ElectrometerRange.Name)
            {
                _range = state.CurrentState;
            }
        }

        private void toolStripButtonStart_Click(object sender, EventArgs e)
        {
            double settle;
            // _readingsPerStep is parsed straight into the field, so it is reread on every Start;
            // settle below 1 ms is rejected so the timer interval set later is not zero.
            if (!double.TryParse(toolStripTextBoxSettle.Text, out settle) || settle < 0.001 || !int.TryParse(toolStripTextBoxReadings.Text, out _readingsPerStep) || _readingsPerStep < 1)
            {
                MessageBox.Show("Invalid settle time or number of readings");
                return;
            }
            _steps.Clear();
            // A leakage test is one step at 0 A, and the currents box is ignored.
            if ((TestType)toolStripComboBoxTestType.SelectedItem == TestType.LeakageTest)
            {
                _steps.Add(0d);
            }
            else
            {
                // Spaces around a number pass TryParse, but an empty entry such as a trailing
                // comma fails and aborts before any test state changes.
                foreach (string text in toolStripTextBoxCurrents.Text.Split(','))
                {
                    double current;
                    if (!double.TryParse(text, out current))
                    {
                        MessageBox.Show("Invalid input current: " + text);
                        return;
                    }
                    _steps.Add(current);
                }
            }
            // A failed open only warns; the test still runs and the Fluke cells stay empty.
            if (FlukeComPortName != null && _meter == null)
            {
                _meter = FlukeMeter.CreateMeter(FlukeComPortName, DMMType.Dmm289);
                if (_meter == null)
                {
                    MessageBox.Show("Unable to open the Fluke meter on " + FlukeComPortName);
                }
            }
            // The settle time is in seconds, so the default "10" gives 10000 ms.
            settleTimer.Interval = (int)(settle * 1000);
            dataGridViewResults.Rows.Clear();
            toolStripButtonStart.Enabled = false;
            toolStripButtonStop.Enabled = true;
            // StartStep increments before the status text uses it, so the first step shows as 1.
            _step = 0;
            // StartStep reads the list's current entry, so the list is moved to its first entry
            // first.
            _steps.GetFirst();
            StartStep();
        }

        private void StartStep()
        {
            _inputCurrent = (double)_steps.Current;
            _step++;
            if (KeithleyConnected)
            {
                // The device is opened again on every step; if it can't be opened, the test stops
                // before the timer starts.
                Keithley263 k263 = Keithley263.OpenDevice(0, 8, "0901395", true);
                if (k263 == null)
                {
                    StopTest();
                    MessageBox.Show("Unable to open the Keithley 263");
                    return;
                }
                // 0 A is sent as is: the spline would extrapolate it to a small positive current.
                k263.OutputCurrent(Keithley263.ApplyCorrection && _inputCurrent != 0 ? Keithley263.AdjustedValueSpline(_inputCurrent) : _inputCurrent);
                Messenger.Default.Send(new InputCurrentChangedMessage(_inputCurrent));
            }
            SetState(TestState.WaitingToSettle);
            // The timer fires once per step, because its Tick handler stops it.
            settleTimer.Start();
        }

        private void settleTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the tick fires only once per step.
            settleTimer.Stop();
            // Accumulation starts only after settling; readings that arrived earlier were dropped
            // by the state check.
            _accumulator.StartIntegrator();
            _readingsTaken = 0;
            SetState(TestState.Averaging);
        }

        /// <summary>
        /// The name is checked before marshalling, so other measurements cost no UI-thread invoke.
        /// </summary>
        private void ProcessMeasurement(mvvmScalarMeasurement msg)
        {
            if (msg.Measurement.Name != ConfigurationDefinition.GammaCurrent.Name)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmScalarMeasurement>(ProcessMeasurement), msg);
                return;
            }
            // The state is checked on the UI thread, after marshalling, since Stop may have run
            // meanwhile.
            if (_state != TestState.Averaging)
            {
                return;
            }
            _accumulator.Add(msg.Measurement.Value);
            // With 10 readings per step, the tenth reading completes the step.
            if (++_readingsTaken < _readingsPerStep)
            {
                return;
            }

            TestRecord record = new TestRecord();
            record.Time = DateTime.Now;
            record.InputCurrent = _inputCurrent;
            record.MeasuredCurrent = _accumulator.Average;
            // No error at 0 A (leakage): the row shows the measured current alone.
            if (_inputCurrent != 0)
            {
                // For example, an input of -1e-12 A measured as -1.05e-12 A gives (-0.05e-12 /
                // -1e-12) * 100 = 5 %.
                record.PercentError = (record.MeasuredCurrent - _inputCurrent) / _inputCurrent * 100;
            }
            record.Gain = _gain;
            record.Range = _range;
            // The Fluke is read synchronously on the UI thread at the end of each step, and its
            // value goes into the last column.
            dataGridViewResults.Rows.Add(record.Time, record.InputCurrent, record.MeasuredCurrent, _inputCurrent != 0 ? (object)record.PercentError : null, record.Gain, record.Range, _meter != null ? (object)_meter.Measure() : null);
            // Scrolls to the newest row.
            dataGridViewResults.FirstDisplayedScrollingRowIndex = dataGridViewResults.Rows.Count - 1;

            // After the last step, the test ends instead of moving on.
            if (_steps.WasLast)
            {
                StopTest();
                return;
            }
            _steps.GetNext();
            StartStep();
        }

        /// <summary>
        /// Cancels any settle in progress, and the Idle state makes any later readings be ignored.
        /// </summary>
        private void StopTest()
        {
            settleTimer.Stop();
            SetState(TestState.Idle);
            toolStripButtonStart.Enabled = true;
            toolStripButtonStop.Enabled = false;
        }

        private void SetState(TestState state)
        {
            _state = state;
            // For example, "Averaging  step 2 of 3".
            toolStripLabelState.Text = state == TestState.Idle ? "Idle" : string.Format("{0}  step {1} of {2}", state, _step, _steps.Count);
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            StopTest();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripComboBox toolStripComboBoxTestType;
        private ToolStripTextBox toolStripTextBoxCurrents;
        private ToolStripTextBox toolStripTextBoxSettle;
        private ToolStripTextBox toolStripTextBoxReadings;
        private ToolStripButton toolStripButtonStart;
        private ToolStripButton toolStripButtonStop;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripLabelState;
        private DataGridView dataGridViewResults;
        private DataGridViewTextBoxColumn Fluke;
        private Timer settleTimer;

        private void InitializeComponent()
        {
            components = new Container();
            toolStrip1 = new ToolStrip();
            toolStripComboBoxTestType = new ToolStripComboBox();
            toolStripTextBoxCurrents = new ToolStripTextBox();
            toolStripTextBoxSettle = new ToolStripTextBox();
            toolStripTextBoxReadings = new ToolStripTextBox();
            toolStripButtonStart = new ToolStripButton();
            toolStripButtonStop = new ToolStripButton();
            statusStrip1 = new StatusStrip();
            toolStripLabelState = new ToolStripStatusLabel();
            dataGridViewResults = new DataGridView();
            Fluke = new DataGridViewTextBoxColumn();
            settleTimer = new Timer(components);
            ((ISupportInitialize)dataGridViewResults).BeginInit();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] {
            new ToolStripLabel("Test"),
            toolStripComboBoxTestType,
            new ToolStripLabel("Input Currents (A)"),
            toolStripTextBoxCurrents,
            new ToolStripLabel("Settle (s)"),
            toolStripTextBoxSettle,
            new ToolStripLabel("Readings"),
            toolStripTextBoxReadings,
            toolStripButtonStart,
            toolStripButtonStop});
            toolStripComboBoxTestType.DropDownStyle = ComboBoxStyle.DropDownList;
            toolStripComboBoxTestType.Size = new System.Drawing.Size(130, 27);
            // Mono sizes a tool strip text box to its text, down to nothing when it is empty.
            toolStripTextBoxCurrents.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            toolStripTextBoxCurrents.Size = new System.Drawing.Size(200, 27);
            toolStripTextBoxCurrents.Text = "-1e-12,-1e-11";
            toolStripTextBoxSettle.TextBox.MinimumSize = new System.Drawing.Size(40, 0);
            toolStripTextBoxSettle.Size = new System.Drawing.Size(40, 27);
            toolStripTextBoxSettle.Text = "10";
            toolStripTextBoxReadings.TextBox.MinimumSize = new System.Drawing.Size(40, 0);
            toolStripTextBoxReadings.Size = new System.Drawing.Size(40, 27);
            toolStripTextBoxReadings.Text = "10";
            toolStripButtonStart.Text = "Start";
            toolStripButtonStart.Click += new EventHandler(toolStripButtonStart_Click);
            toolStripButtonStop.Text = "Stop";
            toolStripButtonStop.Enabled = false;
            toolStripButtonStop.Click += new EventHandler(toolStripButtonStop_Click);
            toolStripLabelState.Text = "Idle";
            statusStrip1.Items.Add(toolStripLabelState);
            // 
            // dataGridViewResults
            // 
            dataGridViewResults.AllowUserToAddRows = false;
            dataGridViewResults.ReadOnly = true;
            dataGridViewResults.RowHeadersVisible = false;
            dataGridViewResults.Dock = DockStyle.Fill;
            dataGridViewResults.Columns.AddRange(new DataGridViewColumn[] {
            Column("Time", "HH:mm:ss", 90),
            Column("Input (A)", "0.000E+00", 100),
            Column("Measured (A)", "0.000E+00", 100),
            Column("Error (%)", "0.00", 80),
            Column("Gain", null, 80),
            Column("Range", null, 90),
            Fluke});
            Fluke.HeaderText = "Fluke";
            Fluke.DefaultCellStyle.Format = "0.0000";
            settleTimer.Tick += new EventHandler(settleTimer_Tick);
            // 
            // UserControlElectrometerTest
            // 
            Controls.Add(dataGridViewResults);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Size = new System.Drawing.Size(933, 415);
            ((ISupportInitialize)dataGridViewResults).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// A null format leaves the cell text as given.
        /// </summary>
        private static DataGridViewTextBoxColumn Column(string header, string format, int width)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = header;
            column.DefaultCellStyle.Format = format;
            column.Width = width;
            return column;
        }
    }
}
