/*
 * Checks UserControlHistoryPlot against a LoopbackUnit over the process-wide MvvmLight Messenger.
 * After a configuration list naming GammaCurrent, the retrieve handler is expected to send an
 * SqlQuery that passes the name and time bounds as parameters, and the dataset reply then fills
 * the first plot. A dataset sent before any query must leave the plot empty, so the order of sends
 * is part of what is tested.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;
using Model.Configurations;
using Model.MvvmMessages;
using NationalInstruments.UI.WindowsForms;
using UserControls;
using Xunit;

namespace Tests
{
    public class HistoryPlotTests
    {
        [Fact]
        public void RetrievedHistoryIsPlottedAndTheQueryCarriesItsValuesAsParameters()
        {
            var unit = new LoopbackUnit();
            var tab = new UserControlHistoryPlot(unit.Service, Path.GetTempPath(), false);
            try
            {
                var gamma = new ScalarMeasurementConfiguration(ConfigurationDefinition.GammaCurrent, UnitCategory.ElectricCurrent, FormatType.Log);
                // This list gives the tab GammaCurrent as the measurement it will query.
                Messenger.Default.Send(new mvvmGetAllConfigurationsResponse(new List<Configuration> { gamma }));
                var table = new DataTable();
                table.Columns.Add("Time", typeof(DateTime));
                table.Columns.Add("Value", typeof(double));
                // Two rows an hour apart; their values should come out on the plot in this order.
                table.Rows.Add(DateTime.Now.AddHours(-2), 1e-12);
                table.Rows.Add(DateTime.Now.AddHours(-1), 3e-12);
                var dataset = new DataSet();
                dataset.Tables.Add(table);
                // The graph is a private field, reached by reflection.
                var graph = (ScatterGraph)typeof(UserControlHistoryPlot).GetField("scatterGraph", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);

                // A reply to another window's query, before this tab asked, is left alone.
                Messenger.Default.Send(new mvvmDatasetResponse(dataset));
                Assert.Empty(graph.Plots[0].GetYData());

                // The click handler is invoked directly with a null sender, just as a button would
                // call it.
                typeof(UserControlHistoryPlot).GetMethod("buttonRetrieve_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, new object[] { null, EventArgs.Empty });
                CommandMessage request = unit.Read();
                // The same dataset is sent again, now that the tab has a query outstanding.
                Messenger.Default.Send(new mvvmDatasetResponse(dataset));

                Assert.Equal("SqlQuery", request.Command);
                // The measurement name must not appear in the SQL text; it travels only as the
                // @name parameter.
                Assert.DoesNotContain("GammaCurrent", request.Arguments[0]);
                Assert.Equal("GammaCurrent", request.Parameters.Single(p => p.Name == "@name").Value);
                Assert.IsType<DateTime>(request.Parameters.Single(p => p.Name == "@start").Value);
                Assert.IsType<DateTime>(request.Parameters.Single(p => p.Name == "@end").Value);
                Assert.Equal(new[] { 1e-12, 3e-12 }, graph.Plots[0].GetYData());
            }
            finally
            {
                // Unregistered before disposal so that later tests' messages on the shared
                // Messenger do not reach this disposed control.
                Messenger.Default.Unregister(tab);
                tab.Dispose();
                unit.Dispose();
            }
        }
    }
}
