/*
 * Shows a small dialog for a voltage sweep, where four spinners give the start and end voltage,
 * the step increment and the seconds per step. Clicking Start copies the spinner values into the
 * read-only properties, sets DialogResult to OK and closes. Closing the dialog any other way
 * leaves every property at zero.
 */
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
            // The spinner holds whole seconds from 1 to 99 and defaults to 5. It has no decimal
            // places, so the cast loses nothing.
            this.SecondsPerStep = (int) this.numericUpDownSecPerStep.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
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

        /// <summary>
        /// The decimal constructor writes 4.5 as 45 with a scale of 1, which goes in the high 16
        /// bits of the fourth element and is 65536 here. The 0.1 increment default is written the
        /// same way.
        /// </summary>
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
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start";
            this.numericUpDownStart.DecimalPlaces = 1;
            this.numericUpDownStart.Location = new System.Drawing.Point(47, 21);
            this.numericUpDownStart.Maximum = new decimal(new int[] { 45, 0, 0, 65536 });
            this.numericUpDownStart.Name = "numericUpDownStart";
            this.numericUpDownStart.Size = new System.Drawing.Size(62, 20);
            this.numericUpDownStart.TabIndex = 1;
            this.numericUpDownEnd.DecimalPlaces = 1;
            this.numericUpDownEnd.Location = new System.Drawing.Point(47, 47);
            this.numericUpDownEnd.Maximum = new decimal(new int[] { 45, 0, 0, 65536 });
            this.numericUpDownEnd.Name = "numericUpDownEnd";
            this.numericUpDownEnd.Size = new System.Drawing.Size(62, 20);
            this.numericUpDownEnd.TabIndex = 3;
            this.numericUpDownEnd.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "End";
            this.numericUpDownInc.DecimalPlaces = 2;
            this.numericUpDownInc.Location = new System.Drawing.Point(72, 76);
            this.numericUpDownInc.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownInc.Name = "numericUpDownInc";
            this.numericUpDownInc.Size = new System.Drawing.Size(58, 20);
            this.numericUpDownInc.TabIndex = 5;
            this.numericUpDownInc.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Increment";
            this.numericUpDownSecPerStep.Location = new System.Drawing.Point(111, 104);
            this.numericUpDownSecPerStep.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numericUpDownSecPerStep.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownSecPerStep.Name = "numericUpDownSecPerStep";
            this.numericUpDownSecPerStep.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownSecPerStep.TabIndex = 7;
            this.numericUpDownSecPerStep.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(93, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Seconds Per Step";
            this.buttonStart.Location = new System.Drawing.Point(47, 143);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(75, 23);
            this.buttonStart.TabIndex = 8;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new EventHandler(this.buttonStart_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(177, 190);
            this.Controls.Add(this.buttonStart);
            this.Controls.Add(this.numericUpDownSecPerStep);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numericUpDownInc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownEnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDownStart);
            this.Controls.Add(this.label1);
            this.Name = "FormTestVoltage";
            this.Text = "Test Voltage";
            this.Load += new EventHandler(this.FormTestVoltage_Load);
            this.numericUpDownStart.EndInit();
            this.numericUpDownEnd.EndInit();
            this.numericUpDownInc.EndInit();
            this.numericUpDownSecPerStep.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public double Start { get; private set; }

        public double End { get; private set; }

        public double Increment { get; private set; }

        public int SecondsPerStep { get; private set; }
    }
}
