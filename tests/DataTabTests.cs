/*
 * Hosts the Events, Measurements and Configurations tabs in forms, feeds them the messages the
 * data service would publish, and reads their grids and private members by name. The events and
 * measurements tabs keep rows shared by every instance. Each of those tests therefore first
 * empties the rows with a connection status, then checks that a second instance also reports its
 * configuration complete. The configuration test pairs a tab with a LoopbackUnit so that its
 * Update button sends a real command the test can read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Model.Commands;
using Model.Configurations;
using Model.Events;
using Model.Measurements;
using Model.MvvmMessages;
using UserControls;
using Xunit;
using ConnectedStatus = Model.MvvmMessages.mvvmConnectionMessage.ConnectedStatus;

namespace Tests
{
    /// <summary>
    /// The Events, Measurements and Configurations tabs.
    /// </summary>
    public class DataTabTests
    {
        /// <summary>
        /// A fixed time lets grid values be compared exactly.
        /// </summary>
        private static readonly DateTime Time = new DateTime(2026, 3, 4, 5, 6, 7);

        /// <summary>
        /// The gamma current configuration used in all three tests, with scientific formatting.
        /// </summary>
        private static ScalarMeasurementConfiguration Gamma()
        {
            return new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Scientific);
        }

        private static object[] Row(DataGridView grid, int row)
        {
            // FormattedValue gives each cell as the grid would draw it, so number formats and unit
            // text are checked rather than raw values.
            return grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue).ToArray();
        }

        [Fact]
        public void AnEventChangeShowsInItsRow()
        {
            using (var host = new TabHost())
            using (var other = new TabHost())
            {
                var tab = host.Show(new UserControlEvents(host.Form, null, false));
                // A second instance shares the rows.
                var second = other.Show(new UserControlEvents(other.Form, null, false));
                // The rows are shared by every instance; a disconnect empties them.
                TabHost.Deliver(new mvvmConnectionMessage(null, ConnectedStatus.Disconnected));

                // Of the four configurations delivered, only the ElectrometerRange and DoorOpen
                // ones are expected as rows.
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>
                {
                    new Configuration(ConfigurationDefinition.ElectrometerRange),
                    new Configuration(ConfigurationDefinition.ElectrometerGain) { FactoryUseOnly = true },
                    new Configuration(new ConfigurationItem(30, "DoorOpen", "AlarmEvent")),
                    Gamma()
                }));
                // The sentinel state fills the row of the configuration with the same name,
                // DoorOpen.
                TabHost.Deliver(new mvvmSentinelState(new SentinelState("DoorOpen") { Time = Time, CurrentState = "Active", Comment = "Door opened" }));

                var grid = TabHost.Get<DataGridView>(tab, "dataGridViewEvents");
                Assert.Equal(2, grid.Rows.Count);
                Assert.True(tab.ConfigurationComplete && second.ConfigurationComplete);
                // The range row has no state yet, so its time, state and comment format as empty
                // text.
                Assert.Equal(new object[] { "ElectrometerRange", "", "", "" }, Row(grid, 0));
                // The DoorOpen row is compared by raw values, so its time cell holds the DateTime
                // itself.
                Assert.Equal(new object[] { "DoorOpen", Time, "Active", "Door opened" }, grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            }
        }

        [Fact]
        public void AReadingShowsAndItsMinAndMaxAreRedOutsideTheLimits()
        {
            using (var host = new TabHost())
            using (var other = new TabHost())
            {
                // A second instance shares the rows.
                var second = other.Show(new UserControlMeasurements(other.Form, false));
                var tab = host.Show(new UserControlMeasurements(host.Form, false));
                // The rows are shared by every instance; connecting empties them.
                TabHost.Deliver(new mvvmConnectionMessage(null, ConnectedStatus.Connected));
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>
                {
                    Gamma(),
                    new ScalarMeasurementConfiguration(ConfigurationDefinition.BatteryVoltage, UnitCategory.ElectricPotential, FormatType.Fixed, "0.0")
                }));

                TabHost.Deliver(new mvvmScalarMeasurement(new ScalarMeasurement { Name = "GammaCurrent", Time = Time, Value = -1.5e-12 }));
                TabHost.Deliver(new mvvmScalarMeasurement(new ScalarMeasurement { Name = "BatteryVoltage", Time = Time, Value = 12.34 }));
                var limits = new MeasurementLimits();
                limits.LimitsList.Add(new MeasurementLimit { Name = "GammaCurrent", Min = -1e-12, Max = 1e-12, Enabled = true });
                limits.LimitsList.Add(new MeasurementLimit { Name = "BatteryVoltage", Min = 11, Max = 13, Enabled = true });
                // Called on the class, not on an instance, so the limits are applied to the shared
                // rows for every open tab.
                UserControlMeasurements.PerformMeasurementTests(true, limits);

                var grid = TabHost.Get<DataGridView>(tab, "dataGridViewMeasurement");
                Assert.Equal(new object[] { 2, true }, new object[] { grid.Rows.Count, tab.ConfigurationComplete && second.ConfigurationComplete });
                var colours = new Dictionary<Point, Color>();
                // FormattedValue raises CellFormatting, so this handler must be attached before
                // Row is called below; it records each cell's back colour as the grid formats it.
                grid.CellFormatting += (s, e) => colours[new Point(e.ColumnIndex, e.RowIndex)] = e.CellStyle.BackColor;
                Assert.Equal(Time, grid.Rows[0].Cells[1].Value);
                // -1.5e-12 in scientific format with three decimals plus "A"; 12.34 under the
                // "0.0" format becomes 12.3, plus "V".
                Assert.Equal(new object[] { "-1.500E-12 A", "12.3 V" }, new[] { Row(grid, 0)[2], Row(grid, 1)[2] });
                Assert.True(grid.Columns["Min"].Visible && grid.Columns["Max"].Visible);
                // Gamma's only reading, -1.5e-12, is both its Min and its Max; it lies below the
                // lower limit of -1e-12, so the Min cell is red, but not above 1e-12, so Max stays
                // plain. The battery's 12.34 lies within 11 to 13.
                Assert.Equal(new[] { Color.Red, SystemColors.Window, SystemColors.Window, SystemColors.Window },
                    new[] { new Point(3, 0), new Point(4, 0), new Point(3, 1), new Point(4, 1) }.Select(p => colours[p]));
            }
        }

        [Fact]
        public void TheTypeFilterShowsOneTypeAndUpdateSendsTheSelectedOneAndStampsItsDate()
        {
            // Kept so the test can check that the grid selection and the later edit point at this
            // very object.
            var range = new Configuration(ConfigurationDefinition.ElectrometerRange);
            using (var unit = new LoopbackUnit())
            using (var host = new TabHost())
            {
                var tab = host.Show(new UserControlConfiguration(unit.Service, false));
                // The unit lists its scalar measurements first.
                TabHost.Deliver(new mvvmGetAllConfigurationsResponse(new List<Configuration>
                {
                    Gamma(), range, new Configuration(ConfigurationDefinition.ElectrometerGain) { FactoryUseOnly = true }
                }));

                // Filtering to "Event" leaves ElectrometerRange alone of the three delivered
                // configurations.
                TabHost.Get<ToolStripComboBox>(tab, "toolStripComboBoxType").SelectedItem = "Event";
                var grid = TabHost.Get<DataGridView>(tab, "dataGridViewConfiguration");
                Assert.Equal(new object[] { "ElectrometerRange" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                grid.CurrentCell = grid.Rows[0].Cells[0];
                // CurrentCell is set first, as a user's click would set it, then the private click
                // handler is called directly.
                TabHost.Call(tab, "dataGridViewConfiguration_CellClick", grid, new DataGridViewCellEventArgs(0, 0));
                Assert.Same(range, TabHost.Get<PropertyGrid>(tab, "propertyGridConfiguration").SelectedObject);
                // Edits the selected object in place, so the SetConfiguration command is expected
                // to carry the new description.
                range.Description = "Edited";
                TabHost.Get<ToolStripButton>(tab, "toolStripButtonUpdate").PerformClick();
                CommandMessage request = unit.Read();
                Assert.Equal(new[] { "SetConfiguration", "ElectrometerRange", "Edited" },
                    new[] { request.Command, request.Configurations[0].Name, request.Configurations[0].Description });
                // The wait dialog stays open while the command is unanswered.
                Assert.NotNull(TabHost.Get<Form>(tab, "_waitDialog"));

                // Captured before the reply, so DateModified must fall between this time and the
                // time just after the reply.
                DateTime before = DateTime.Now;
                // A successful SetConfiguration status both stamps the edited configuration and
                // closes the wait dialog.
                TabHost.Deliver(new mvvmCommandStatusResponse(new CommandStatus { Command = "SetConfiguration", Status = true }));
                Assert.InRange(range.DateModified, before, DateTime.Now);
                Assert.Null(TabHost.Get<Form>(tab, "_waitDialog"));
            }
        }
    }
}
