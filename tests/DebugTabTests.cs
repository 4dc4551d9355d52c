/*
 * Checks that a line written through SentryDebug on another thread reaches the debug tab's text
 * box, and that the tab's Clear button empties it. The tab is placed in a shown form, and the test
 * pumps messages while polling so updates queued for the UI thread can run.
 */
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Model;
using UserControls;
using Xunit;

namespace Tests
{
    public class DebugTabTests
    {
        [Fact]
        public void LineWrittenOnAnotherThreadIsShownAndCleared()
        {
            using (var form = new Form())
            {
                var tab = new UserControlDebug(null) { Dock = DockStyle.Fill };
                form.Controls.Add(tab);
                form.Show();
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var textBox = (TextBox)typeof(UserControlDebug).GetField("textBoxDebug", flags).GetValue(tab);

                // The data service's reader thread writes its lines this way.
                Task.Run(() => SentryDebug.WriteLine("Received SqlQuery from 127.0.0.1")).Wait();
                // Wait only ensures the write call has returned; the text may still arrive later,
                // so this polls up to 100 passes of 50 ms, about 5 s, pumping messages with
                // DoEvents each time.
                for (var i = 0; i < 100 && !textBox.Text.Contains(" Received SqlQuery from 127.0.0.1"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // The line must be followed by a newline, so each write ends its own line in the
                // box.
                Assert.Contains(" Received SqlQuery from 127.0.0.1" + System.Environment.NewLine, textBox.Text);

                ((ToolStripButton)typeof(UserControlDebug).GetField("toolStripButtonClear", flags).GetValue(tab)).PerformClick();
                Assert.Equal("", textBox.Text);
            }
        }
    }
}
