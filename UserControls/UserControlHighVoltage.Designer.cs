using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace UserControls
{
    public partial class UserControlHighVoltage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlHighVoltage));
            toolStrip1 = new ToolStrip();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            hVTestToolStripMenuItem = new ToolStripMenuItem();
            toolStripButtonSetHv = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripLabel1 = new ToolStripLabel();
            toolStripTextBoxSetpoint = new ToolStripTextBox();
            toolStripLabel2 = new ToolStripLabel();
            toolStripTextBoxMeasured = new ToolStripTextBox();
            scatterGraphX1 = new ScatterGraph();
            scatterPlotHVSetpoint = new ScatterPlot();
            xAxisTimeX1 = new XAxis();
            yAxisHV = new YAxis();
            scatterPlotHVMeasured = new ScatterPlot();
            scatterPlotHVPercentError = new ScatterPlot();
            yAxisPercentError = new YAxis();
            scatterPlotGammaCurrent = new ScatterPlot();
            yAxisCurrent = new YAxis();
            timer1 = new System.Windows.Forms.Timer(components);
            saturationTestToolStripMenuItem = new ToolStripMenuItem();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)(scatterGraphX1)).BeginInit();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripDropDownButton1, toolStripButtonSetHv, toolStripSeparator1, toolStripLabel1, toolStripTextBoxSetpoint, toolStripLabel2, toolStripTextBoxMeasured });
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(904, 27);
            toolStrip1.TabIndex = 0;
            // 
            // toolStripDropDownButton1
            // 
            toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { hVTestToolStripMenuItem, saturationTestToolStripMenuItem });
            toolStripDropDownButton1.Image = (global::System.Drawing.Image)resources.GetObject("toolStripDropDownButton1.Image");
            toolStripDropDownButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new System.Drawing.Size(49, 24);
            toolStripDropDownButton1.Text = "Test";
            // 
            // hVTestToolStripMenuItem
            // 
            hVTestToolStripMenuItem.Name = "hVTestToolStripMenuItem";
            hVTestToolStripMenuItem.Size = new System.Drawing.Size(177, 24);
            hVTestToolStripMenuItem.Text = "HV Test";
            hVTestToolStripMenuItem.Click += hVTestToolStripMenuItem_Click;
            // 
            // toolStripButtonSetHv
            // 
            toolStripButtonSetHv.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonSetHv.Image = (global::System.Drawing.Image)resources.GetObject("toolStripButtonSetHv.Image");
            toolStripButtonSetHv.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            toolStripButtonSetHv.Name = "toolStripButtonSetHv";
            toolStripButtonSetHv.Size = new System.Drawing.Size(58, 24);
            toolStripButtonSetHv.Text = "Set HV";
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripLabel1
            // 
            toolStripLabel1.Name = "toolStripLabel1";
            toolStripLabel1.Size = new System.Drawing.Size(65, 24);
            toolStripLabel1.Text = "Setpoint";
            // 
            // toolStripTextBoxSetpoint
            // 
            toolStripTextBoxSetpoint.Enabled = false;
            toolStripTextBoxSetpoint.Name = "toolStripTextBoxSetpoint";
            toolStripTextBoxSetpoint.Size = new System.Drawing.Size(60, 27);
            // 
            // toolStripLabel2
            // 
            toolStripLabel2.Name = "toolStripLabel2";
            toolStripLabel2.Size = new System.Drawing.Size(74, 24);
            toolStripLabel2.Text = "Measured";
            // 
            // toolStripTextBoxMeasured
            // 
            toolStripTextBoxMeasured.Enabled = false;
            toolStripTextBoxMeasured.Name = "toolStripTextBoxMeasured";
            toolStripTextBoxMeasured.Size = new System.Drawing.Size(60, 27);
            // 
            // scatterGraphX1
            // 
            scatterGraphX1.Dock = DockStyle.Fill;
            scatterGraphX1.Location = new System.Drawing.Point(0, 27);
            scatterGraphX1.Margin = new Padding(4);
            scatterGraphX1.Name = "scatterGraphX1";
            scatterGraphX1.Plots.AddRange(new ScatterPlot[] { scatterPlotHVSetpoint, scatterPlotHVMeasured, scatterPlotHVPercentError, scatterPlotGammaCurrent });
            scatterGraphX1.Size = new System.Drawing.Size(904, 467);
            scatterGraphX1.TabIndex = 5;
            scatterGraphX1.UseColorGenerator = true;
            scatterGraphX1.XAxes.AddRange(new XAxis[] { xAxisTimeX1 });
            scatterGraphX1.YAxes.AddRange(new YAxis[] { yAxisHV, yAxisPercentError, yAxisCurrent });
            // 
            // scatterPlotHVSetpoint
            // 
            scatterPlotHVSetpoint.PointColor = global::System.Drawing.Color.MistyRose;
            scatterPlotHVSetpoint.XAxis = xAxisTimeX1;
            scatterPlotHVSetpoint.YAxis = yAxisHV;
            // 
            // xAxisTimeX1
            // 
            xAxisTimeX1.Mode = AxisMode.Fixed;
            xAxisTimeX1.Range = new Range(0D, 500D);
            // 
            // yAxisHV
            // 
            yAxisHV.MajorDivisions.GridVisible = true;
            yAxisHV.MinorDivisions.TickVisible = true;
            yAxisHV.Mode = AxisMode.Fixed;
            yAxisHV.Range = new Range(0D, 4D);
            // 
            // scatterPlotHVMeasured
            // 
            scatterPlotHVMeasured.LineColor = global::System.Drawing.Color.WhiteSmoke;
            scatterPlotHVMeasured.LineColorPrecedence = ColorPrecedence.UserDefinedColor;
            scatterPlotHVMeasured.ProcessSpecialValues = true;
            scatterPlotHVMeasured.XAxis = xAxisTimeX1;
            scatterPlotHVMeasured.YAxis = yAxisHV;
            // 
            // scatterPlotHVPercentError
            // 
            scatterPlotHVPercentError.LineStyle = LineStyle.None;
            scatterPlotHVPercentError.PointStyle = PointStyle.Cross;
            scatterPlotHVPercentError.XAxis = xAxisTimeX1;
            scatterPlotHVPercentError.YAxis = yAxisPercentError;
            // 
            // yAxisPercentError
            // 
            yAxisPercentError.Caption = "pico-Amps";
            yAxisPercentError.Mode = AxisMode.Fixed;
            yAxisPercentError.Range = new Range(-20D, 20D);
            // 
            // scatterPlotGammaCurrent
            // 
            scatterPlotGammaCurrent.Visible = false;
            scatterPlotGammaCurrent.XAxis = xAxisTimeX1;
            scatterPlotGammaCurrent.YAxis = yAxisCurrent;
            // 
            // yAxisCurrent
            // 
            yAxisCurrent.Visible = false;
            // 
            // timer1
            // 
            timer1.Tick += timer1_Tick;
            // 
            // saturationTestToolStripMenuItem
            // 
            saturationTestToolStripMenuItem.Name = "saturationTestToolStripMenuItem";
            saturationTestToolStripMenuItem.Size = new System.Drawing.Size(177, 24);
            saturationTestToolStripMenuItem.Text = "Saturation Test";
            saturationTestToolStripMenuItem.Click += saturationTestToolStripMenuItem_Click;
            // 
            // UserControlHighVoltage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(scatterGraphX1);
            Controls.Add(toolStrip1);
            Name = "UserControlHighVoltage";
            Size = new System.Drawing.Size(904, 494);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)(scatterGraphX1)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private ToolStrip toolStrip1;
        private ScatterGraph scatterGraphX1;
        private ScatterPlot scatterPlotHVSetpoint;
        private XAxis xAxisTimeX1;
        private YAxis yAxisHV;
        private ScatterPlot scatterPlotHVMeasured;
        private ScatterPlot scatterPlotHVPercentError;
        private YAxis yAxisPercentError;
        private ScatterPlot scatterPlotGammaCurrent;
        private YAxis yAxisCurrent;
        private System.Windows.Forms.Timer timer1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem hVTestToolStripMenuItem;
        private ToolStripButton toolStripButtonSetHv;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox toolStripTextBoxSetpoint;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox toolStripTextBoxMeasured;
        private ToolStripMenuItem saturationTestToolStripMenuItem;
    }
}
