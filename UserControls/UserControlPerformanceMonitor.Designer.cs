namespace UserControls
{
    partial class UserControlPerformanceMonitor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.scatterGraph = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            this.xyCursor = new NationalInstruments.UI.XYCursor();
            this.scatterPlotHistogram = new NationalInstruments.UI.ScatterPlot();
            this.xAxisBins = new NationalInstruments.UI.XAxis();
            this.yAxisCounts = new NationalInstruments.UI.YAxis();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxUnderRange = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxMin = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxOverRange = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxMax = new System.Windows.Forms.ToolStripTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.histogramNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUpdateIntervalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBox1UpdateInterval = new System.Windows.Forms.ToolStripTextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStripTextBoxTotalCounts = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // scatterGraph
            // 
            this.scatterGraph.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.xyCursor});
            this.scatterGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scatterGraph.Location = new System.Drawing.Point(0, 58);
            this.scatterGraph.Margin = new System.Windows.Forms.Padding(4);
            this.scatterGraph.Name = "scatterGraph";
            this.scatterGraph.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlotHistogram});
            this.scatterGraph.Size = new System.Drawing.Size(891, 349);
            this.scatterGraph.TabIndex = 7;
            this.scatterGraph.UseColorGenerator = true;
            this.scatterGraph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxisBins});
            this.scatterGraph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxisCounts});
            // 
            // xyCursor
            // 
            this.xyCursor.Color = System.Drawing.Color.Plum;
            this.xyCursor.LabelVisible = true;
            this.xyCursor.Plot = this.scatterPlotHistogram;
            this.xyCursor.VerticalCrosshairLength = 5F;
            // 
            // scatterPlotHistogram
            // 
            this.scatterPlotHistogram.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlotHistogram.PointColor = System.Drawing.Color.MistyRose;
            this.scatterPlotHistogram.PointStyle = NationalInstruments.UI.PointStyle.EmptyCircle;
            this.scatterPlotHistogram.XAxis = this.xAxisBins;
            this.scatterPlotHistogram.YAxis = this.yAxisCounts;
            // 
            // xAxisBins
            // 
            this.xAxisBins.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxisBins.Range = new NationalInstruments.UI.Range(0, 1);
            // 
            // yAxisCounts
            // 
            this.yAxisCounts.MajorDivisions.GridVisible = true;
            this.yAxisCounts.MinorDivisions.Interval = 0.1;
            this.yAxisCounts.MinorDivisions.TickVisible = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripTextBoxUnderRange,
            this.toolStripLabel3,
            this.toolStripTextBoxMin,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.toolStripTextBoxOverRange,
            this.toolStripLabel4,
            this.toolStripTextBoxMax,
            this.toolStripLabel5,
            this.toolStripTextBoxTotalCounts});
            this.toolStrip1.Location = new System.Drawing.Point(0, 31);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(891, 27);
            this.toolStrip1.TabIndex = 8;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(136, 24);
            this.toolStripLabel1.Text = "Underrange Counts";
            // 
            // toolStripTextBoxUnderRange
            // 
            this.toolStripTextBoxUnderRange.Name = "toolStripTextBoxUnderRange";
            this.toolStripTextBoxUnderRange.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxUnderRange.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(75, 24);
            this.toolStripLabel3.Text = "Min Value";
            // 
            // toolStripTextBoxMin
            // 
            this.toolStripTextBoxMin.Name = "toolStripTextBoxMin";
            this.toolStripTextBoxMin.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxMin.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(127, 24);
            this.toolStripLabel2.Text = "Overrange Counts";
            // 
            // toolStripTextBoxOverRange
            // 
            this.toolStripTextBoxOverRange.Name = "toolStripTextBoxOverRange";
            this.toolStripTextBoxOverRange.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxOverRange.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(78, 24);
            this.toolStripLabel4.Text = "Max Value";
            // 
            // toolStripTextBoxMax
            // 
            this.toolStripTextBoxMax.Name = "toolStripTextBoxMax";
            this.toolStripTextBoxMax.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxMax.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.histogramNameToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.setUpdateIntervalToolStripMenuItem,
            this.toolStripTextBox1UpdateInterval});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(891, 31);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // histogramNameToolStripMenuItem
            // 
            this.histogramNameToolStripMenuItem.Name = "histogramNameToolStripMenuItem";
            this.histogramNameToolStripMenuItem.Size = new System.Drawing.Size(135, 27);
            this.histogramNameToolStripMenuItem.Text = "Histogram Name";
            this.histogramNameToolStripMenuItem.Click += new System.EventHandler(this.histogramNameToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(70, 27);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(55, 27);
            this.clearToolStripMenuItem.Text = "Clear";
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new System.Drawing.Size(77, 27);
            this.clearAllToolStripMenuItem.Text = "Clear All";
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            // 
            // setUpdateIntervalToolStripMenuItem
            // 
            this.setUpdateIntervalToolStripMenuItem.Name = "setUpdateIntervalToolStripMenuItem";
            this.setUpdateIntervalToolStripMenuItem.Size = new System.Drawing.Size(148, 27);
            this.setUpdateIntervalToolStripMenuItem.Text = "Set Update Interval";
            this.setUpdateIntervalToolStripMenuItem.Click += new System.EventHandler(this.setUpdateIntervalToolStripMenuItem_Click);
            // 
            // toolStripTextBox1UpdateInterval
            // 
            this.toolStripTextBox1UpdateInterval.Name = "toolStripTextBox1UpdateInterval";
            this.toolStripTextBox1UpdateInterval.Size = new System.Drawing.Size(40, 27);
            this.toolStripTextBox1UpdateInterval.TextBox.MinimumSize = new System.Drawing.Size(40, 0);
            this.toolStripTextBox1UpdateInterval.Text = "5";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // toolStripTextBoxTotalCounts
            // 
            this.toolStripTextBoxTotalCounts.Name = "toolStripTextBoxTotalCounts";
            this.toolStripTextBoxTotalCounts.Size = new System.Drawing.Size(90, 27);
            this.toolStripTextBoxTotalCounts.TextBox.MinimumSize = new System.Drawing.Size(90, 0);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(92, 24);
            this.toolStripLabel5.Text = "Total Counts";
            // 
            // UserControlPerformanceMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scatterGraph);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "UserControlPerformanceMonitor";
            this.Size = new System.Drawing.Size(891, 407);
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursor)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private NationalInstruments.UI.WindowsForms.ScatterGraph scatterGraph;
        private NationalInstruments.UI.XAxis xAxisBins;
        private NationalInstruments.UI.YAxis yAxisCounts;
        private NationalInstruments.UI.XYCursor xyCursor;
        private NationalInstruments.UI.ScatterPlot scatterPlotHistogram;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxUnderRange;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxOverRange;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxMin;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxMax;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem histogramNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setUpdateIntervalToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1UpdateInterval;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxTotalCounts;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
    }
}
