using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Model.Configurations;
using Model.MvvmMessages;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace UserControls
{
    /// <summary>
    /// Live plots of up to four scalar measurements on one graph, each one's readings optionally
    /// logged to a CSV file in the live logging folder.
    /// </summary>
    public class UserControlMeasurementPlot : UserControl
    {
        /// <summary>
        /// PlotItem's colour and point style pools hold four entries.
        /// </summary>
        private const int MaxPlots = 4;
        private readonly bool _factoryMode;
        private readonly Dictionary<string, ScalarMeasurementConfiguration> _configurations = new Dictionary<string, ScalarMeasurementConfiguration>();
        private readonly Dictionary<string, PlotItem> _plotItems = new Dictionary<string, PlotItem>();
        /// <summary>
        /// When the first of the open plots was added; all plots share the one time axis, so
        /// their X values count seconds from here.
        /// </summary>
        private DateTime _startTime;
        private string _liveLoggingFolder;

        private ToolStrip toolStrip1;
        private ToolStripLabel toolStripLabelMeasurement;
        private ToolStripComboBox toolStripComboBoxMeasurement;
        private ToolStripButton toolStripButtonAdd;
        private ToolStripButton toolStripButtonRemove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel toolStripLabelSpan;
        private ToolStripComboBox toolStripComboBoxSpan;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonLog;
        private ScatterGraph scatterGraph;
        private XAxis xAxisTime;

        public UserControlMeasurementPlot(string liveLoggingFolder, bool factoryMode)
        {
            InitializeComponent();
            _liveLoggingFolder = liveLoggingFolder;
            _factoryMode = factoryMode;
            Messenger.Default.Register<mvvmGetAllConfigurationsResponse>(this, ProcessConfigurationList);
            Messenger.Default.Register<mvvmScalarMeasurement>(this, ProcessMeasurement);
        }

        public string LiveLoggingFolder
        {
            get { return _liveLoggingFolder; }
            set { _liveLoggingFolder = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Closes the log files and gives the colours back to the shared pools.
                foreach (PlotItem item in _plotItems.Values)
                {
                    item.CloseItem(scatterGraph);
                }
                _plotItems.Clear();
            }
            base.Dispose(disposing);
        }

        private void ProcessConfigurationList(mvvmGetAllConfigurationsResponse resp)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmGetAllConfigurationsResponse>(ProcessConfigurationList), resp);
                return;
            }
            // Each list replaces the last; the selection stays on the same name when it is still there.
            var selected = toolStripComboBoxMeasurement.Text;
            _configurations.Clear();
            toolStripComboBoxMeasurement.Items.Clear();
            foreach (Configuration cfg in resp.ConfigurationList)
            {
                if (cfg.Type == "ScalarMeasurement" && (_factoryMode || !cfg.FactoryUseOnly))
                {
                    _configurations[cfg.Name] = (ScalarMeasurementConfiguration)cfg;
                    toolStripComboBoxMeasurement.Items.Add(cfg.Name);
                }
            }
            toolStripComboBoxMeasurement.SelectedItem = selected;
            if (toolStripComboBoxMeasurement.SelectedIndex < 0 && toolStripComboBoxMeasurement.Items.Count > 0)
            {
                toolStripComboBoxMeasurement.SelectedIndex = 0;
            }
        }

        private void ProcessMeasurement(mvvmScalarMeasurement msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmScalarMeasurement>(ProcessMeasurement), msg);
                return;
            }
            PlotItem item;
            if (_plotItems.TryGetValue(msg.Measurement.Name, out item))
            {
                var span = TimeSpan.FromMinutes(int.Parse(toolStripComboBoxSpan.Text));
                item.PlotXYAppend((DateTime.Now - _startTime).TotalSeconds, msg.Measurement.Value, span);
                // Writes only while the item's file is open.
                item.WriteDataToFile(msg.Measurement.Value);
            }
        }

        private void OpenLogFile(PlotItem item)
        {
            item.FileName = item.MeasConfig.Name + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".csv";
            item.OpenFile(_liveLoggingFolder);
        }

        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
            var name = toolStripComboBoxMeasurement.Text;
            if (name == "" || _plotItems.ContainsKey(name))
            {
                return;
            }
            if (_plotItems.Count == MaxPlots)
            {
                MessageBox.Show("At most " + MaxPlots + " measurements can be plotted. Remove one first.");
                return;
            }
            if (_plotItems.Count == 0)
            {
                _startTime = DateTime.Now;
            }
            var item = new PlotItem(scatterGraph, _configurations[name]);
            _plotItems.Add(name, item);
            if (toolStripButtonLog.Checked)
            {
                OpenLogFile(item);
            }
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            // Removes the plot of the measurement selected in the list.
            PlotItem item;
            if (_plotItems.TryGetValue(toolStripComboBoxMeasurement.Text, out item))
            {
                item.CloseItem(scatterGraph);
                _plotItems.Remove(toolStripComboBoxMeasurement.Text);
            }
        }

        private void toolStripButtonLog_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the button: checked opens a file per plot, unchecked
            // closes them.
            foreach (PlotItem item in _plotItems.Values)
            {
                if (toolStripButtonLog.Checked)
                {
                    OpenLogFile(item);
                }
                else
                {
                    item.CloseFile();
                }
            }
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolStripLabelMeasurement = new ToolStripLabel();
            this.toolStripComboBoxMeasurement = new ToolStripComboBox();
            this.toolStripButtonAdd = new ToolStripButton();
            this.toolStripButtonRemove = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripLabelSpan = new ToolStripLabel();
            this.toolStripComboBoxSpan = new ToolStripComboBox();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonLog = new ToolStripButton();
            this.scatterGraph = new ScatterGraph();
            this.xAxisTime = new XAxis();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripLabelMeasurement,
            this.toolStripComboBoxMeasurement,
            this.toolStripButtonAdd,
            this.toolStripButtonRemove,
            this.toolStripSeparator1,
            this.toolStripLabelSpan,
            this.toolStripComboBoxSpan,
            this.toolStripSeparator2,
            this.toolStripButtonLog});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1036, 28);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripLabelMeasurement
            // 
            this.toolStripLabelMeasurement.Name = "toolStripLabelMeasurement";
            this.toolStripLabelMeasurement.Text = "Measurement";
            // 
            // toolStripComboBoxMeasurement
            // 
            this.toolStripComboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxMeasurement.Name = "toolStripComboBoxMeasurement";
            this.toolStripComboBoxMeasurement.Size = new System.Drawing.Size(200, 28);
            // 
            // toolStripButtonAdd
            // 
            this.toolStripButtonAdd.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Text = "Add Plot";
            this.toolStripButtonAdd.Click += new EventHandler(this.toolStripButtonAdd_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Text = "Remove Plot";
            this.toolStripButtonRemove.Click += new EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripLabelSpan
            // 
            this.toolStripLabelSpan.Name = "toolStripLabelSpan";
            this.toolStripLabelSpan.Text = "Time Span (min)";
            // 
            // toolStripComboBoxSpan
            // 
            this.toolStripComboBoxSpan.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxSpan.Items.AddRange(new object[] { "1", "2", "5", "10", "30", "60" });
            this.toolStripComboBoxSpan.Name = "toolStripComboBoxSpan";
            this.toolStripComboBoxSpan.SelectedIndex = 3;
            this.toolStripComboBoxSpan.Size = new System.Drawing.Size(60, 28);
            // 
            // toolStripButtonLog
            // 
            this.toolStripButtonLog.CheckOnClick = true;
            this.toolStripButtonLog.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLog.Name = "toolStripButtonLog";
            this.toolStripButtonLog.Text = "Log";
            this.toolStripButtonLog.Click += new EventHandler(this.toolStripButtonLog_Click);
            // 
            // scatterGraph
            // 
            this.scatterGraph.Dock = DockStyle.Fill;
            this.scatterGraph.Location = new System.Drawing.Point(0, 28);
            this.scatterGraph.Name = "scatterGraph";
            this.scatterGraph.Size = new System.Drawing.Size(1036, 452);
            this.scatterGraph.TabIndex = 1;
            this.scatterGraph.XAxes.AddRange(new XAxis[] { this.xAxisTime });
            // 
            // xAxisTime
            // 
            this.xAxisTime.Caption = "Time (s)";
            this.xAxisTime.Mode = AxisMode.Fixed;
            this.xAxisTime.Range = new Range(0D, 600D);
            // 
            // UserControlMeasurementPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.scatterGraph);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserControlMeasurementPlot";
            this.Size = new System.Drawing.Size(1036, 480);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
