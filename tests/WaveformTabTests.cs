/*
 * Hosts the electrometer waveform tab and the composite log tab in a TabHost and drives them
 * through Messenger messages given to TabHost.Deliver. The tests read results by the controls'
 * private member names through TabHost.Get and TabHost.Text, and set private fields through
 * TabHost.Set. Ramp builds serialized waveforms with known slopes, so each displayed statistic can
 * be traced to simple arithmetic. The first test sets static ElectrometerState values before it
 * creates its tab.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using Model.Electrometer;
using Model.Events;
using Model.Measurements;
using Model.MvvmMessages;
using NationalInstruments.UI;
using UserControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Waveform and Composite Log tabs.
    /// </summary>
    public class WaveformTabTests
    {
        /// <summary>
        /// Eleven sample times from 0.0 to 1.0 s in steps of 0.1; index 5 is t = 0.5 s.
        /// </summary>
        private static readonly double[] Times = Enumerable.Range(0, 11).Select(i => i / 10.0).ToArray();

        /// <summary>
        /// A ramp from 1 V at the given slope, as the unit's XML.
        /// </summary>
        private static string Ramp(EventStates gain, double slope)
        {
            // Voltage is 1 + slope·t, so slope 2 gives 1.0, 1.2 … 3.0; the fixed HV of 500 is what
            // the HV box later shows as "500.0".
            return Serializers.Serializer(new ElectrometerWaveform
            {
                Gain = gain,
                SampleTime = Times,
                VoltageData = Times.Select(t => 1 + slope * t).ToArray(),
                IntegrationStartTime = 0.2,
                IntegrationEndTime = 0.8,
                Slope = slope,
                VStdDev = 0.002,
                HV = 500
            });
        }

        private static WaveformMeasurement Measurement(string name, string waveform)
        {
            return new WaveformMeasurement { Name = name, CompositeValue = waveform };
        }

        /// <summary>
        /// X1 always ramps at 0.5 V/s, so the X10/X1 ratio is twice the X10 slope, for example 6 /
        /// 0.5 = 12.
        /// </summary>
        private static void Update(double x10Slope)
        {
            TabHost.Deliver(new mvvmWaveformMeasurement(Measurement("X1Waveform", Ramp(EventStates.X1Waveform, 0.5))));
            TabHost.Deliver(new mvvmWaveformMeasurement(Measurement("X10Waveform", Ramp(EventStates.X10Waveform, x10Slope))));
            TabHost.Deliver(new mvvmSentinelState(new SentinelState("ElectrometerUpdate")));
        }

        private static void Event(string name, string state)
        {
            TabHost.Deliver(new mvvmSentinelState(new SentinelState(name) { CurrentState = state }));
        }

        [Fact]
        public void AnUpdateAfterBothWaveformsGivesTheCurrentStatisticsAndRatio()
        {
            // These are static values shared by all tests, so they are set before the tab is
            // created.
            ElectrometerState.Configuration = new ElectrometerConfiguration { X10Gain = 10, AcquisitionTime = 1 };
            ElectrometerState.LowRangeCapacitance = 1e-11;
            ElectrometerState.HighRangeCapacitance = 1e-10;
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlElectrometerWaveform(null));
                var x1 = TabHost.Get<UserControlWaveform>(tab, "m_UCX1Waveform");
                var x10 = TabHost.Get<UserControlWaveform>(tab, "m_UCX10Waveform");
                // The tab takes updates once the electrometer's ID has come.
                TabHost.Deliver(new mvvmGetElectrometerIdResponse("E42", "1.0"));
                Event("ElectrometerRange", "RangeHigh");
                // The two updates after a new input current are left out of the statistics.
                TabHost.Deliver(new InputCurrentChangedMessage(4e-11));

                // With the first two updates left out, the statistics come from X10 slopes 5 and
                // 6: average 5.5, X10/X1 average (10 + 12) / 2 = 11, and a deviation shown as 9.1,
                // which equals 0.5 / 5.5 as a percent; X1 stays at 0.5 with deviation 0.0.
                foreach (double x10Slope in new[] { 1.0, 1.0, 5.0, 6.0 })
                {
                    Update(x10Slope);
                }

                Assert.Equal(new[] { "12.000", "11.000", "500.0" }, new[] { "X10X1", "X10X1RatioAvg", "HV" }.Select(box => TabHost.Text(tab, "toolStripTextBox" + box)));
                Assert.Equal(new[] { "0.500", "0.0", "5.500", "9.1" }, new[] { x1, x10 }.SelectMany(plot => new[]
                {
                    TabHost.Text(plot, "toolStripTextBoxdVdTAvg"), TabHost.Text(plot, "toolStripTextBoxdVdTStdDev")
                }));
                // 0.5 V/s on the high range's 100 pF, in the box and on the plot, 25 % above the
                // input current; X10 voltages are taken back by its gain.
                Assert.Equal("5.000e-11", TabHost.Text(x1, "toolStripTextBoxCurrent"));
                // Measured 5e-11 A against an input of 4e-11 A gives (4 − 5) / 4 = −25.00 %.
                Assert.Equal("-25.00", TabHost.Text(x1, "toolStripTextBoxError"));
                // At index 5 the plotted current is 0.5 V/s × 100 pF = 50 pA.
                Assert.Equal(50.0, TabHost.Get<ScatterPlot>(x1, "scatterPlotCurrent").GetYData()[5] * 1e12, 9);
                // X10 slope 6 divided by its gain of 10 gives 0.6 V/s × 100 pF = 60 pA.
                Assert.Equal(60.0, TabHost.Get<ScatterPlot>(x10, "scatterPlotCurrent").GetYData()[5] * 1e12, 9);
                // The X10 voltage plot shows the raw ramp of the last update, not the ramp divided
                // by the gain.
                Assert.Equal(Times.Select(t => 1 + 6.0 * t), TabHost.Get<ScatterPlot>(x10, "scatterPlotVoltage").GetYData());
                // The voltage deviation box stays empty outside Zero mode.
                Assert.Equal("", TabHost.Text(x1, "toolStripTextBoxVStdDev"));

                // Reset Stats restarts the average; Zero mode shows the voltage's deviation.
                TabHost.Get<ToolStripButton>(tab, "toolStripButtonResetStats").PerformClick();
                Event("ElectrometerRangeMode", "Zero");
                // After the reset, this single update counts at once: 9 / 0.5 = 18, so the ratio
                // average is 18.000.
                Update(9.0);
                Assert.Equal("Zero", TabHost.Get<ToolStripComboBox>(tab, "toolStripComboBoxRangeMode").SelectedItem);

                Assert.Equal("18.000", TabHost.Text(tab, "toolStripTextBoxX10X1RatioAvg"));
                // The ramp's VStdDev of 0.002 shows as 2.000.
                Assert.Equal("2.000", TabHost.Text(x1, "toolStripTextBoxVStdDev"));
            }
        }

        /// <summary>
        /// A query's rows, each (name, composite value), one second apart.
        /// </summary>
        private static DataSet Dataset(string name, params string[] compositeValues)
        {
            // Columns match what the composite log tab reads from a query: Time, Name and
            // CompositeValue.
            var table = new DataTable();
            table.Columns.Add("Time", typeof(DateTime));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("CompositeValue", typeof(string));
            for (int i = 0; i < compositeValues.Length; i++)
            {
                // Row i is at 05:06:07 plus i seconds, so row 1 is at 05:06:08, as the first test
                // checks.
                table.Rows.Add(new DateTime(2026, 3, 4, 5, 6, 7 + i), name, compositeValues[i]);
            }
            var dataset = new DataSet();
            dataset.Tables.Add(table);
            return dataset;
        }

        /// <summary>
        /// What Retrieve does once its dialog (FormCompositeLogInput) gives OK, then the reply.
        /// </summary>
        private static void Retrieve(UserControlCompositeLogView tab, string type, DataSet reply)
        {
            // These field names must match the control's private fields; a rename there breaks
            // this helper.
            TabHost.Set(tab, "_selectedCompositeType", type);
            // The tab acts on a dataset reply only while this is true; the test checks afterwards
            // that handling the reply clears it.
            TabHost.Set(tab, "_expectingQueryResponse", true);
            TabHost.Set(tab, "_waitMessage", new FormWaitMessage(""));
            TabHost.Deliver(new mvvmDatasetResponse(reply));
        }

        [Fact]
        public void ADatasetOfWaveformsIsListedAndItsFirstIsPlottedAndABatteryRowIsShown()
        {
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlCompositeLogView(null, ""));

                // Two rows at slopes 2 and 3; the first, slope 2, is the one expected on the plot.
                Retrieve(tab, "X1Waveform", Dataset("X1Waveform", Ramp(EventStates.X1Waveform, 2.0), Ramp(EventStates.X1Waveform, 3.0)));

                var grid = TabHost.Get<DataGridView>(tab, "dataGridViewCompositeMeasurements");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 8), grid.Rows[1].Cells[0].Value);
                var plot = TabHost.Get<UserControlWaveform>(tab, "_ucWaveform");
                Assert.Equal(Times.Select(t => 1 + 2.0 * t), TabHost.Get<ScatterPlot>(plot, "scatterPlotVoltage").GetYData());
                Assert.True(TabHost.Get<ToolStripButton>(tab, "toolStripButtonSave").Enabled);
                Assert.False(TabHost.Get<bool>(tab, "_expectingQueryResponse"));

                // A waveform query without rows leaves nothing to save.
                using (var dialogs = new ModalAnswerer())
                {
                    // An empty waveform reply raises a message box; ModalAnswerer answers it, and
                    // WaitFor checks its text.
                    Retrieve(tab, "X10Waveform", Dataset("X10Waveform"));
                    dialogs.WaitFor("No records found");
                }
                Assert.False(TabHost.Get<ToolStripButton>(tab, "toolStripButtonSave").Enabled);

                Retrieve(tab, "BatteryStatus", Dataset("BatteryStatus", new[] { 12.3, 11.9 }.Select(volts =>
                    Serializers.Serializer(new SmartBatteryStatus { Voltage = volts, RelativeStateOfCharge = 80 })).ToArray()));
                // Selecting the second row should show its status object, with voltage 11.9, in
                // the property grid.
                grid.Rows[1].Selected = true;

                // The battery status is shown as an object in a PropertyGrid in the lower panel,
                // not as a plot.
                var status = TabHost.Get<SplitContainer>(tab, "splitContainerLogComposites").Panel2.Controls.OfType<PropertyGrid>().Single();
                Assert.Equal(11.9, ((SmartBatteryStatus)status.SelectedObject).Voltage);
            }
        }
    }
}
