/*
 * Checks UserControlMeasurementPlot over the MvvmLight Messenger. From a configuration list it
 * offers only measurements without FactoryUseOnly, Add plots the selected one, and each scalar
 * measurement that arrives while Log is on is plotted and written to a CSV file in the folder
 * passed to the constructor.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model.Configurations;
using Model.Measurements;
using Model.MvvmMessages;
using NationalInstruments.UI.WindowsForms;
using UserControls;
using Xunit;

namespace Tests
{
    public class MeasurementPlotTests
    {
        /// <summary>
        /// Looks the field up on the owner's runtime type, non-public instance fields only. A wrong
        /// name makes GetField return null, and GetValue then throws.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void AddedMeasurementIsPlottedAndLoggedToTheLiveLoggingFolder()
        {
            // A random subfolder, so the CSV search below finds only this test's file.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var tab = new UserControlMeasurementPlot(folder, false);
            try
            {
                var gamma = new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Log);
                var hv = new ScalarMeasurementConfiguration(ConfigurationDefinition.HighVoltage, UnitCategory.ElectricPotential, FormatType.Fixed) { FactoryUseOnly = true };
                Messenger.Default.Send(new mvvmGetAllConfigurationsResponse(new List<Configuration> { gamma, hv }));
                // HighVoltage is FactoryUseOnly, so it is expected to be left out of the combo
                // box.
                Assert.Equal(new object[] { "GammaCurrent" }, Field<ToolStripComboBox>(tab, "toolStripComboBoxMeasurement").Items.Cast<object>());

                Field<ToolStripButton>(tab, "toolStripButtonAdd").PerformClick();
                // This click starts logging. The second Log click after the loop stops it, so the
                // file is complete before it is read.
                Field<ToolStripButton>(tab, "toolStripButtonLog").PerformClick();
                foreach (double value in new[] { 1e-12, 2e-12, 3e-12 })
                {
                    Messenger.Default.Send(new mvvmScalarMeasurement(new ScalarMeasurement(gamma) { Value = value }));
                }
                Field<ToolStripButton>(tab, "toolStripButtonLog").PerformClick();

                Assert.Equal(new[] { 1e-12, 2e-12, 3e-12 }, Field<ScatterGraph>(tab, "scatterGraph").Plots[0].GetYData());
                string[] lines = File.ReadAllLines(Directory.GetFiles(folder, "GammaCurrent_*.csv").Single());
                // Three values give four lines. The last line ends with 3e-12 written in fixed
                // notation to twelve decimals.
                Assert.Equal(4, lines.Length);
                Assert.EndsWith(",0.000000000003", lines[3]);
            }
            finally
            {
                Messenger.Default.Unregister(tab);
                tab.Dispose();
                // Deleted recursively, together with the log file.
                Directory.Delete(folder, true);
            }
        }
    }
}
