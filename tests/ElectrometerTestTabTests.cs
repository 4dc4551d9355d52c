/*
 * Runs the electrometer test tab's linearity and leakage runs end to end. For each current, the
 * tab sets the source, waits out a settle time on a UI timer, then averages the GammaCurrent
 * readings that arrive on the Messenger into one result row. The constructor prepares what every
 * test relies on: the static connected flag, a recorder of announced currents, the gain and range
 * states, a 0.05 s settle time and two readings per step. Dispose undoes it. Step pumps the UI
 * until the state label reports averaging, then feeds readings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using GPIB;
using Model.Events;
using Model.Measurements;
using Model.MvvmMessages;
using UserControls;
using Xunit;

namespace Tests
{
    // The Electrometer tab run as the program runs it: the Keithley 263 stand-in on GPIB board 0
    // (read back by a 617 on the same board), and the data service's GammaCurrent readings and
    // gain/range events sent on the Messenger.
    public class ElectrometerTestTabTests : IDisposable
    {
        readonly UserControlElectrometerTest _tab;
        /// <summary>
        /// Records each InputCurrentChangedMessage value in order, one per current the run moves
        /// to.
        /// </summary>
        readonly List<double> _currentChanges = new List<double>();

        public ElectrometerTestTabTests()
        {
            // The connected flag is static, so it is set before the tab is built and reset in
            // Dispose because it outlives any one instance.
            UserControlElectrometerTest.KeithleyConnected = true;
            _tab = new UserControlElectrometerTest(null, "Electrometer");
            Messenger.Default.Register<InputCurrentChangedMessage>(this, m => _currentChanges.Add(m.Value));
            // Gain and range states are delivered before any run, so each result row can record
            // the ones in force.
            Messenger.Default.Send(new mvvmGetAllEventsResponse(new List<SentinelState> { Event("ElectrometerGain", "GainX10"), Event("ElectrometerRange", "RangeLow") }));
            Get<ToolStripTextBox>("toolStripTextBoxSettle").Text = "0.05";
            // Two readings per step match the two values each Step call sends.
            Get<ToolStripTextBox>("toolStripTextBoxReadings").Text = "2";
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(this);
            // Both the fixture and the tab are removed from the shared Messenger, so messages sent
            // by later tests reach neither.
            Messenger.Default.Unregister(_tab);
            _tab.Dispose();
            UserControlElectrometerTest.KeithleyConnected = false;
        }

        static SentinelState Event(string name, string state)
        {
            return new SentinelState(name) { CurrentState = state };
        }

        static void Send(string name, double value)
        {
            Messenger.Default.Send(new mvvmScalarMeasurement(new ScalarMeasurement { Name = name, Value = value }));
        }

        T Get<T>(string field)
        {
            return (T)typeof(UserControlElectrometerTest).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_tab);
        }

        // Pumps the settle timer until the step averages, then sends its GammaCurrent readings.
        void Step(params double[] readings)
        {
            var watch = Stopwatch.StartNew();
            // Pumping with DoEvents lets the settle timer fire on this thread; the loop gives up
            // after 3 s, and the readings are then sent anyway.
            while (!Get<ToolStripStatusLabel>("toolStripLabelState").Text.StartsWith("Averaging") && watch.ElapsedMilliseconds < 3000)
            {
                Application.DoEvents();
            }
            Send("BatteryVoltage", 7.2);
            foreach (double reading in readings)
            {
                Send("GammaCurrent", reading);
            }
        }

        [Fact]
        public void LinearityRun_GivesOneRowPerCurrentWithItsPercentError()
        {
            Get<ToolStripTextBox>("toolStripTextBoxCurrents").Text = "-1e-12, -1e-11";
            Get<ToolStripButton>("toolStripButtonStart").PerformClick();
            // Still settling: not averaged.
            Send("GammaCurrent", -5e-12);
            Send("GammaCurrent", -5e-12);
            // First step: the mean of -1.02e-12 and -1.04e-12 is -1.03e-12, and (-1.03e-12 -
            // -1e-12) / -1e-12 gives +3 %.
            Step(-1.02e-12, -1.04e-12);
            // Second step: the mean -0.98e-11 against -1e-11 gives (0.02e-11) / -1e-11 = -2 %.
            Step(-0.99e-11, -0.97e-11);

            DataGridViewRowCollection rows = Get<DataGridView>("dataGridViewResults").Rows;
            Assert.Equal(2, rows.Count);
            Assert.Equal(-1e-12, (double)rows[0].Cells[1].Value);
            // The tolerance is absolute, so it must sit far below the 1e-12 scale of the values.
            Assert.Equal(-1.03e-12, (double)rows[0].Cells[2].Value, 1e-25);
            Assert.Equal(3.0, (double)rows[0].Cells[3].Value, 1e-9);
            Assert.Equal("GainX10", rows[0].Cells[4].Value);
            Assert.Equal("RangeLow", rows[0].Cells[5].Value);
            Assert.Equal(-1e-11, (double)rows[1].Cells[1].Value);
            Assert.Equal(-2.0, (double)rows[1].Cells[3].Value, 1e-9);
            // The Start button is enabled again once the last step has been averaged.
            Assert.True(Get<ToolStripButton>("toolStripButtonStart").Enabled);
            // Each current was announced, and the source was given the spline-corrected value.
            Assert.Equal(new List<double> { -1e-12, -1e-11 }, _currentChanges);
            // The meter on the same board reads back the value the source was left at, which is
            // the adjusted form of the last current.
            Assert.Equal(Keithley263.AdjustedValueSpline(-1e-11), Keithley617.OpenDevice(0, 17).MeasureCurrent(), 1e-16);
        }

        [Fact]
        public void LeakageRun_GivesOneRowAtZeroAmps()
        {
            // LinearityTest, LeakageTest
            Get<ToolStripComboBox>("toolStripComboBoxTestType").SelectedIndex = 1;
            // The gain changes after construction, so the row is expected to record the latest
            // gain, GainX1.
            Messenger.Default.Send(new mvvmSentinelState(Event("ElectrometerGain", "GainX1")));
            Get<ToolStripButton>("toolStripButtonStart").PerformClick();
            // Leakage is a single step at 0 A; the mean of 3e-15 and 5e-15 is 4e-15.
            Step(3e-15, 5e-15);

            DataGridViewRowCollection rows = Get<DataGridView>("dataGridViewResults").Rows;
            Assert.Equal(1, rows.Count);
            Assert.Equal(0.0, (double)rows[0].Cells[1].Value);
            Assert.Equal(4e-15, (double)rows[0].Cells[2].Value, 1e-28);
            // With a setpoint of zero the row leaves the percent-error cell empty.
            Assert.Null(rows[0].Cells[3].Value);
            Assert.Equal("GainX1", rows[0].Cells[4].Value);
            Assert.Equal(new List<double> { 0 }, _currentChanges);
            // The source is read back as exactly zero.
            Assert.Equal(0.0, Keithley617.OpenDevice(0, 17).MeasureCurrent());
        }
    }
}
