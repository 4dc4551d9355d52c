/*
 * Shows up to 1000 events between the two picker times. Retrieve sends a parameterised query
 * through the data service, shows a wait window and wait cursor, and sets a flag. The reply comes
 * back as a dataset message. ProcessSqlQuery accepts it only while the flag is set and only when
 * it has a PriorState column, then moves to the UI thread, restores the cursor, binds the table
 * and enables saving if rows came back. Save writes the bound table as CSV with a header row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model.DataService;
using Model.MvvmMessages;

namespace UserControls
{
    /// <summary>
    /// The unit's event history between two times, read from its database.
    /// </summary>
    public class UserControlEventLog : UserControl
    {
        private readonly SentryDataService _dataService;
        /// <summary>
        /// Set by Retrieve and cleared by the first matching reply, so later replies are ignored.
        /// </summary>
        private bool _expectingQueryResponse;
        private FormWaitMessage _waitMessage;
        private Cursor _savedCursor;

        private Panel panelQuery;
        private Label labelStart;
        private DateTimePicker dateTimePickerStart;
        private Label labelEnd;
        private DateTimePicker dateTimePickerEnd;
        private Button buttonRetrieve;
        private Button buttonSave;
        private DataGridView dataGridViewEvents;

        public UserControlEventLog(SentryDataService dataService, string databaseHistoryFolder)
        {
            InitializeComponent();
            _dataService = dataService;
            DatabaseHistoryFolder = databaseHistoryFolder;
            // By default the range runs from yesterday's midnight to tomorrow's midnight.
            dateTimePickerStart.Value = DateTime.Today.AddDays(-1);
            dateTimePickerEnd.Value = DateTime.Today.AddDays(1);
            Messenger.Default.Register<mvvmDatasetResponse>(this, ProcessSqlQuery);
        }

        public string DatabaseHistoryFolder { get; set; }

        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            // The flag is set before the query is sent, so a quick reply is not missed.
            _expectingQueryResponse = true;
            _waitMessage = new FormWaitMessage("Retrieving Events\r\nPlease Wait");
            _waitMessage.Show();
            _savedCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            // The times are passed as parameters; TOP(1000) caps the rows.
            _dataService.SendSqlQuery(@"SELECT TOP(1000) Event.Time, Configuration.Name, Event.State, Event.PriorState, Event.Comment
            FROM Event
            INNER JOIN Configuration ON Configuration.ConfigurationId = Event.ConfigurationId
            WHERE (Event.Time >= @start) AND (Event.Time <= @end) ORDER BY Event.Time",
                new Dictionary<string, object> { { "@start", dateTimePickerStart.Value }, { "@end", dateTimePickerEnd.Value } });
        }

        private void ProcessSqlQuery(mvvmDatasetResponse resp)
        {
            // Other windows query too: only a reply with the event columns, while this tab waits.
            var ds = resp.Dataset;
            // Checked on the sender's thread, so replies that don't match cost no UI-thread
            // invoke.
            if (!_expectingQueryResponse || ds == null || ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("PriorState"))
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmDatasetResponse>(ProcessSqlQuery), resp);
                return;
            }
            _expectingQueryResponse = false;
            Cursor = _savedCursor;
            _waitMessage.Close();
            _waitMessage = null;
            dataGridViewEvents.DataSource = ds.Tables[0];
            dataGridViewEvents.AutoResizeColumns();
            // Save is only possible when rows came back, so SaveToFile always has a bound table.
            buttonSave.Enabled = ds.Tables[0].Rows.Count > 0;
            if (!buttonSave.Enabled)
            {
                MessageBox.Show("No records found");
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"CSV File|*.csv|Text File|*.txt",
                Title = @"Save Event Log",
                InitialDirectory = DatabaseHistoryFolder,
                FileName = "EventLog_" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".csv"
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveToFile(saveFileDialog.FileName);
            }
        }

        private void SaveToFile(string fileName)
        {
            var table = (DataTable)dataGridViewEvents.DataSource;
            var lines = new List<string> { string.Join(",", table.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) };
            // Each field goes through CsvField, and each row becomes one line.
            lines.AddRange(table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(CsvField))));
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// For example, a comment say "hi", ok is written as "say ""hi"", ok".
        /// </summary>
        private static string CsvField(object value)
        {
            // Times use SqlTime; other values use the invariant culture, so decimals keep a dot
            // whatever the locale.
            var text = value is DateTime ? ((DateTime)value).SqlTime() : Convert.ToString(value, CultureInfo.InvariantCulture);
            // Comments may hold commas or quotes.
            return text.IndexOfAny(new[] { ',', '"', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        private void InitializeComponent()
        {
            panelQuery = new Panel();
            labelStart = new Label();
            dateTimePickerStart = new DateTimePicker();
            labelEnd = new Label();
            dateTimePickerEnd = new DateTimePicker();
            buttonRetrieve = new Button();
            buttonSave = new Button();
            dataGridViewEvents = new DataGridView();
            panelQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewEvents).BeginInit();
            SuspendLayout();
            // 
            // panelQuery
            // 
            panelQuery.Controls.AddRange(new Control[] { labelStart, dateTimePickerStart, labelEnd, dateTimePickerEnd, buttonRetrieve, buttonSave });
            panelQuery.Dock = DockStyle.Top;
            panelQuery.Size = new System.Drawing.Size(900, 36);
            // 
            // labelStart
            // 
            labelStart.AutoSize = true;
            labelStart.Location = new System.Drawing.Point(8, 11);
            labelStart.Text = "Start";
            // 
            // dateTimePickerStart
            // 
            dateTimePickerStart.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            dateTimePickerStart.Location = new System.Drawing.Point(45, 8);
            dateTimePickerStart.Size = new System.Drawing.Size(150, 20);
            dateTimePickerStart.TabIndex = 0;
            // 
            // labelEnd
            // 
            labelEnd.AutoSize = true;
            labelEnd.Location = new System.Drawing.Point(210, 11);
            labelEnd.Text = "End";
            // 
            // dateTimePickerEnd
            // 
            dateTimePickerEnd.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
            dateTimePickerEnd.Location = new System.Drawing.Point(242, 8);
            dateTimePickerEnd.Size = new System.Drawing.Size(150, 20);
            dateTimePickerEnd.TabIndex = 1;
            // 
            // buttonRetrieve
            // 
            buttonRetrieve.Location = new System.Drawing.Point(410, 6);
            buttonRetrieve.Size = new System.Drawing.Size(85, 24);
            buttonRetrieve.TabIndex = 2;
            buttonRetrieve.Text = "Retrieve";
            buttonRetrieve.Click += buttonRetrieve_Click;
            // 
            // buttonSave
            // 
            buttonSave.Enabled = false;
            buttonSave.Location = new System.Drawing.Point(505, 6);
            buttonSave.Size = new System.Drawing.Size(85, 24);
            buttonSave.TabIndex = 3;
            buttonSave.Text = "Save To File";
            buttonSave.Click += buttonSave_Click;
            // 
            // dataGridViewEvents
            // 
            dataGridViewEvents.AllowUserToAddRows = false;
            dataGridViewEvents.AllowUserToDeleteRows = false;
            dataGridViewEvents.Dock = DockStyle.Fill;
            dataGridViewEvents.ReadOnly = true;
            dataGridViewEvents.RowHeadersVisible = false;
            dataGridViewEvents.TabIndex = 4;
            // 
            // UserControlEventLog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dataGridViewEvents);
            Controls.Add(panelQuery);
            Name = "UserControlEventLog";
            Size = new System.Drawing.Size(900, 400);
            panelQuery.ResumeLayout(false);
            panelQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewEvents).EndInit();
            ResumeLayout(false);
        }
    }
}
