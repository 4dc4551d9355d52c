/*
 * Exercises the event log tab against a loopback unit. Choosing start and end times and clicking
 * Retrieve must send a SQL query on the Event table with those times as parameters. The unit's
 * dataset reply must then fill the grid, and the tab's private save method must write the grid as
 * CSV. Member reaches the tab's private controls and methods by name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model.Commands;
using Model.MvvmMessages;
using UserControls;
using Xunit;

namespace Tests
{
    public class EventLogTests
    {
        private static object Member(UserControlEventLog tab, string name, params object[] args)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var field = typeof(UserControlEventLog).GetField(name, flags);
            // A field with the name wins and the arguments are ignored; otherwise the method is
            // invoked, and a name matching neither leaves GetMethod null, so Invoke throws.
            return field != null ? field.GetValue(tab) : typeof(UserControlEventLog).GetMethod(name, flags).Invoke(tab, args);
        }

        [Fact]
        public void RetrievedEventsAreQueriedWithParametersShownAndSavedAsCsv()
        {
            var file = Path.GetTempFileName();
            using (var unit = new LoopbackUnit())
            using (var form = new Form())
            {
                // Shown in a form, so the button click and the grid update behave as they do on
                // screen.
                var tab = new UserControlEventLog(unit.Service, Path.GetTempPath()) { Dock = DockStyle.Fill };
                form.Controls.Add(tab);
                form.Show();
                ((DateTimePicker)Member(tab, "dateTimePickerStart")).Value = new DateTime(2024, 5, 1, 8, 0, 0);
                ((DateTimePicker)Member(tab, "dateTimePickerEnd")).Value = new DateTime(2024, 5, 2, 8, 30, 0);
                ((Button)Member(tab, "buttonRetrieve")).PerformClick();

                // Blocks until the tab's query arrives or the 5 s receive timeout expires.
                var request = unit.Read();
                Assert.Equal("SqlQuery", request.Command);
                Assert.Contains("FROM Event", request.Arguments[0]);
                // No year text appears in the SQL, so the times are passed only as the @start and
                // @end parameters.
                Assert.DoesNotContain("2024", request.Arguments[0]);
                Assert.Equal(new DateTime(2024, 5, 1, 8, 0, 0), request.Parameters.Single(p => p.Name == "@start").Value);
                Assert.Equal(new DateTime(2024, 5, 2, 8, 30, 0), request.Parameters.Single(p => p.Name == "@end").Value);

                var table = new DataTable("Table");
                table.Columns.Add("Time", typeof(DateTime));
                foreach (var name in new[] { "Name", "State", "PriorState", "Comment" })
                {
                    table.Columns.Add(name, typeof(string));
                }
                // This comment contains a comma, which the CSV writer has to quote.
                table.Rows.Add(new DateTime(2024, 5, 1, 9, 15, 0), "HighVoltageAlarm", "Alarm", "Normal", "HV low, 380 V");
                table.Rows.Add(new DateTime(2024, 5, 1, 9, 20, 5), "HighVoltageAlarm", "Normal", "Alarm", "");
                var dataset = new DataSet();
                dataset.Tables.Add(table);
                // Reply returns once the dataset message is published; the grid may fill later on
                // the UI thread, hence the polling below.
                unit.Reply<mvvmDatasetResponse>(new CommandMessage("SqlQuery") { Status = true, Dataset = dataset });

                var grid = (DataGridView)Member(tab, "dataGridViewEvents");
                // Polls up to 100 passes of 50 ms while pumping messages, and stops early once
                // rows appear.
                for (var i = 0; i < 100 && grid.Rows.Count == 0; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("Alarm", grid.Rows[0].Cells["State"].Value);
                Assert.Equal(new DateTime(2024, 5, 1, 9, 20, 5), grid.Rows[1].Cells["Time"].Value);

                // No field has this name, so Member invokes the private method with the file path.
                Member(tab, "SaveToFile", file);
                // Times are written in sortable text, the comma-bearing comment is wrapped in
                // quotes, and an empty comment leaves nothing after the last comma.
                Assert.Equal(new[]
                {
                    "Time,Name,State,PriorState,Comment",
                    "2024-05-01 09:15:00,HighVoltageAlarm,Alarm,Normal,\"HV low, 380 V\"",
                    "2024-05-01 09:20:05,HighVoltageAlarm,Normal,Alarm,"
                }, File.ReadAllLines(file));
                // Unregisters the tab from the shared Messenger before the using block disposes
                // it.
                Messenger.Default.Unregister(tab);
            }
            // The temporary file is deleted only after the using blocks have closed the tab and
            // the link.
            File.Delete(file);
        }
    }
}
