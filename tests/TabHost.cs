using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;

namespace Tests
{
    /// <summary>
    /// Shows a tab in a window, as the main window does, and reaches its designer members.
    /// Disposing unregisters the tab from the Messenger and closes the window.
    /// </summary>
    internal sealed class TabHost : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private Control _tab;

        public Form Form { get; } = new Form();

        public T Show<T>(T tab) where T : Control
        {
            _tab = tab;
            tab.Dock = DockStyle.Fill;
            Form.Controls.Add(tab);
            Form.Show();
            Application.DoEvents();
            return tab;
        }

        /// <summary>
        /// Sends the message from another thread, as the data service's reader does, then runs
        /// what the handlers posted back to this thread.
        /// </summary>
        public static void Deliver<T>(T message)
        {
            var reader = new Thread(() => Messenger.Default.Send(message));
            reader.Start();
            reader.Join();
            Application.DoEvents();
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        public static string Text(object owner, string toolStripTextBox)
        {
            return Get<ToolStripTextBox>(owner, toolStripTextBox).Text;
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Any).SetValue(owner, value);
        }

        public static void Call(object owner, string name, params object[] arguments)
        {
            owner.GetType().GetMethod(name, Any).Invoke(owner, arguments);
        }

        public void Dispose()
        {
            Messenger.Default.Unregister(_tab);
            Form.Dispose();
        }
    }
}
