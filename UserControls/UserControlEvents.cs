/*
 * Shows one grid row per event configuration and keeps the rows up to date from messenger traffic.
 * A configuration list builds the rows once per connection. After that, single state messages and
 * full state lists overwrite the matching rows by name, and a disconnect empties the rows so the
 * next configuration list starts over. The dictionary and the binding list are static, so every
 * instance of this control shares, fills and clears the same rows, while ConfigurationComplete
 * belongs to each instance. Handlers that touch the grid re-post themselves to the UI thread with
 * BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model;
using Model.Configurations;
using Model.DataService;
using Model.Events;
using Model.MvvmMessages;

namespace UserControls
{
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class UserControlEvents : UserControl
    {
        private SentryDataService m_DataService;
        /// <summary>
        /// Finds a row by event name. It holds the same objects as the binding list, so editing an
        /// entry here changes the displayed row.
        /// </summary>
        private static readonly Dictionary<string, SentinelState> EventDictionary = new Dictionary<string, SentinelState>();
        /// <summary>
        /// The grid's source through bindingSourceEvents. It is static, so its rows outlive any
        /// single control.
        /// </summary>
        private static readonly BindingList<SentinelState> s_EventBindingList = new BindingList<SentinelState>();
        private readonly Form _parentForm;
        private readonly bool _factoryMode;
        /// <summary>
        /// Set once a configuration list has built the rows and cleared on disconnect. While false,
        /// single state updates are dropped and a configuration list is accepted.
        /// </summary>
        public bool ConfigurationComplete;
        /// <summary>
        /// Times before 1 January 1000 count as unset and are shown blank by
        /// dataGridViewEvents_CellFormatting.
        /// </summary>
        private static readonly DateTime MinDateTime = new DateTime(1000, 01, 01);

        public UserControlEvents(Form parentForm, SentryDataService dataService, bool factoryMode)
        {
            InitializeComponent();
            _parentForm = parentForm;
            m_DataService = dataService;
            _factoryMode = factoryMode;
            // Replaces the design-time type source with the shared list, so rows built by any
            // instance appear here.
            bindingSourceEvents.DataSource = s_EventBindingList;

            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
            Messenger.Default.Register<mvvmSentinelState>(this, ProcessEventUpdate);
            Messenger.Default.Register<mvvmGetAllEventsResponse>(this, ProcessEventStateList);
            Messenger.Default.Register<mvvmSentryMessage>(this, HandleSentryMessage);
            Messenger.Default.Register<mvvmConnectionMessage>(this, ProcessConnectionMessage);

            // Unregistering is tied to the owning form's closing, not to this control's disposal.
            _parentForm.FormClosing += ParentFormClosing;
        }

        private void ParentFormClosing(object sender, FormClosingEventArgs e)
        {
            // A closing window takes no more messages; a cancelled close keeps them.
            if (!e.Cancel)
            {
                Messenger.Default.Unregister(this);
            }
        }

        private void ProcessConnectionMessage(mvvmConnectionMessage msg)
        {
            // Messages may come from another thread. The call is re-posted to the UI thread
            // without waiting, and that second pass takes the else branch.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmConnectionMessage>(ProcessConnectionMessage), msg);
            }
            else
            {
                if ((msg.Status == mvvmConnectionMessage.ConnectedStatus.Disconnected) ||
                    (msg.Status == mvvmConnectionMessage.ConnectedStatus.NotConnected))
                {
                    SentryDebug.WriteLine("+++++ ConnectedStatus.Disconnected");
                    // Clearing the static collections empties the grid of every instance, but only
                    // this instance's flag is reset.
                    EventDictionary.Clear();
                    s_EventBindingList.Clear();
                    ConfigurationComplete = false;
                }
            }
        }

        public void HandleSentryMessage(mvvmSentryMessage msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentryMessage>(HandleSentryMessage), msg);
            }
            else
            {
                if (msg.Message == "Resize") ResizeUserControl();
            }
        }

        private void EventUpdate(SentinelState evnt)
        {
            // A name with no row is ignored, so a state for an event that no configuration list
            // added is dropped.
            if (EventDictionary.ContainsKey(evnt.Name))
            {
                var shownState = EventDictionary[evnt.Name];
                shownState.Time = evnt.Time;
                shownState.CurrentState = evnt.CurrentState;
                shownState.PriorState = evnt.PriorState;
                shownState.Comment = evnt.Comment;
                // Fields are copied into the existing object instead of replacing it, so the row
                // keeps its place. The false argument tells the binding source that values
                // changed, not the schema.
                bindingSourceEvents.ResetBindings(false);
            }
        }

        private void ProcessEventUpdate(mvvmSentinelState evnt)
        {
            // Checked before marshalling, so updates that arrive before the rows exist are
            // dropped, not queued.
            if (!ConfigurationComplete)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmSentinelState>(ProcessEventUpdate), evnt);
            }
            else
                EventUpdate(evnt.State);
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            if (ConfigurationComplete)
            {
                return;
            }

            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessConfigurationList), resp);
            }
            else
            {
                // For example, entries of type Event, AlarmEvent and some other type give two
                // rows. The third is ignored, and a factory-only Event is skipped unless
                // factoryMode was true.
                foreach (var config in resp.ConfigurationList)
                {
                    if ((config.Type == "Event") || (config.Type == "AlarmEvent"))
                    {
                        if (config.FactoryUseOnly && !_factoryMode)
                        {
                            continue;
                        }

                        // The rows are shared, so a name another instance listed already is kept.
                        if (EventDictionary.ContainsKey(config.Name))
                        {
                            continue;
                        }

                        var evnt = new SentinelState(config.Name);
                        EventDictionary.Add(evnt.Name, evnt);
                        s_EventBindingList.Add(evnt);
                    }
                }
                // Set even if no entry matched, so an empty list still ends the wait, and later
                // lists are ignored until a disconnect.
                ConfigurationComplete = true;
            }
        }

        private void ProcessEventStateList(mvvmGetAllEventsResponse resp)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllEventsResponse>(ProcessEventStateList), resp);
            }
            else
            {
                // Unlike ProcessEventUpdate, this does not check ConfigurationComplete.
                // EventUpdate's name lookup alone decides what is applied.
                foreach (var evnt in resp.EventList)
                {
                    EventUpdate(evnt);
                }
            }

        }

        public void ResizeUserControl()
        {
            // Uses the control's containing form, not the _parentForm passed in. A minimized
            // window leaves the size unchanged.
            if (ParentForm != null)
            {
                if ((ParentForm.WindowState == FormWindowState.Normal) ||
                    (ParentForm.WindowState == FormWindowState.Maximized))
                {
                    Width = ParentForm.ClientSize.Width;
                    Height = ParentForm.ClientSize.Height;
                }
            }
        }

        private void dataGridViewEvents_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var colIndex = e.ColumnIndex;
            // Column 1 is Time and column 2 is State in the designer's column order. Both cells go
            // blank when Time is before MinDateTime, so a Time of DateTime.MinValue shows only the
            // name and comment.
            var row = dataGridViewEvents.Rows[e.RowIndex];
            var state = (SentinelState)row.DataBoundItem;
            if (colIndex == 1)
            {
                if (state.Time < MinDateTime)
                {
                    e.Value = "";
                }
            }
            else if (colIndex == 2)
            {
                if (state.Time < MinDateTime)
                {
                    e.Value = "";
                }
            }
        }
    }
}
