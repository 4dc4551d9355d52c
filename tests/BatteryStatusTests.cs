/*
 * Checks that a battery status sent on the Messenger as a serialized composite measurement appears
 * in the battery tab's grid as field/value rows, and that the tab's private save method writes
 * those rows as a two-column CSV. The test reaches the grid and the save method through reflection
 * because both are non-public. It unregisters the tab from the process-wide Messenger before the
 * using block disposes it, so messages sent by later tests no longer reach it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model.Measurements;
using Model.MvvmMessages;
using UserControls;
using Xunit;

namespace Tests
{
    public class BatteryStatusTests
    {
        [Fact]
        public void BatteryStatusIsShownFieldByFieldAndSavedAsCsv()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var file = Path.GetTempFileName();
            using (var tab = new UserControlBatteryStatus(Path.GetTempPath()))
            {
                var status = new SmartBatteryStatus { Voltage = 12.35, Current = -0.42, Temperature = 31.5, RelativeStateOfCharge = 87, RemainingCapacity = 4350, FullChargeCapacity = 5000, CycleCount = 12 };
                // CompositeValue carries the status only as serialized text, so the tab has to
                // decode it before it can fill its rows.
                var measurement = new BatteryMeasurement { Time = new DateTime(2024, 5, 1, 9, 15, 0), Name = "BatteryStatus", CompositeValue = Serializers.Serializer(status) };
                Messenger.Default.Send(new mvvmBatteryMeasurement(measurement));

                var grid = (DataGridView)typeof(UserControlBatteryStatus).GetField("dataGridViewStatus", flags).GetValue(tab);
                // Keys each row by its first cell so fields can be checked by name whatever their
                // row order; two rows with the same name would make ToDictionary throw.
                var rows = grid.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[1].Value);
                Assert.Equal("2024-05-01 09:15:00", rows["Time"]);
                Assert.Equal("12.35", rows["Voltage"]);
                Assert.Equal("-0.42", rows["Current"]);
                Assert.Equal("87", rows["RelativeStateOfCharge"]);
                Assert.Equal("12", rows["CycleCount"]);

                typeof(UserControlBatteryStatus).GetMethod("SaveToFile", flags).Invoke(tab, new object[] { file });
                var lines = File.ReadAllLines(file);
                Assert.Equal("Field,Value", lines[0]);
                Assert.Equal("Time,2024-05-01 09:15:00", lines[1]);
                Assert.Contains("RemainingCapacity,4350", lines);
                // The total count, header included, also pins how many fields the tab writes, not
                // just the ones checked by value.
                Assert.Equal(9, lines.Length);
                Messenger.Default.Unregister(tab);
            }
            File.Delete(file);
        }
    }
}
