/*
 * Plots the history of one scalar measurement between two times. Configuration list messages fill
 * the measurement box with scalar measurements, showing factory-only ones only in factory mode.
 * Retrieve checks the times, sets the x axis to hours from the start, and sends a query for up to
 * RowLimit rows of the chosen name. The matching reply is kept in _history, turned into hours from
 * the start, and plotted on a new scaled y axis. Save writes the kept rows as Time,Value lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model.Configurations;
using Model.DataService;
using Model.MvvmMessages;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace UserControls
{
    /// <summary>
    /// One scalar measurement's history between two times, read from the unit's database, plotted
    /// and saved as CSV.
    /// </summary>
    public class UserControlHistoryPlot : UserControl
    {
        /// <summary>
        /// Placed into the query text as the TOP count.
        /// </summary>
        private const int RowLimit = 10000;
        private readonly SentryDataService _dataService;
        private readonly bool _factoryMode;
        /// <summary>
        /// Keyed by name, matching the combo box items, so Retrieve can look up the selection by
        /// its text.
        /// </summary>
        private readonly Dictionary<string, ScalarMeasurementConfiguration> _configurations = new Dictionary<string, ScalarMeasurementConfiguration>();
        private string _databaseHistoryFolder;

        /// <summary>
        /// Set by Retrieve, and cleared only by a reply that passes the Value-column check.
        /// </summary>
        private bool _expectingQueryResponse;
        private FormWaitMessage _waitMessage;
        // The measurement and start time of the last query, and its rows once they arrive.
        private ScalarMeasurementConfiguration _queryConfiguration;
        private DateTime _queryStart;
        private DataTable _history;

        private Panel panelTop;
        private Label labelMeasurement;
        private ComboBox comboBoxMeasurement;
        private Label labelStart;
        private DateTimePicker dateTimePickerStart;
        private Label labelEnd;
        private DateTimePicker dateTimePickerEnd;
        private Button buttonRetrieve;
        private Button buttonSave;
        private ScatterGraph scatterGraph;
        private XAxis xAxisTime;
        private YAxis yAxis;
        private ScatterPlot scatterPlot;

        public UserControlHistoryPlot(SentryDataService dataService, string databaseHistoryFolder, bool factoryMode)
        {
            InitializeComponent();
            _dataService = dataService;
            _databaseHistoryFolder = databaseHistoryFolder;
            _factoryMode = factoryMode;
            dateTimePickerEnd.Value = DateTime.Today.AddDays(1);
            // Start is derived from End, so the default range is today's midnight to tomorrow's
            // midnight.
            dateTimePickerStart.Value = dateTimePickerEnd.Value.AddDays(-1);
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
            Messenger.Default.Register<mvvmDatasetResponse>(this, ProcessSqlQuery);
        }

        public string DatabaseHistoryFolder
        {
            get { return _databaseHistoryFolder; }
            set { _databaseHistoryFolder = value; }
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessConfigurationList), resp);
                return;
            }
            // Each list replaces the last; the selection stays on the same name when it is still there.
            var selected = comboBoxMeasurement.Text;
            _configurations.Clear();
            comboBoxMeasurement.Items.Clear();
            foreach (Configuration cfg in resp.ConfigurationList)
            {
                if (cfg.Type == "ScalarMeasurement" && (_factoryMode || !cfg.FactoryUseOnly))
                {
                    _configurations[cfg.Name] = (ScalarMeasurementConfiguration)cfg;
                    comboBoxMeasurement.Items.Add(cfg.Name);
                }
            }
            // If the old name is gone or nothing was selected, the first measurement is chosen
            // instead.
            comboBoxMeasurement.SelectedItem = selected;
            if (comboBoxMeasurement.SelectedIndex < 0 && comboBoxMeasurement.Items.Count > 0)
            {
                comboBoxMeasurement.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// _queryConfiguration and _queryStart are fixed here, so the reply and Save use the values
        /// from this Retrieve even if the pickers change later.
        /// </summary>
        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            if (comboBoxMeasurement.SelectedIndex < 0)
            {
                return;
            }
            // Equal times are rejected too, which keeps the axis range below above zero.
            if (dateTimePickerStart.Value >= dateTimePickerEnd.Value)
            {
                MessageBox.Show("The start time must be before the end time.");
                return;
            }
            _queryConfiguration = _configurations[comboBoxMeasurement.Text];
            _queryStart = dateTimePickerStart.Value;
            xAxisTime.Caption = "Hours from " + _queryStart.SqlTime();
            // For example, 00:00 to 00:00 the next day gives an axis from 0 to 24 hours.
            xAxisTime.Range = new Range(0, (dateTimePickerEnd.Value - _queryStart).TotalHours);
            buttonSave.Enabled = false;
            // The flag is set before the query is sent, so a quick reply is not missed.
            _expectingQueryResponse = true;
            // A wait window left from an unanswered Retrieve is closed, so repeated clicks don't
            // stack windows.
            if (_waitMessage != null)
            {
                _waitMessage.Close();
            }
            _waitMessage = new FormWaitMessage("Retrieving Data\r\nPlease Wait");
            _waitMessage.Show();
            // Ordered by time, so the plot line joins the points in time order.
            _dataService.SendSqlQuery(@"SELECT TOP(" + RowLimit + @") ScalarMeasurement.Time, ScalarMeasurement.Value
            FROM Configuration
            INNER JOIN ScalarMeasurement ON Configuration.ConfigurationId = ScalarMeasurement.ConfigurationId
            WHERE (Configuration.Name = @name) AND (ScalarMeasurement.Time >= @start) AND (ScalarMeasurement.Time <= @end)
            ORDER BY ScalarMeasurement.Time",
                new Dictionary<string, object> { { "@name", _queryConfiguration.Name }, { "@start", _queryStart }, { "@end", dateTimePickerEnd.Value } });
        }

        private void ProcessSqlQuery(mvvmDatasetResponse resp)
        {
            // Other windows' queries are answered with the same message: only a reply while this
            // tab waits, with a Value column, is taken.
            if (!_expectingQueryResponse)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmDatasetResponse>(ProcessSqlQuery), resp);
                return;
            }
            var ds = resp.Dataset;
            // A reply without a Value column leaves the flag set, so this tab keeps waiting for
            // its own reply.
            if (ds == null || ds.Tables.Count == 0 || !ds.Tables[0].Columns.Contains("Value"))
            {
                return;
            }
            _expectingQueryResponse = false;
            _waitMessage.Close();
            _waitMessage = null;

            // Kept for Save, which writes these same rows.
            _history = ds.Tables[0];
            var x = new double[_history.Rows.Count];
            var y = new double[_history.Rows.Count];
            for (var i = 0; i < x.Length; i++)
            {
                // For example, a row at 06:30 with a start of 00:00 gives x = 6.5.
                x[i] = (_history.Rows[i].Field<DateTime>("Time") - _queryStart).TotalHours;
                y[i] = _history.Rows[i].Field<double>("Value");
            }
            // Each reply gets a new scaled axis for its measurement in place of the last one.
            scatterGraph.YAxes.Remove(scatterPlot.YAxis);
            // The new axis is built from the configuration of this query.
            scatterPlot.YAxis = YAxisScaled.CreateScaledYAxis(scatterGraph, _queryConfiguration, Color.Lime);
            scatterPlot.PlotXY(x, y);
            ((YAxisScaled)scatterPlot.YAxis).Scale(scatterPlot);
            // Save stays disabled on an empty result, so _history and _queryConfiguration are set
            // whenever Save can run.
            buttonSave.Enabled = x.Length > 0;
            if (x.Length == 0)
            {
                MessageBox.Show("No records found for the selected measurement");
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"CSV File|*.csv|Text File|*.txt",
                Title = @"Save Measurement History",
                InitialDirectory = _databaseHistoryFolder,
                FileName = _queryConfiguration.Name + "_History_" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".csv"
            };
            // Save uses the rows of the last accepted reply, not the current picker values.
            if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != "")
            {
                using (var writer = new StreamWriter(saveFileDialog.FileName))
                {
                    writer.WriteLine("Time,Value");
                    foreach (DataRow row in _history.Rows)
                    {
                        writer.WriteLine(row.Field<DateTime>("Time").SqlTime() + "," + row.Field<double>("Value").FormatWithFloatingDP());
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.panelTop = new Panel();
            this.labelMeasurement = new Label();
            this.comboBoxMeasurement = new ComboBox();
            this.labelStart = new Label();
            this.dateTimePickerStart = new DateTimePicker();
            this.labelEnd = new Label();
            this.dateTimePickerEnd = new DateTimePicker();
            this.buttonRetrieve = new Button();
            this.buttonSave = new Button();
            this.scatterGraph = new ScatterGraph();
            this.xAxisTime = new XAxis();
            this.yAxis = new YAxis();
            this.scatterPlot = new ScatterPlot();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelMeasurement);
            this.panelTop.Controls.Add(this.comboBoxMeasurement);
            this.panelTop.Controls.Add(this.labelStart);
            this.panelTop.Controls.Add(this.dateTimePickerStart);
            this.panelTop.Controls.Add(this.labelEnd);
            this.panelTop.Controls.Add(this.dateTimePickerEnd);
            this.panelTop.Controls.Add(this.buttonRetrieve);
            this.panelTop.Controls.Add(this.buttonSave);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(1036, 36);
            this.panelTop.TabIndex = 0;
            // 
            // labelMeasurement
            // 
            this.labelMeasurement.AutoSize = true;
            this.labelMeasurement.Location = new Point(4, 10);
            this.labelMeasurement.Name = "labelMeasurement";
            this.labelMeasurement.Text = "Measurement";
            // 
            // comboBoxMeasurement
            // 
            this.comboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.Location = new Point(104, 6);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new Size(200, 24);
            this.comboBoxMeasurement.TabIndex = 1;
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new Point(316, 10);
            this.labelStart.Name = "labelStart";
            this.labelStart.Text = "Start";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.CustomFormat = "MM/dd/yyyy  HH:mm:ss";
            this.dateTimePickerStart.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerStart.Location = new Point(356, 6);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new Size(190, 24);
            this.dateTimePickerStart.TabIndex = 2;
            // 
            // labelEnd
            // 
            this.labelEnd.AutoSize = true;
            this.labelEnd.Location = new Point(558, 10);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.Text = "End";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.CustomFormat = "MM/dd/yyyy  HH:mm:ss";
            this.dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
            this.dateTimePickerEnd.Location = new Point(592, 6);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new Size(190, 24);
            this.dateTimePickerEnd.TabIndex = 3;
            // 
            // buttonRetrieve
            // 
            this.buttonRetrieve.Location = new Point(796, 5);
            this.buttonRetrieve.Name = "buttonRetrieve";
            this.buttonRetrieve.Size = new Size(90, 26);
            this.buttonRetrieve.TabIndex = 4;
            this.buttonRetrieve.Text = "Retrieve";
            this.buttonRetrieve.Click += new EventHandler(this.buttonRetrieve_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Location = new Point(892, 5);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(90, 26);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // scatterGraph
            // 
            this.scatterGraph.Dock = DockStyle.Fill;
            this.scatterGraph.Location = new Point(0, 36);
            this.scatterGraph.Name = "scatterGraph";
            this.scatterGraph.Plots.AddRange(new ScatterPlot[] { this.scatterPlot });
            this.scatterGraph.Size = new Size(1036, 444);
            this.scatterGraph.TabIndex = 6;
            this.scatterGraph.XAxes.AddRange(new XAxis[] { this.xAxisTime });
            this.scatterGraph.YAxes.AddRange(new YAxis[] { this.yAxis });
            // 
            // xAxisTime
            // 
            this.xAxisTime.Mode = AxisMode.Fixed;
            this.xAxisTime.Range = new Range(0D, 24D);
            // 
            // yAxis
            // 
            this.yAxis.Mode = AxisMode.Fixed;
            // 
            // scatterPlot
            // 
            this.scatterPlot.LineColor = Color.Lime;
            this.scatterPlot.PointColor = Color.Lime;
            this.scatterPlot.PointStyle = PointStyle.Cross;
            this.scatterPlot.XAxis = this.xAxisTime;
            this.scatterPlot.YAxis = this.yAxis;
            // 
            // UserControlHistoryPlot
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.scatterGraph);
            this.Controls.Add(this.panelTop);
            this.Name = "UserControlHistoryPlot";
            this.Size = new Size(1036, 480);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
