namespace ValsaVex
{
    using GalaSoft.MvvmLight.Messaging;
    using Model.DataService;
    using Model.Measurements;
    using Model.MvvmMessages;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows how many records each measurement has in the unit's ScalarMeasurement table, from one
    /// query sent when the dialog opens.
    /// </summary>
    public class FormMeasurementDatabaseCount : Form
    {
        private readonly List<ScalarMeasurement> _measurements;
        private readonly SentryDataService _dataService;
        private bool _expectingQueryResponse;
        private DataGridView dataGridViewCount;
        private Button buttonClose;

        public FormMeasurementDatabaseCount(List<ScalarMeasurement> measurements, SentryDataService dataService)
        {
            InitializeComponent();
            _measurements = measurements;
            _dataService = dataService;
            foreach (ScalarMeasurement measurement in measurements)
            {
                dataGridViewCount.Rows.Add(measurement.Name, "");
            }
        }

        private void FormMeasurementDatabaseCount_Load(object sender, EventArgs e)
        {
            // One parameter per name: @name0, @name1, ...
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            foreach (ScalarMeasurement measurement in _measurements)
            {
                parameters["@name" + parameters.Count] = measurement.Name;
            }
            Messenger.Default.Register<mvvmDatasetResponse>(this, ProcessSqlQuery);
            _expectingQueryResponse = true;
            _dataService.SendSqlQuery("SELECT Configuration.Name, COUNT(*) AS RecordCount FROM ScalarMeasurement " +
                "INNER JOIN Configuration ON ScalarMeasurement.ConfigurationId = Configuration.ConfigurationId " +
                "WHERE Configuration.Name IN (" + string.Join(", ", parameters.Keys) + ") GROUP BY Configuration.Name", parameters);
        }

        private void ProcessSqlQuery(mvvmDatasetResponse resp)
        {
            // Other windows' replies come as the same message: ours is the one with a RecordCount column.
            if (!_expectingQueryResponse || resp.Dataset.Tables.Count == 0 || !resp.Dataset.Tables[0].Columns.Contains("RecordCount"))
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmDatasetResponse>(ProcessSqlQuery), resp);
                return;
            }
            _expectingQueryResponse = false;
            Dictionary<string, long> counts = new Dictionary<string, long>();
            foreach (DataRow row in resp.Dataset.Tables[0].Rows)
            {
                counts[(string)row["Name"]] = Convert.ToInt64(row["RecordCount"]);
            }
            foreach (DataGridViewRow row in dataGridViewCount.Rows)
            {
                long count;
                counts.TryGetValue((string)row.Cells[0].Value, out count);
                row.Cells[1].Value = count;
            }
        }

        private void FormMeasurementDatabaseCount_FormClosed(object sender, FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
        }

        private void InitializeComponent()
        {
            dataGridViewCount = new DataGridView();
            buttonClose = new Button();
            ((ISupportInitialize)dataGridViewCount).BeginInit();
            SuspendLayout();
            dataGridViewCount.AllowUserToAddRows = false;
            dataGridViewCount.AllowUserToDeleteRows = false;
            dataGridViewCount.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridViewCount.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridViewCount.Columns.Add("Name", "Name");
            dataGridViewCount.Columns.Add("Count", "Count");
            dataGridViewCount.Location = new Point(12, 12);
            dataGridViewCount.ReadOnly = true;
            dataGridViewCount.RowHeadersVisible = false;
            dataGridViewCount.Size = new Size(300, 300);
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(237, 322);
            buttonClose.Text = "Close";
            CancelButton = buttonClose;
            ClientSize = new Size(324, 357);
            Controls.Add(dataGridViewCount);
            Controls.Add(buttonClose);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Measurement Count";
            Load += new EventHandler(FormMeasurementDatabaseCount_Load);
            FormClosed += new FormClosedEventHandler(FormMeasurementDatabaseCount_FormClosed);
            ((ISupportInitialize)dataGridViewCount).EndInit();
            ResumeLayout(false);
        }
    }
}
