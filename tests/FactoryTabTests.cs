/*
 * Drives three factory tabs (diagnostics, high voltage and performance histogram) against a
 * LoopbackUnit, reading each command a tab sends with unit.Read and answering it with the matching
 * mvvm response through TabHost.Deliver. Each test follows the same order: show the tab in a
 * TabHost, deliver any configuration list it needs, trigger it through a private handler
 * (TabHost.Call) or a menu click, then read the request and feed back a reply before checking the
 * tab's controls. Private fields and handlers are reached by their names as strings, so renaming
 * one in a tab breaks these tests at run time rather than at compile time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Model.Commands;
using Model.Configurations;
using Model.DataService;
using Model.Measurements;
using Model.MvvmMessages;
using NationalInstruments.UI;
using UnitTests;
using UserControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Diagnostics, High Voltage and Performance Histogram tabs.
    /// </summary>
    public class FactoryTabTests
    {
        /// <summary>
        /// Two tests checked with two iterations queue four runs, and one failing reply must show
        /// up in both the counters and the results grid.
        /// </summary>
        [Fact]
        public void SelectedTestsRunInOrderForEachIterationAndAreCounted()
        {
            using (var unit = new LoopbackUnit())
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlDiagnostics(unit.Service));
                // A second list (a refresh or a reconnect) lists each test once.
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>()));
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>()));
                // The list is read after both deliveries. Single below throws if a test name
                // appears twice, so it also checks that the second list added no duplicates.
                var all = TabHost.Get<BindingList<UnitTestBase>>(tab, "_allTests");
                using (var dialog = new FormSelectTests(all))
                {
                    var checks = TabHost.Get<CheckedListBox>(dialog, "checkedListBoxTests");
                    // The check index comes from _allTests, so this relies on the dialog listing
                    // the tests in the same order as that list.
                    checks.SetItemChecked(all.IndexOf(all.Single(t => t.Name == TestNames.ElectrometerEepromTest)), true);
                    checks.SetItemChecked(all.IndexOf(all.Single(t => t.Name == TestNames.SDCardTest)), true);
                    TabHost.Get<NumericUpDown>(dialog, "numericUpDownIterations").Value = 2;
                    // ShowDialog is never run, so the OK handler is called directly. The loop
                    // below relies on it leaving the checked tests Enabled and NumberOfIterations
                    // at 2.
                    TabHost.Call(dialog, "buttonOK_Click", null, EventArgs.Empty);
                    // What Select Tests does after the dialog's ShowDialog gives OK.
                    for (int i = 0; i < dialog.NumberOfIterations; i++)
                    {
                        // Each iteration appends the whole enabled set, so two tests over two
                        // iterations queue ElectrometerEepromTest, SDCardTest,
                        // ElectrometerEepromTest, SDCardTest.
                        TabHost.Get<List<UnitTestBase>>(tab, "_testsToRun").AddRange(all.Where(t => t.Enabled));
                    }
                }
                TabHost.Call(tab, "StartTests");

                var names = new List<string>();
                // One result per queued run. The single false fails the second run (SDCardTest),
                // which gives Tests Run 4 and Failed 1.
                foreach (bool passed in new[] { true, false, true, true })
                {
                    // The loop reads one request and answers it before reading the next, so it
                    // also works with a tab that sends each test only after the previous reply.
                    CommandMessage request = unit.Read();
                    names.Add(request.Arguments[0]);
                    // The reply echoes the requested name, so each grid row carries whatever name
                    // the tab actually sent.
                    TabHost.Deliver(new mvvmTestResponse(unit.Service, new TestResponse(request.Arguments[0], "", passed ? "Pass" : "Fail", passed)));
                }

                Assert.Equal(new[] { "ElectrometerEepromTest", "SDCardTest", "ElectrometerEepromTest", "SDCardTest" }, names);
                Assert.Equal(new[] { "4", "1" }, new[] { TabHost.Text(tab, "toolStripTextBoxTestsRun"), TabHost.Text(tab, "toolStripTextBoxTestsFailed") });
                var grid = TabHost.Get<DataGridView>(tab, "dataGridViewResults");
                // Cells 1 and 2 are expected to hold the test name and its status text, one row
                // per reply in arrival order.
                Assert.Equal(new[] { "ElectrometerEepromTest Pass", "SDCardTest Fail", "ElectrometerEepromTest Pass", "SDCardTest Pass" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value + " " + r.Cells[2].Value));
            }
        }

        /// <summary>
        /// The stored interval is 60 s, so reading back 1.0 shows the tab rewrote the interval
        /// rather than resending the stored configuration.
        /// </summary>
        [Fact]
        public void HvTestSetsTheHighVoltageUpdateIntervalToOneSecond()
        {
            using (var unit = new LoopbackUnit())
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlHighVoltage(unit.Service));
                // Before the configuration list there is nothing to send.
                TabHost.Get<ToolStripMenuItem>(tab, "hVTestToolStripMenuItem").PerformClick();
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>
                {
                    new ScalarMeasurementConfiguration(ConfigurationDefinition.HighVoltage, UnitCategory.ElectricPotential, FormatType.Fixed) { UpdateIntervalSeconds = 60 }
                }));

                // The first click came before any configuration list. Had it sent anything, the
                // single Read below would return that earlier request.
                TabHost.Get<ToolStripMenuItem>(tab, "hVTestToolStripMenuItem").PerformClick();

                CommandMessage request = unit.Read();
                // Single also checks that exactly one configuration went out with the command.
                var sent = (ScalarMeasurementConfiguration)request.Configurations.Single();
                Assert.Equal(new object[] { "SetConfiguration", "HighVoltage", 1.0 }, new object[] { request.Command, sent.Name, sent.UpdateIntervalSeconds });
            }
        }

        [Fact]
        public void UpdateAsksForTheHistogramAndItsReplyFillsTheBoxesAndThePlot()
        {
            using (var unit = new LoopbackUnit())
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlPerformanceMonitor(unit.Service));
                TabHost.Get<ToolStripMenuItem>(tab, "updateToolStripMenuItem").PerformClick();
                CommandMessage request = unit.Read();
                // Update names the histogram it wants in Arguments[0].
                Assert.Equal(new[] { "GetPerformanceMeasurement", "ElectrometerUpdateInterval" }, new[] { request.Command, request.Arguments[0] });

                var bins = new[] { 3.0, 7.0, 1.0 };
                TabHost.Deliver(new mvvmPerformanceMeasurementResponse(new PerformanceMeasurement
                {
                    Name = "ElectrometerUpdateInterval",
                    Histogram = new PerformanceHistogram
                    {
                        Units = "ms", MinBin = 900, MaxBin = 1200, XArray = new[] { 950.0, 1050.0, 1150.0 }, Bins = bins,
                        UnderRangeCount = 0, OverRangeCount = 2, TotalCounts = 13, MinUnderrange = double.MaxValue, MaxOverrange = 1234.5
                    }
                }));

                // With no under-range counts and MinUnderrange left at double.MaxValue, the Min
                // box is expected to stay empty. Max shows 1234.5 with two decimals.
                Assert.Equal(new[] { "", "1234.50", "0", "2", "13" }, new[] { "Min", "Max", "UnderRange", "OverRange", "TotalCounts" }
                    .Select(box => TabHost.Text(tab, "toolStripTextBox" + box)));
                // The plot's Y data is the bin array exactly as it was delivered.
                Assert.Equal(bins, TabHost.Get<ScatterPlot>(tab, "scatterPlotHistogram").GetYData());
                var axis = TabHost.Get<XAxis>(tab, "xAxisBins");
                // The axis spans MinBin to MaxBin (900 to 1200), not the 950 to 1150 of XArray,
                // and takes Units as its caption.
                Assert.Equal(new object[] { 900.0, 1200.0, "ms" }, new object[] { axis.Range.Minimum, axis.Range.Maximum, axis.Caption });
            }
        }
    }
}
