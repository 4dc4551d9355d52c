/*
 * Tests Model types without a unit or a window: how CommandLineArgs dispatches switches, how
 * MeasurementLimits reads its XML file, how ScalarMeasurement keeps its running minimum and
 * maximum, and how it formats values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Model;
using Model.Configurations;
using Model.Measurements;
using Xunit;

namespace Tests
{
    public class ModelTests
    {
        [Fact]
        public void TheProgramsSwitchesReachTheirHandlersWithTheirValues()
        {
            // Set up as FormElectometerTest.DecodeCommandLine does.
            var seen = new List<string>();
            // IgnoreCase lets /IPADDRESS reach the ipaddress handler.
            var commandLine = new CommandLineArgs { IgnoreCase = true };
            // The prefix pattern is exactly one slash.
            commandLine.PrefixRegexPatternList.Add(@"/{1}");
            foreach (string name in new[] { "ipaddress", "baud", "internal" })
            {
                commandLine.RegisterSpecificSwitchMatchHandler(name, e => seen.Add(e.Switch + "=" + e.Value));
            }

            // Example: the program name and the bare word internal carry no slash and give no
            // call. /internal has no value, which gives "internal=". /baud:xyz passes its text
            // unparsed.
            commandLine.ProcessCommandLineArgs(new[] { "ValsaVex.exe", "/ipaddress:127.0.0.1:5000", "/IPADDRESS:127.0.0.2", "/baud:xyz", "internal", "/internal" });

            Assert.Equal(new[] { "ipaddress=127.0.0.1:5000", "ipaddress=127.0.0.2", "baud=xyz", "internal=" }, seen);
        }

        [Fact]
        public void TheShippedLimitsAreReadForTheListedMeasurements()
        {
            var list = new List<ScalarMeasurement> { new ScalarMeasurement { Name = "GammaCurrent" }, new ScalarMeasurement { Name = "HighVoltage" } };

            // Limits come back in the order of the measurement list.
            List<MeasurementLimit> limits = MeasurementLimits.Read(list).LimitsList;

            Assert.Equal(new[] { "GammaCurrent", "HighVoltage" }, limits.Select(l => l.Name));
            // The shipped file gives GammaCurrent the range -1e-10 to 0.
            Assert.Equal(new[] { -1e-10, 0 }, new[] { limits[0].Min, limits[0].Max });
            Assert.True(limits[0].Enabled);
        }

        [Fact]
        public void LimitsAreNullWhenTheFileIsMissingOrUnreadable()
        {
            // The shipped file next to the test binaries is overwritten here and restored in
            // finally.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MeasurementLimits.xml");
            string shipped = File.ReadAllText(path);
            var list = new List<ScalarMeasurement> { new ScalarMeasurement { Name = "GammaCurrent" } };
            try
            {
                File.Delete(path);
                Assert.Null(MeasurementLimits.Read(list));
                // Truncated XML must give null rather than throw.
                File.WriteAllText(path, "<MeasurementLimits><LimitsList>");
                Assert.Null(MeasurementLimits.Read(list));
            }
            finally
            {
                // Restored so that later tests still read the shipped limits.
                File.WriteAllText(path, shipped);
            }
        }

        [Fact]
        public void MinAndMaxFollowTheValues()
        {
            var measurement = new ScalarMeasurement { Name = "HighVoltage" };
            // Each assignment updates the extremes: after 400, 100, 450 and 200, Value is 200, Min
            // 100 and Max 450.
            foreach (double value in new[] { 400.0, 100.0, 450.0, 200.0 })
            {
                measurement.Value = value;
            }

            Assert.Equal(new[] { 200.0, 100.0, 450.0 }, new[] { measurement.Value, measurement.Min, measurement.Max });
        }

        [Fact]
        public void FormattedValueUsesTheConfigurationsFormatAndUnits()
        {
            // The format "0.0" rounds 12.34 to "12.3", followed by the unit.
            var hv = new ScalarMeasurement(new ScalarMeasurementConfiguration(ConfigurationDefinition.HighVoltage, UnitCategory.ElectricPotential, FormatType.Fixed, "0.0"))
            {
                Value = 12.34
            };
            var gamma = new ScalarMeasurement(new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Scientific))
            {
                Value = -1.2346e-12
            };

            Assert.Equal("12.3 V", hv.FormattedValue);
            // Scientific keeps four significant digits: -1.2346e-12 becomes -1.235E-12.
            Assert.Equal("-1.235E-12 A", gamma.FormattedValue);
        }
    }
}
