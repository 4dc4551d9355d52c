namespace UserControls
{
    partial class UserControlElectrometerWaveform
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlElectrometerWaveform));
            this.splitContainerPlots = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxGain1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxRange1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel25 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxRangeMode = new System.Windows.Forms.ToolStripComboBox();
            this.scatterPlotHVX10 = new NationalInstruments.UI.ScatterPlot();
            this.xAxisTimeX10 = new NationalInstruments.UI.XAxis();
            this.yAxisX10HV = new NationalInstruments.UI.YAxis();
            this.scatterPlotCurrentX10 = new NationalInstruments.UI.ScatterPlot();
            this.yAxisCurrentX10 = new NationalInstruments.UI.YAxis();
            this.scatterPlotVoltageX10 = new NationalInstruments.UI.ScatterPlot();
            this.yAxisVoltageX10 = new NationalInstruments.UI.YAxis();
            this.xyX10CursorEnd = new NationalInstruments.UI.XYCursor();
            this.xyX10CursorStart = new NationalInstruments.UI.XYCursor();
            this.scatterPlotHVX1 = new NationalInstruments.UI.ScatterPlot();
            this.xAxisTimeX1 = new NationalInstruments.UI.XAxis();
            this.yAxisHvX1 = new NationalInstruments.UI.YAxis();
            this.scatterPlotCurrentX1 = new NationalInstruments.UI.ScatterPlot();
            this.yAxisCurrentX1 = new NationalInstruments.UI.YAxis();
            this.scatterPlotVoltageX1 = new NationalInstruments.UI.ScatterPlot();
            this.yAxisVoltageX1 = new NationalInstruments.UI.YAxis();
            this.xyX1CursorEnd = new NationalInstruments.UI.XYCursor();
            this.xyX1CursorStart = new NationalInstruments.UI.XYCursor();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.logDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonSingleTrigger = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonContinous = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel14 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxX10X1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel16 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxX10X1RatioAvg = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxCurrentOutput = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel26 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxHV = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSetCurrent = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonResetStats = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPlots)).BeginInit();
            this.splitContainerPlots.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xyX10CursorEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX10CursorStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX1CursorEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX1CursorStart)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerPlots
            // 
            this.splitContainerPlots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerPlots.Location = new System.Drawing.Point(0, 55);
            this.splitContainerPlots.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainerPlots.Name = "splitContainerPlots";
            this.splitContainerPlots.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerPlots.Size = new System.Drawing.Size(1152, 649);
            this.splitContainerPlots.SplitterDistance = 315;
            this.splitContainerPlots.SplitterWidth = 5;
            this.splitContainerPlots.TabIndex = 10;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel10,
            this.toolStripComboBoxGain1,
            this.toolStripLabel11,
            this.toolStripComboBoxRange1,
            this.toolStripLabel25,
            this.toolStripComboBoxRangeMode});
            this.toolStrip1.Location = new System.Drawing.Point(0, 27);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1152, 28);
            this.toolStrip1.TabIndex = 11;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Size = new System.Drawing.Size(39, 25);
            this.toolStripLabel10.Text = "Gain";
            // 
            // toolStripComboBoxGain1
            // 
            this.toolStripComboBoxGain1.AutoSize = false;
            this.toolStripComboBoxGain1.Enabled = false;
            this.toolStripComboBoxGain1.Items.AddRange(new object[] {
            "X1",
            "X10",
            "Unknown"});
            this.toolStripComboBoxGain1.Name = "toolStripComboBoxGain1";
            this.toolStripComboBoxGain1.Size = new System.Drawing.Size(59, 28);
            // 
            // toolStripLabel11
            // 
            this.toolStripLabel11.Name = "toolStripLabel11";
            this.toolStripLabel11.Size = new System.Drawing.Size(51, 25);
            this.toolStripLabel11.Text = "Range";
            // 
            // toolStripComboBoxRange1
            // 
            this.toolStripComboBoxRange1.AutoSize = false;
            this.toolStripComboBoxRange1.Enabled = false;
            this.toolStripComboBoxRange1.Items.AddRange(new object[] {
            "Low",
            "High",
            "Over",
            "Unknown"});
            this.toolStripComboBoxRange1.Name = "toolStripComboBoxRange1";
            this.toolStripComboBoxRange1.Size = new System.Drawing.Size(72, 28);
            this.toolStripComboBoxRange1.Text = "High";
            // 
            // toolStripLabel25
            // 
            this.toolStripLabel25.Name = "toolStripLabel25";
            this.toolStripLabel25.Size = new System.Drawing.Size(94, 25);
            this.toolStripLabel25.Text = "Range Mode";
            // 
            // toolStripComboBoxRangeMode
            // 
            this.toolStripComboBoxRangeMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxRangeMode.Items.AddRange(new object[] {
            "Autorange",
            "Zero"});
            this.toolStripComboBoxRangeMode.Name = "toolStripComboBoxRangeMode";
            this.toolStripComboBoxRangeMode.Size = new System.Drawing.Size(120, 28);
            this.toolStripComboBoxRangeMode.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxRangeMode_SelectedIndexChanged);
            // 
            // scatterPlotHVX10
            // 
            this.scatterPlotHVX10.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlotHVX10.PointColor = System.Drawing.Color.Red;
            this.scatterPlotHVX10.PointStyle = NationalInstruments.UI.PointStyle.Plus;
            this.scatterPlotHVX10.XAxis = this.xAxisTimeX10;
            this.scatterPlotHVX10.YAxis = this.yAxisX10HV;
            // 
            // xAxisTimeX10
            // 
            this.xAxisTimeX10.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxisTimeX10.Range = new NationalInstruments.UI.Range(0D, 1D);
            // 
            // yAxisX10HV
            // 
            this.yAxisX10HV.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxisX10HV.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisX10HV.Position = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxisX10HV.Range = new NationalInstruments.UI.Range(-10D, 10D);
            // 
            // scatterPlotCurrentX10
            // 
            this.scatterPlotCurrentX10.LineColor = System.Drawing.Color.WhiteSmoke;
            this.scatterPlotCurrentX10.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotCurrentX10.ProcessSpecialValues = true;
            this.scatterPlotCurrentX10.XAxis = this.xAxisTimeX10;
            this.scatterPlotCurrentX10.YAxis = this.yAxisCurrentX10;
            // 
            // yAxisCurrentX10
            // 
            this.yAxisCurrentX10.Caption = "pico-Amps";
            this.yAxisCurrentX10.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisCurrentX10.Range = new NationalInstruments.UI.Range(-20D, 20D);
            // 
            // scatterPlotVoltageX10
            // 
            this.scatterPlotVoltageX10.PointColor = System.Drawing.Color.MistyRose;
            this.scatterPlotVoltageX10.PointStyle = NationalInstruments.UI.PointStyle.EmptyCircle;
            this.scatterPlotVoltageX10.XAxis = this.xAxisTimeX10;
            this.scatterPlotVoltageX10.YAxis = this.yAxisVoltageX10;
            // 
            // yAxisVoltageX10
            // 
            this.yAxisVoltageX10.MajorDivisions.GridVisible = true;
            this.yAxisVoltageX10.MinorDivisions.Interval = 0.1D;
            this.yAxisVoltageX10.MinorDivisions.TickVisible = true;
            this.yAxisVoltageX10.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisVoltageX10.Range = new NationalInstruments.UI.Range(0D, 4D);
            // 
            // xyX10CursorEnd
            // 
            this.xyX10CursorEnd.Color = System.Drawing.Color.Plum;
            this.xyX10CursorEnd.LabelVisible = true;
            this.xyX10CursorEnd.Plot = this.scatterPlotVoltageX10;
            this.xyX10CursorEnd.VerticalCrosshairLength = 5F;
            // 
            // xyX10CursorStart
            // 
            this.xyX10CursorStart.Color = System.Drawing.Color.Plum;
            this.xyX10CursorStart.LabelVisible = true;
            this.xyX10CursorStart.Plot = this.scatterPlotVoltageX10;
            this.xyX10CursorStart.VerticalCrosshairLength = 5F;
            // 
            // scatterPlotHVX1
            // 
            this.scatterPlotHVX1.LineStyle = NationalInstruments.UI.LineStyle.None;
            this.scatterPlotHVX1.PointColor = System.Drawing.Color.Red;
            this.scatterPlotHVX1.PointStyle = NationalInstruments.UI.PointStyle.Plus;
            this.scatterPlotHVX1.XAxis = this.xAxisTimeX1;
            this.scatterPlotHVX1.YAxis = this.yAxisHvX1;
            // 
            // xAxisTimeX1
            // 
            this.xAxisTimeX1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.xAxisTimeX1.Range = new NationalInstruments.UI.Range(0D, 1D);
            // 
            // yAxisHvX1
            // 
            this.yAxisHvX1.CaptionPosition = NationalInstruments.UI.YAxisPosition.Right;
            this.yAxisHvX1.Position = NationalInstruments.UI.YAxisPosition.Right;
            // 
            // scatterPlotCurrentX1
            // 
            this.scatterPlotCurrentX1.LineColor = System.Drawing.Color.WhiteSmoke;
            this.scatterPlotCurrentX1.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            this.scatterPlotCurrentX1.ProcessSpecialValues = true;
            this.scatterPlotCurrentX1.XAxis = this.xAxisTimeX1;
            this.scatterPlotCurrentX1.YAxis = this.yAxisCurrentX1;
            // 
            // yAxisCurrentX1
            // 
            this.yAxisCurrentX1.Caption = "pico-Amps";
            this.yAxisCurrentX1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisCurrentX1.Range = new NationalInstruments.UI.Range(-20D, 20D);
            // 
            // scatterPlotVoltageX1
            // 
            this.scatterPlotVoltageX1.PointColor = System.Drawing.Color.MistyRose;
            this.scatterPlotVoltageX1.PointStyle = NationalInstruments.UI.PointStyle.EmptyCircle;
            this.scatterPlotVoltageX1.XAxis = this.xAxisTimeX1;
            this.scatterPlotVoltageX1.YAxis = this.yAxisVoltageX1;
            // 
            // yAxisVoltageX1
            // 
            this.yAxisVoltageX1.MajorDivisions.GridVisible = true;
            this.yAxisVoltageX1.MinorDivisions.TickVisible = true;
            this.yAxisVoltageX1.Mode = NationalInstruments.UI.AxisMode.Fixed;
            this.yAxisVoltageX1.Range = new NationalInstruments.UI.Range(0D, 4D);
            // 
            // xyX1CursorEnd
            // 
            this.xyX1CursorEnd.Color = System.Drawing.Color.Plum;
            this.xyX1CursorEnd.LabelVisible = true;
            this.xyX1CursorEnd.Plot = this.scatterPlotVoltageX1;
            this.xyX1CursorEnd.VerticalCrosshairLength = 5F;
            // 
            // xyX1CursorStart
            // 
            this.xyX1CursorStart.Color = System.Drawing.Color.Plum;
            this.xyX1CursorStart.LabelVisible = true;
            this.xyX1CursorStart.Plot = this.scatterPlotVoltageX1;
            this.xyX1CursorStart.VerticalCrosshairLength = 5F;
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logDataToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(49, 24);
            this.toolStripDropDownButton1.Text = "Test";
            // 
            // logDataToolStripMenuItem
            // 
            this.logDataToolStripMenuItem.Name = "logDataToolStripMenuItem";
            this.logDataToolStripMenuItem.Size = new System.Drawing.Size(182, 24);
            this.logDataToolStripMenuItem.Text = "Log Waveforms";
            this.logDataToolStripMenuItem.Click += new System.EventHandler(this.logDataToolStripMenuItem_Click);
            // 
            // toolStripButtonSingleTrigger
            // 
            this.toolStripButtonSingleTrigger.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSingleTrigger.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSingleTrigger.Image")));
            this.toolStripButtonSingleTrigger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSingleTrigger.Name = "toolStripButtonSingleTrigger";
            this.toolStripButtonSingleTrigger.Size = new System.Drawing.Size(54, 24);
            this.toolStripButtonSingleTrigger.Text = "Single";
            this.toolStripButtonSingleTrigger.Click += new System.EventHandler(this.toolStripButtonSingleTrigger_Click);
            // 
            // toolStripButtonContinous
            // 
            this.toolStripButtonContinous.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonContinous.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonContinous.Image")));
            this.toolStripButtonContinous.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonContinous.Name = "toolStripButtonContinous";
            this.toolStripButtonContinous.Size = new System.Drawing.Size(87, 24);
            this.toolStripButtonContinous.Text = "Continuous";
            this.toolStripButtonContinous.Click += new System.EventHandler(this.toolStripButtonContinous_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel9
            // 
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Size = new System.Drawing.Size(17, 24);
            this.toolStripLabel9.Text = "  ";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel14
            // 
            this.toolStripLabel14.Name = "toolStripLabel14";
            this.toolStripLabel14.Size = new System.Drawing.Size(57, 24);
            this.toolStripLabel14.Text = "X10/X1";
            // 
            // toolStripTextBoxX10X1
            // 
            this.toolStripTextBoxX10X1.AutoSize = false;
            this.toolStripTextBoxX10X1.Enabled = false;
            this.toolStripTextBoxX10X1.Name = "toolStripTextBoxX10X1";
            this.toolStripTextBoxX10X1.Size = new System.Drawing.Size(65, 27);
            this.toolStripTextBoxX10X1.TextBox.MinimumSize = new System.Drawing.Size(65, 0);
            // 
            // toolStripLabel16
            // 
            this.toolStripLabel16.Name = "toolStripLabel16";
            this.toolStripLabel16.Size = new System.Drawing.Size(87, 24);
            this.toolStripLabel16.Text = "X10/X1 Avg";
            // 
            // toolStripTextBoxX10X1RatioAvg
            // 
            this.toolStripTextBoxX10X1RatioAvg.AutoSize = false;
            this.toolStripTextBoxX10X1RatioAvg.Enabled = false;
            this.toolStripTextBoxX10X1RatioAvg.Name = "toolStripTextBoxX10X1RatioAvg";
            this.toolStripTextBoxX10X1RatioAvg.Size = new System.Drawing.Size(65, 27);
            this.toolStripTextBoxX10X1RatioAvg.TextBox.MinimumSize = new System.Drawing.Size(65, 0);
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Size = new System.Drawing.Size(107, 24);
            this.toolStripLabel8.Text = "Current Output";
            // 
            // toolStripTextBoxCurrentOutput
            // 
            this.toolStripTextBoxCurrentOutput.Enabled = false;
            this.toolStripTextBoxCurrentOutput.Name = "toolStripTextBoxCurrentOutput";
            this.toolStripTextBoxCurrentOutput.Size = new System.Drawing.Size(92, 27);
            this.toolStripTextBoxCurrentOutput.TextBox.MinimumSize = new System.Drawing.Size(92, 0);
            this.toolStripTextBoxCurrentOutput.Text = "-2.2e-12";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel26
            // 
            this.toolStripLabel26.Name = "toolStripLabel26";
            this.toolStripLabel26.Size = new System.Drawing.Size(29, 24);
            this.toolStripLabel26.Text = "HV";
            // 
            // toolStripTextBoxHV
            // 
            this.toolStripTextBoxHV.Enabled = false;
            this.toolStripTextBoxHV.Name = "toolStripTextBoxHV";
            this.toolStripTextBoxHV.Size = new System.Drawing.Size(50, 27);
            this.toolStripTextBoxHV.TextBox.MinimumSize = new System.Drawing.Size(50, 0);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonSetCurrent
            // 
            this.toolStripButtonSetCurrent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSetCurrent.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSetCurrent.Image")));
            this.toolStripButtonSetCurrent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSetCurrent.Name = "toolStripButtonSetCurrent";
            this.toolStripButtonSetCurrent.Size = new System.Drawing.Size(86, 24);
            this.toolStripButtonSetCurrent.Text = "Set Current";
            this.toolStripButtonSetCurrent.Click += new System.EventHandler(this.toolStripButtonSetCurrent_Click);
            // 
            // toolStripButtonResetStats
            // 
            this.toolStripButtonResetStats.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonResetStats.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonResetStats.Image")));
            this.toolStripButtonResetStats.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonResetStats.Name = "toolStripButtonResetStats";
            this.toolStripButtonResetStats.Size = new System.Drawing.Size(85, 24);
            this.toolStripButtonResetStats.Text = "Reset Stats";
            this.toolStripButtonResetStats.Click += new System.EventHandler(this.toolStripButtonResetStats_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripButtonSingleTrigger,
            this.toolStripButtonContinous,
            this.toolStripSeparator1,
            this.toolStripLabel9,
            this.toolStripSeparator3,
            this.toolStripLabel14,
            this.toolStripTextBoxX10X1,
            this.toolStripLabel16,
            this.toolStripTextBoxX10X1RatioAvg,
            this.toolStripLabel8,
            this.toolStripTextBoxCurrentOutput,
            this.toolStripSeparator2,
            this.toolStripLabel26,
            this.toolStripTextBoxHV,
            this.toolStripSeparator4,
            this.toolStripButtonSetCurrent,
            this.toolStripButtonResetStats});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1152, 27);
            this.toolStrip2.TabIndex = 8;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // UserControlElectrometerWaveform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerPlots);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.toolStrip2);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UserControlElectrometerWaveform";
            this.Size = new System.Drawing.Size(1152, 704);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPlots)).EndInit();
            this.splitContainerPlots.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xyX10CursorEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX10CursorStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX1CursorEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xyX1CursorStart)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SplitContainer splitContainerPlots;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel10;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxGain1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel11;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxRange1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel25;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxRangeMode;
        private NationalInstruments.UI.ScatterPlot scatterPlotHVX10;
        private NationalInstruments.UI.XAxis xAxisTimeX10;
        private NationalInstruments.UI.YAxis yAxisX10HV;
        private NationalInstruments.UI.ScatterPlot scatterPlotCurrentX10;
        private NationalInstruments.UI.YAxis yAxisCurrentX10;
        private NationalInstruments.UI.ScatterPlot scatterPlotVoltageX10;
        private NationalInstruments.UI.YAxis yAxisVoltageX10;
        private NationalInstruments.UI.XYCursor xyX10CursorEnd;
        private NationalInstruments.UI.XYCursor xyX10CursorStart;
        private NationalInstruments.UI.ScatterPlot scatterPlotHVX1;
        private NationalInstruments.UI.XAxis xAxisTimeX1;
        private NationalInstruments.UI.YAxis yAxisHvX1;
        private NationalInstruments.UI.ScatterPlot scatterPlotCurrentX1;
        private NationalInstruments.UI.YAxis yAxisCurrentX1;
        private NationalInstruments.UI.ScatterPlot scatterPlotVoltageX1;
        private NationalInstruments.UI.YAxis yAxisVoltageX1;
        private NationalInstruments.UI.XYCursor xyX1CursorEnd;
        private NationalInstruments.UI.XYCursor xyX1CursorStart;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem logDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonSingleTrigger;
        private System.Windows.Forms.ToolStripButton toolStripButtonContinous;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel14;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxX10X1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel16;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxX10X1RatioAvg;
        private System.Windows.Forms.ToolStripLabel toolStripLabel8;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCurrentOutput;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel26;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxHV;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonSetCurrent;
        private System.Windows.Forms.ToolStripButton toolStripButtonResetStats;
        private System.Windows.Forms.ToolStrip toolStrip2;
    }
}
