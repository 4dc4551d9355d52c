namespace ValsaVex
{
    using Model.Configurations;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog. The public fields are filled only when Generate is clicked, so read them only
    /// after DialogResult.OK.
    /// </summary>
    public class FormGenerateTestData : Form
    {
        private List<Model.Configurations.Configuration> ConfigurationList = new List<Model.Configurations.Configuration>();
        private List<Model.Configurations.Configuration> FilteredConfigurationList;
        private IContainer components;
        private Label label1;
        private ComboBox comboBoxMeasurement;
        private Label label2;
        private Button buttonGenerate;
        private NumericUpDown numericUpDownMin;
        private NumericUpDown numericUpDownSec;
        private Label label5;
        private NumericUpDown numericUpDownCount;
        private Label label6;
        private CheckBox checkBoxDelay;
        private Label label7;
        private NumericUpDown numericUpDownDelay;
        public int Delay;
        public bool DelayBetweenWrites;
        public int IntervalSeconds;
        public int RecordCount;
        public Configuration SelectedConfiguration;
        private DateTimePicker dateTimePicker1;
        private GroupBox groupBox1;
        private RadioButton radioButtonEnd;
        private RadioButton radioButtonStart;
        private GroupBox groupBox2;
        private CheckBox checkBoxUseInterval;
        public bool WriteForward;
        public bool UseMeasurementLoggingInterval;
        public System.DateTime RecordingDate;

        public FormGenerateTestData(List<Model.Configurations.Configuration> configList)
        {
            this.InitializeComponent();
            this.ConfigurationList = configList;
            // This runs before Load binds the filtered list. An empty configList has nothing to select.
            if (configList.Count > 0)
            {
                this.comboBoxMeasurement.SelectedItem = configList[0];
            }
        }

        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            this.SelectedConfiguration = (Configuration) this.comboBoxMeasurement.SelectedItem;
            this.RecordCount = (int) this.numericUpDownCount.Value;
            this.DelayBetweenWrites = this.checkBoxDelay.Checked;
            this.Delay = (int) this.numericUpDownDelay.Value;
            // True only for "Start At Date"; "End At Date" is the default.
            this.WriteForward = this.radioButtonStart.Checked;
            this.RecordingDate = this.dateTimePicker1.Value;
            this.UseMeasurementLoggingInterval = this.checkBoxUseInterval.Checked;
            // Whole seconds from two spinners, each 0–60. For example, 2 min 10 s gives 130. It is
            // filled in even when the measurement's own logging interval is chosen.
            this.IntervalSeconds = ((int) (this.numericUpDownMin.Value * (decimal) 60)) + ((int) this.numericUpDownSec.Value);
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void checkBoxDelay_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDownDelay.Enabled = this.checkBoxDelay.Checked;
        }

        private void checkBoxUseInterval_CheckedChanged(object sender, EventArgs e)
        {
            this.numericUpDownMin.Enabled = !this.checkBoxUseInterval.Checked;
            this.numericUpDownSec.Enabled = !this.checkBoxUseInterval.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormGenerateTestData_Load(object sender, EventArgs e)
        {
            // Only "ScalarMeasurement" entries are offered. If none match, the combo is empty and
            // SelectedConfiguration ends up null.
            this.FilteredConfigurationList = this.ConfigurationList.FindAll(resp => resp.Type == "ScalarMeasurement");
            // DisplayMember is set before DataSource so items show by Name from the first binding.
            this.comboBoxMeasurement.DisplayMember = "Name";
            this.comboBoxMeasurement.DataSource = this.FilteredConfigurationList;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.comboBoxMeasurement = new ComboBox();
            this.label2 = new Label();
            this.buttonGenerate = new Button();
            this.numericUpDownMin = new NumericUpDown();
            this.numericUpDownSec = new NumericUpDown();
            this.label5 = new Label();
            this.numericUpDownCount = new NumericUpDown();
            this.label6 = new Label();
            this.checkBoxDelay = new CheckBox();
            this.label7 = new Label();
            this.numericUpDownDelay = new NumericUpDown();
            this.dateTimePicker1 = new DateTimePicker();
            this.groupBox1 = new GroupBox();
            this.radioButtonEnd = new RadioButton();
            this.radioButtonStart = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.checkBoxUseInterval = new CheckBox();
            this.numericUpDownMin.BeginInit();
            this.numericUpDownSec.BeginInit();
            this.numericUpDownCount.BeginInit();
            this.numericUpDownDelay.BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 0x1b);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x5e, 0x11);
            this.label1.TabIndex = 0;
            this.label1.Text = "Measurement";
            this.comboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.FormattingEnabled = true;
            this.comboBoxMeasurement.Location = new System.Drawing.Point(0x72, 0x18);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new System.Drawing.Size(0xcd, 0x18);
            this.comboBoxMeasurement.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 0x11);
            this.label2.TabIndex = 2;
            this.label2.Text = "Interval (min)";
            this.buttonGenerate.Location = new System.Drawing.Point(0x7e, 0x15a);
            this.buttonGenerate.AutoSize = true;
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(0x56, 0x17);
            this.buttonGenerate.TabIndex = 8;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new EventHandler(this.buttonGenerate_Click);
            this.numericUpDownMin.Location = new System.Drawing.Point(0x61, 30);
            int[] bits = new int[4];
            bits[0] = 60;
            this.numericUpDownMin.Maximum = new decimal(bits);
            this.numericUpDownMin.Name = "numericUpDownMin";
            this.numericUpDownMin.Size = new System.Drawing.Size(0x2d, 0x16);
            this.numericUpDownMin.TabIndex = 9;
            this.numericUpDownSec.Location = new System.Drawing.Point(0xc2, 30);
            int[] numArray2 = new int[4];
            numArray2[0] = 60;
            this.numericUpDownSec.Maximum = new decimal(numArray2);
            this.numericUpDownSec.Name = "numericUpDownSec";
            this.numericUpDownSec.Size = new System.Drawing.Size(0x2d, 0x16);
            this.numericUpDownSec.TabIndex = 10;
            int[] numArray3 = new int[4];
            numArray3[0] = 10;
            this.numericUpDownSec.Value = new decimal(numArray3);
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0x94, 0x20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 0x11);
            this.label5.TabIndex = 11;
            this.label5.Text = "(sec)";
            NumericUpDown down = this.numericUpDownCount;
            int[] numArray4 = new int[4];
            numArray4[0] = 10;
            down.Increment = new decimal(numArray4);
            this.numericUpDownCount.Location = new System.Drawing.Point(0x97, 0x3a);
            NumericUpDown down2 = this.numericUpDownCount;
            int[] numArray5 = new int[4];
            numArray5[0] = 0x98967f;
            down2.Maximum = new decimal(numArray5);
            NumericUpDown down3 = this.numericUpDownCount;
            int[] numArray6 = new int[4];
            numArray6[0] = 1;
            down3.Minimum = new decimal(numArray6);
            this.numericUpDownCount.Name = "numericUpDownCount";
            this.numericUpDownCount.Size = new System.Drawing.Size(0x54, 0x16);
            this.numericUpDownCount.TabIndex = 13;
            int[] numArray7 = new int[4];
            numArray7[0] = 0x2710;
            this.numericUpDownCount.Value = new decimal(numArray7);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(0x83, 0x11);
            this.label6.TabIndex = 12;
            this.label6.Text = "Number of Records";
            this.checkBoxDelay.AutoSize = true;
            this.checkBoxDelay.Location = new System.Drawing.Point(12, 0xc3);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(0xa8, 0x15);
            this.checkBoxDelay.TabIndex = 14;
            this.checkBoxDelay.Text = "Delay Between Writes";
            this.checkBoxDelay.UseVisualStyleBackColor = true;
            this.checkBoxDelay.CheckedChanged += new EventHandler(this.checkBoxDelay_CheckedChanged);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(0xb8, 0xc5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(0x5d, 0x11);
            this.label7.TabIndex = 0x10;
            this.label7.Text = "Delay (mSec)";
            this.numericUpDownDelay.Enabled = false;
            this.numericUpDownDelay.Location = new System.Drawing.Point(0x11d, 0xc2);
            NumericUpDown down4 = this.numericUpDownDelay;
            int[] numArray8 = new int[4];
            numArray8[0] = 0x3e7;
            down4.Maximum = new decimal(numArray8);
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(0x2d, 0x16);
            this.numericUpDownDelay.TabIndex = 15;
            int[] numArray9 = new int[4];
            numArray9[0] = 10;
            this.numericUpDownDelay.Value = new decimal(numArray9);
            this.dateTimePicker1.CustomFormat = "MM/dd/yyyy  HH:mm:ss";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(0x23, 30);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(0xb0, 0x16);
            this.dateTimePicker1.TabIndex = 0x11;
            this.groupBox1.Controls.Add(this.radioButtonEnd);
            this.groupBox1.Controls.Add(this.radioButtonStart);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Location = new System.Drawing.Point(0x18, 0xe2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 0x6c);
            this.groupBox1.TabIndex = 0x12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Date/Time";
            this.radioButtonEnd.AutoSize = true;
            this.radioButtonEnd.Checked = true;
            this.radioButtonEnd.Location = new System.Drawing.Point(0x95, 70);
            this.radioButtonEnd.Name = "radioButtonEnd";
            this.radioButtonEnd.Size = new System.Drawing.Size(0x69, 0x15);
            this.radioButtonEnd.TabIndex = 0x13;
            this.radioButtonEnd.TabStop = true;
            this.radioButtonEnd.Text = "End At Date";
            this.radioButtonEnd.UseVisualStyleBackColor = true;
            this.radioButtonStart.AutoSize = true;
            this.radioButtonStart.Location = new System.Drawing.Point(0x12, 70);
            this.radioButtonStart.Name = "radioButtonStart";
            this.radioButtonStart.Size = new System.Drawing.Size(110, 0x15);
            this.radioButtonStart.TabIndex = 0x12;
            this.radioButtonStart.Text = "Start At Date";
            this.radioButtonStart.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.checkBoxUseInterval);
            this.groupBox2.Controls.Add(this.numericUpDownSec);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.numericUpDownMin);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(0x18, 0x5b);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(0x105, 0x5c);
            this.groupBox2.TabIndex = 0x13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Logging Interval";
            this.checkBoxUseInterval.AutoSize = true;
            this.checkBoxUseInterval.Location = new System.Drawing.Point(6, 0x3d);
            this.checkBoxUseInterval.Name = "checkBoxUseInterval";
            this.checkBoxUseInterval.Size = new System.Drawing.Size(250, 0x15);
            this.checkBoxUseInterval.TabIndex = 12;
            this.checkBoxUseInterval.Text = "Use Measurement Logging Interval";
            this.checkBoxUseInterval.UseVisualStyleBackColor = true;
            this.checkBoxUseInterval.CheckedChanged += new EventHandler(this.checkBoxUseInterval_CheckedChanged);
            base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x156, 0x183);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.label7);
            base.Controls.Add(this.numericUpDownDelay);
            base.Controls.Add(this.checkBoxDelay);
            base.Controls.Add(this.numericUpDownCount);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.buttonGenerate);
            base.Controls.Add(this.comboBoxMeasurement);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "FormGenerateTestData";
            this.Text = "FormGenerateTestData";
            base.Load += new EventHandler(this.FormGenerateTestData_Load);
            this.numericUpDownMin.EndInit();
            this.numericUpDownSec.EndInit();
            this.numericUpDownCount.EndInit();
            this.numericUpDownDelay.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
