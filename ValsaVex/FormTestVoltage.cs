namespace ValsaVex
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog for a voltage sweep. Start, End, Increment and SecondsPerStep are set only when
    /// Start is clicked.
    /// </summary>
    public class FormTestVoltage : Form
    {
        private IContainer components;
        private Label label1;
        private NumericUpDown numericUpDownStart;
        private NumericUpDown numericUpDownEnd;
        private Label label2;
        private NumericUpDown numericUpDownInc;
        private Label label3;
        private NumericUpDown numericUpDownSecPerStep;
        private Label label4;
        private Button buttonStart;

        public FormTestVoltage()
        {
            this.InitializeComponent();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // Start and End range from 0 to 4.5 with one decimal, and End defaults to 4. Start is
            // not required to be below End.
            this.Start = (double) this.numericUpDownStart.Value;
            this.End = (double) this.numericUpDownEnd.Value;
            // Ranges from 0 to 1 with two decimals and defaults to 0.1. Zero is accepted.
            this.Increment = (double) this.numericUpDownInc.Value;
            this.SecondsPerStep = (int) this.numericUpDownSecPerStep.Value;
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormTestVoltage_Load(object sender, EventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.numericUpDownStart = new NumericUpDown();
            this.numericUpDownEnd = new NumericUpDown();
            this.label2 = new Label();
            this.numericUpDownInc = new NumericUpDown();
            this.label3 = new Label();
            this.numericUpDownSecPerStep = new NumericUpDown();
            this.label4 = new Label();
            this.buttonStart = new Button();
            this.numericUpDownStart.BeginInit();
            this.numericUpDownEnd.BeginInit();
            this.numericUpDownInc.BeginInit();
            this.numericUpDownSecPerStep.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 0x17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x1d, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start";
            this.numericUpDownStart.DecimalPlaces = 1;
            this.numericUpDownStart.Location = new System.Drawing.Point(0x2f, 0x15);
            int[] bits = new int[4];
            bits[0] = 0x2d;
            bits[3] = 0x10000;
            this.numericUpDownStart.Maximum = new decimal(bits);
            this.numericUpDownStart.Name = "numericUpDownStart";
            this.numericUpDownStart.Size = new System.Drawing.Size(0x3e, 20);
            this.numericUpDownStart.TabIndex = 1;
            this.numericUpDownEnd.DecimalPlaces = 1;
            this.numericUpDownEnd.Location = new System.Drawing.Point(0x2f, 0x2f);
            int[] numArray2 = new int[4];
            numArray2[0] = 0x2d;
            numArray2[3] = 0x10000;
            this.numericUpDownEnd.Maximum = new decimal(numArray2);
            this.numericUpDownEnd.Name = "numericUpDownEnd";
            this.numericUpDownEnd.Size = new System.Drawing.Size(0x3e, 20);
            this.numericUpDownEnd.TabIndex = 3;
            int[] numArray3 = new int[4];
            numArray3[0] = 4;
            this.numericUpDownEnd.Value = new decimal(numArray3);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 0x31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x1a, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "End";
            this.numericUpDownInc.DecimalPlaces = 2;
            this.numericUpDownInc.Location = new System.Drawing.Point(0x48, 0x4c);
            int[] numArray4 = new int[4];
            numArray4[0] = 1;
            this.numericUpDownInc.Maximum = new decimal(numArray4);
            this.numericUpDownInc.Name = "numericUpDownInc";
            this.numericUpDownInc.Size = new System.Drawing.Size(0x3a, 20);
            this.numericUpDownInc.TabIndex = 5;
            int[] numArray5 = new int[4];
            numArray5[0] = 1;
            numArray5[3] = 0x10000;
            this.numericUpDownInc.Value = new decimal(numArray5);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 0x4e);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x36, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Increment";
            this.numericUpDownSecPerStep.Location = new System.Drawing.Point(0x6f, 0x68);
            int[] numArray6 = new int[4];
            numArray6[0] = 0x63;
            this.numericUpDownSecPerStep.Maximum = new decimal(numArray6);
            int[] numArray7 = new int[4];
            numArray7[0] = 1;
            this.numericUpDownSecPerStep.Minimum = new decimal(numArray7);
            this.numericUpDownSecPerStep.Name = "numericUpDownSecPerStep";
            this.numericUpDownSecPerStep.Size = new System.Drawing.Size(0x2c, 20);
            this.numericUpDownSecPerStep.TabIndex = 7;
            int[] numArray8 = new int[4];
            numArray8[0] = 5;
            this.numericUpDownSecPerStep.Value = new decimal(numArray8);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 0x6a);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0x5d, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Seconds Per Step";
            this.buttonStart.Location = new System.Drawing.Point(0x2f, 0x8f);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(0x4b, 0x17);
            this.buttonStart.TabIndex = 8;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0xb1, 190);
            base.Controls.Add(this.buttonStart);
            base.Controls.Add(this.numericUpDownSecPerStep);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.numericUpDownInc);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.numericUpDownEnd);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.numericUpDownStart);
            base.Controls.Add(this.label1);
            base.Name = "FormTestVoltage";
            this.Text = "Test Voltage";
            base.Load += new EventHandler(this.FormTestVoltage_Load);
            this.numericUpDownStart.EndInit();
            this.numericUpDownEnd.EndInit();
            this.numericUpDownInc.EndInit();
            this.numericUpDownSecPerStep.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public double Start { get; private set; }

        public double End { get; private set; }

        public double Increment { get; private set; }

        public int SecondsPerStep { get; private set; }
    }
}
