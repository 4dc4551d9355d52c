namespace UserControls
{
    partial class UserControlWaveform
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlWaveform));
            this.toolStripWaveform = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonYAxisX10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxdV = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxdT = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxdVdT = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel18 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxdVdTAvg = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel15 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxdVdTStdDev = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel22 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxVStdDev = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel24 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPointCount = new System.Windows.Forms.ToolStripTextBox();
            this.scatterGraph = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItemCopyX1 = new System.Windows.Forms.ToolStripMenuItem();
            this.xyCursorStart = new NationalInstruments.UI.XYCursor();
            this.scatterPlotVoltage = new NationalInstruments.UI.ScatterPlot();
            this.xAxisTime = new NationalInstruments.UI.XAxis();
            this.yAxisVoltage = new NationalInstruments.UI.YAxis();
            this.xyCursorEnd = new NationalInstruments.UI.XYCursor();
            this.scatterPlotCurrent = new NationalInstruments.UI.ScatterPlot();
            this.yAxisCurrent = new NationalInstruments.UI.YAxis();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelAmps = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxCurrent = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLeakage = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxCapacitance = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel20 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxError = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxAveSlopes = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripWaveform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursorStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursorEnd)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripWaveform
            // 
            this.toolStripWaveform.Enabled = false;
            this.toolStripWaveform.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonYAxisX10,
            this.toolStripSeparator7,
            this.toolStripLabel5,
            this.toolStripTextBoxdV,
            this.toolStripLabel6,
            this.toolStripTextBoxdT,
            this.toolStripLabel1,
            this.toolStripTextBoxdVdT,
            this.toolStripLabel18,
            this.toolStripTextBoxdVdTAvg,
            this.toolStripLabel15,
            this.toolStripTextBoxdVdTStdDev,
            this.toolStripLabel22,
            this.toolStripTextBoxVStdDev,
            this.toolStripLabel24,
            this.toolStripLabel4,
            this.toolStripTextBoxPointCount});
            this.toolStripWaveform.Location = new System.Drawing.Point(0, 0);
            this.toolStripWaveform.Name = "toolStripWaveform";
            this.toolStripWaveform.Size = new System.Drawing.Size(1129, 27);
            this.toolStripWaveform.TabIndex = 1;
            // 
            // toolStripButtonYAxisX10
            // 
            this.toolStripButtonYAxisX10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonYAxisX10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonYAxisX10.Image")));
            this.toolStripButtonYAxisX10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonYAxisX10.Name = "toolStripButtonYAxisX10";
            this.toolStripButtonYAxisX10.Size = new System.Drawing.Size(48, 24);
            this.toolStripButtonYAxisX10.Text = "YAxis";
            this.toolStripButtonYAxisX10.Click += new System.EventHandler(this.toolStripButtonYAxisX10_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(27, 24);
            this.toolStripLabel5.Text = "dV";
            // 
            // toolStripTextBoxdV
            // 
            this.toolStripTextBoxdV.Enabled = false;
            this.toolStripTextBoxdV.Name = "toolStripTextBoxdV";
            this.toolStripTextBoxdV.Size = new System.Drawing.Size(52, 27);
            this.toolStripTextBoxdV.TextBox.MinimumSize = new System.Drawing.Size(52, 0);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(26, 24);
            this.toolStripLabel6.Text = "dT";
            // 
            // toolStripTextBoxdT
            // 
            this.toolStripTextBoxdT.Enabled = false;
            this.toolStripTextBoxdT.Name = "toolStripTextBoxdT";
            this.toolStripTextBoxdT.Size = new System.Drawing.Size(65, 27);
            this.toolStripTextBoxdT.TextBox.MinimumSize = new System.Drawing.Size(65, 0);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(58, 24);
            this.toolStripLabel1.Text = "  dV/dT";
            // 
            // toolStripTextBoxdVdT
            // 
            this.toolStripTextBoxdVdT.Enabled = false;
            this.toolStripTextBoxdVdT.Name = "toolStripTextBoxdVdT";
            this.toolStripTextBoxdVdT.Size = new System.Drawing.Size(52, 27);
            this.toolStripTextBoxdVdT.TextBox.MinimumSize = new System.Drawing.Size(52, 0);
            // 
            // toolStripLabel18
            // 
            this.toolStripLabel18.Name = "toolStripLabel18";
            this.toolStripLabel18.Size = new System.Drawing.Size(82, 24);
            this.toolStripLabel18.Text = "  dVdT Avg";
            // 
            // toolStripTextBoxdVdTAvg
            // 
            this.toolStripTextBoxdVdTAvg.AutoSize = false;
            this.toolStripTextBoxdVdTAvg.Enabled = false;
            this.toolStripTextBoxdVdTAvg.Name = "toolStripTextBoxdVdTAvg";
            this.toolStripTextBoxdVdTAvg.Size = new System.Drawing.Size(65, 27);
            this.toolStripTextBoxdVdTAvg.TextBox.MinimumSize = new System.Drawing.Size(65, 0);
            // 
            // toolStripLabel15
            // 
            this.toolStripLabel15.Name = "toolStripLabel15";
            this.toolStripLabel15.Size = new System.Drawing.Size(91, 24);
            this.toolStripLabel15.Text = "  dVdT SD %";
            // 
            // toolStripTextBoxdVdTStdDev
            // 
            this.toolStripTextBoxdVdTStdDev.AutoSize = false;
            this.toolStripTextBoxdVdTStdDev.Enabled = false;
            this.toolStripTextBoxdVdTStdDev.Name = "toolStripTextBoxdVdTStdDev";
            this.toolStripTextBoxdVdTStdDev.Size = new System.Drawing.Size(55, 27);
            this.toolStripTextBoxdVdTStdDev.TextBox.MinimumSize = new System.Drawing.Size(55, 0);
            // 
            // toolStripLabel22
            // 
            this.toolStripLabel22.Name = "toolStripLabel22";
            this.toolStripLabel22.Size = new System.Drawing.Size(41, 24);
            this.toolStripLabel22.Text = "V SD";
            // 
            // toolStripTextBoxVStdDev
            // 
            this.toolStripTextBoxVStdDev.Enabled = false;
            this.toolStripTextBoxVStdDev.Name = "toolStripTextBoxVStdDev";
            this.toolStripTextBoxVStdDev.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxVStdDev.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // toolStripLabel24
            // 
            this.toolStripLabel24.Name = "toolStripLabel24";
            this.toolStripLabel24.Size = new System.Drawing.Size(31, 24);
            this.toolStripLabel24.Text = "mV";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(125, 24);
            this.toolStripLabel4.Text = "Number of Points";
            // 
            // toolStripTextBoxPointCount
            // 
            this.toolStripTextBoxPointCount.Enabled = false;
            this.toolStripTextBoxPointCount.Name = "toolStripTextBoxPointCount";
            this.toolStripTextBoxPointCount.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxPointCount.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // scatterGraph
            // 
            this.scatterGraph.ContextMenuStrip = this.contextMenuStrip;
            this.scatterGraph.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.xyCursorStart,
            this.xyCursorEnd});
            this.scatterGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scatterGraph.Location = new System.Drawing.Point(0, 54);
            this.scatterGraph.Margin = new System.Windows.Forms.Padding(4);
            this.scatterGraph.Name = "scatterGraph";
            this.scatterGraph.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlotVoltage,
            this.scatterPlotCurrent});
            this.scatterGraph.Size = new System.Drawing.Size(1129, 350);
            this.scatterGraph.TabIndex = 6;
            this.scatterGraph.UseColorGenerator = true;
            this.scatterGraph.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxisTime});
            this.scatterGraph.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxisVoltage,
            this.yAxisCurrent});
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItemCopyX1});
            this.contextMenuStrip.Name = "contextMenuStripX1";
            this.contextMenuStrip.Size = new System.Drawing.Size(164, 28);
            // 
            // copyToolStripMenuItemCopyX1
            // 
            this.copyToolStripMenuItemCopyX1.Name = "copyToolStripMenuItemCopyX1";
            this.copyToolStripMenuItemCopyX1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItemCopyX1.Size = new System.Drawing.Size(163, 24);
            this.copyToolStripMenuItemCopyX1.Text = "Copy";
            this.copyToolStripMenuItemCopyX1.Click += new System.EventHandler(this.copyToolStripMenuItemCopyX1_Click);
            // 
            // xyCursorStart
            // 
            this.xyCursorStart.Color = System.Drawing.Color.Plum;
            this.xyCursorStart.LabelVisible = true;
            this.xyCursorStart.Plot = this.scatterPlotVoltage;
            this.xyCursorStart.VerticalCrosshairLength = 5F;
            // 
            // scatterPlotVoltage
            // 
            this.scatterPlotVoltage.PointColor = System.Drawing.Color.MistyRose;
            this.scatterPlotVoltage.PointStyle = NationalInstruments.UI.PointStyle.EmptyCircle;
            this.scatterPlotVoltage.XAxis = this.xAxisTime;
            this.scatterPlotVoltage.YAxis = this.yAxisVoltage;
            // 
            // xAxisTime
            // 
            this.xAxisTime.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxisTime.Range = new NationalInstruments.UI.Range(0D, 1D);
            // 
            // yAxisVoltage
            // 
            this.yAxisVoltage.MajorDivisions.GridVisible = true;
            this.yAxisVoltage.MinorDivisions.Interval = 0.1D;
            this.yAxisVoltage.MinorDivisions.TickVisible = true;
            this.yAxisVoltage.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisVoltage.Range = new NationalInstruments.UI.Range(0D, 4D);
            // 
            // xyCursorEnd
            // 
            this.xyCursorEnd.Color = System.Drawing.Color.Plum;
            this.xyCursorEnd.LabelVisible = true;
            this.xyCursorEnd.Plot = this.scatterPlotVoltage;
            this.xyCursorEnd.VerticalCrosshairLength = 5F;
            // 
            // scatterPlotCurrent
            // 
            this.scatterPlotCurrent.LineColor = System.Drawing.Color.WhiteSmoke;
            this.scatterPlotCurrent.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotCurrent.ProcessSpecialValues = true;
            this.scatterPlotCurrent.XAxis = this.xAxisTime;
            this.scatterPlotCurrent.YAxis = this.yAxisCurrent;
            // 
            // yAxisCurrent
            // 
            this.yAxisCurrent.Caption = "pico-Amps";
            this.yAxisCurrent.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisCurrent.Range = new NationalInstruments.UI.Range(-20D, 20D);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelAmps,
            this.toolStripTextBoxCurrent,
            this.toolStripLabel2,
            this.toolStripTextBoxLeakage,
            this.toolStripLabel3,
            this.toolStripTextBoxCapacitance,
            this.toolStripLabel20,
            this.toolStripTextBoxError,
            this.toolStripLabel7,
            this.toolStripTextBoxAveSlopes});
            this.toolStrip1.Location = new System.Drawing.Point(0, 27);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1129, 27);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabelAmps
            // 
            this.toolStripLabelAmps.Name = "toolStripLabelAmps";
            this.toolStripLabelAmps.Size = new System.Drawing.Size(80, 24);
            this.toolStripLabelAmps.Text = "X10(amps)";
            // 
            // toolStripTextBoxCurrent
            // 
            this.toolStripTextBoxCurrent.Enabled = false;
            this.toolStripTextBoxCurrent.Name = "toolStripTextBoxCurrent";
            this.toolStripTextBoxCurrent.Size = new System.Drawing.Size(92, 27);
            this.toolStripTextBoxCurrent.TextBox.MinimumSize = new System.Drawing.Size(92, 0);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(93, 24);
            this.toolStripLabel2.Text = "Leakage (fA)";
            // 
            // toolStripTextBoxLeakage
            // 
            this.toolStripTextBoxLeakage.Enabled = false;
            this.toolStripTextBoxLeakage.Name = "toolStripTextBoxLeakage";
            this.toolStripTextBoxLeakage.Size = new System.Drawing.Size(80, 27);
            this.toolStripTextBoxLeakage.TextBox.MinimumSize = new System.Drawing.Size(80, 0);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(90, 24);
            this.toolStripLabel3.Text = "Capacitance";
            // 
            // toolStripTextBoxCapacitance
            // 
            this.toolStripTextBoxCapacitance.Enabled = false;
            this.toolStripTextBoxCapacitance.Name = "toolStripTextBoxCapacitance";
            this.toolStripTextBoxCapacitance.Size = new System.Drawing.Size(80, 27);
            this.toolStripTextBoxCapacitance.TextBox.MinimumSize = new System.Drawing.Size(80, 0);
            // 
            // toolStripLabel20
            // 
            this.toolStripLabel20.Name = "toolStripLabel20";
            this.toolStripLabel20.Size = new System.Drawing.Size(41, 24);
            this.toolStripLabel20.Text = "Error";
            // 
            // toolStripTextBoxError
            // 
            this.toolStripTextBoxError.Enabled = false;
            this.toolStripTextBoxError.Name = "toolStripTextBoxError";
            this.toolStripTextBoxError.Size = new System.Drawing.Size(52, 27);
            this.toolStripTextBoxError.TextBox.MinimumSize = new System.Drawing.Size(52, 0);
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new System.Drawing.Size(121, 24);
            this.toolStripLabel7.Text = "Averaged Slopes";
            // 
            // toolStripTextBoxAveSlopes
            // 
            this.toolStripTextBoxAveSlopes.Enabled = false;
            this.toolStripTextBoxAveSlopes.Name = "toolStripTextBoxAveSlopes";
            this.toolStripTextBoxAveSlopes.Size = new System.Drawing.Size(30, 27);
            this.toolStripTextBoxAveSlopes.TextBox.MinimumSize = new System.Drawing.Size(30, 0);
            // 
            // UserControlWaveform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scatterGraph);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.toolStripWaveform);
            this.Name = "UserControlWaveform";
            this.Size = new System.Drawing.Size(1129, 404);
            this.toolStripWaveform.ResumeLayout(false);
            this.toolStripWaveform.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scatterGraph)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xyCursorStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyCursorEnd)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripWaveform;
        private System.Windows.Forms.ToolStripButton toolStripButtonYAxisX10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripLabel toolStripLabel5;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxdV;
        private System.Windows.Forms.ToolStripLabel toolStripLabel6;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxdT;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxdVdT;
        private System.Windows.Forms.ToolStripLabel toolStripLabel18;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxdVdTAvg;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPointCount;
        private NationalInstruments.UI.WindowsForms.ScatterGraph scatterGraph;
        private NationalInstruments.UI.XYCursor xyCursorStart;
        private NationalInstruments.UI.ScatterPlot scatterPlotVoltage;
        private NationalInstruments.UI.XAxis xAxisTime;
        private NationalInstruments.UI.YAxis yAxisVoltage;
        private NationalInstruments.UI.XYCursor xyCursorEnd;
        private NationalInstruments.UI.ScatterPlot scatterPlotCurrent;
        private NationalInstruments.UI.YAxis yAxisCurrent;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItemCopyX1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelAmps;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCurrent;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLeakage;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCapacitance;
        private System.Windows.Forms.ToolStripLabel toolStripLabel20;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxError;
        private System.Windows.Forms.ToolStripLabel toolStripLabel15;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxdVdTStdDev;
        private System.Windows.Forms.ToolStripLabel toolStripLabel22;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxVStdDev;
        private System.Windows.Forms.ToolStripLabel toolStripLabel24;
        private System.Windows.Forms.ToolStripLabel toolStripLabel7;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxAveSlopes;
    }
}
