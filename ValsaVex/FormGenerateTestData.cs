/*
 * Collects the settings for generating test records: a scalar measurement configuration, a record
 * count, an optional write delay, a logging interval and a reference date that either starts or
 * ends the run. The caller passes its configuration list to the constructor. Load then filters
 * that list and binds it to the combo box. The Generate click copies every control's value into
 * the public fields, sets DialogResult to OK and closes. The check boxes only enable or disable
 * spinners and never clear the values those spinners hold.
 */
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
        /// <summary>
        /// The constructor replaces this empty list with the caller's list. The form keeps that
        /// reference rather than a copy, so Load filters whatever the list holds when the form
        /// loads.
        /// </summary>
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
        public DateTime RecordingDate;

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
            // The spinner allows 1 to 9,999,999 in steps of 10 and defaults to 10,000, so the cast
            // to int cannot overflow.
            this.RecordCount = (int) this.numericUpDownCount.Value;
            this.DelayBetweenWrites = this.checkBoxDelay.Checked;
            // This is read whether or not the delay box is checked. With the default of 10 ms,
            // Delay is 10 even when DelayBetweenWrites is false.
            this.Delay = (int) this.numericUpDownDelay.Value;
            // True only for "Start At Date"; "End At Date" is the default.
            this.WriteForward = this.radioButtonStart.Checked;
            this.RecordingDate = this.dateTimePicker1.Value;
            this.UseMeasurementLoggingInterval = this.checkBoxUseInterval.Checked;
            // Whole seconds from two spinners, each 0–60. For example, 2 min 10 s gives 130. It is
            // filled in even when the measurement's own logging interval is chosen.
            this.IntervalSeconds = ((int) (this.numericUpDownMin.Value * 60)) + ((int) this.numericUpDownSec.Value);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void checkBoxDelay_CheckedChanged(object sender, EventArgs e)
        {
            // The delay spinner starts disabled, which matches the check box's initial unchecked
            // state.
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
            this.FilteredConfigurationList = this.ConfigurationList.FindAll(config => config.Type == "ScalarMeasurement");
            // DisplayMember is set before DataSource so items show by Name from the first binding.
            this.comboBoxMeasurement.DisplayMember = "Name";
            this.comboBoxMeasurement.DataSource = this.FilteredConfigurationList;
        }

        /// <summary>
        /// BeginInit on each spinner defers range checks until EndInit. As a result, a Value such
        /// as 10000 is not checked against a Maximum that has not been raised yet, and the order of
        /// the Minimum, Maximum and Value assignments does not matter.
        /// </summary>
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
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Measurement";
            this.comboBoxMeasurement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMeasurement.FormattingEnabled = true;
            this.comboBoxMeasurement.Location = new System.Drawing.Point(114, 24);
            this.comboBoxMeasurement.Name = "comboBoxMeasurement";
            this.comboBoxMeasurement.Size = new System.Drawing.Size(205, 24);
            this.comboBoxMeasurement.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 17);
            this.label2.TabIndex = 2;
            this.label2.Text = "Interval (min)";
            this.buttonGenerate.Location = new System.Drawing.Point(126, 346);
            this.buttonGenerate.AutoSize = true;
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(86, 23);
            this.buttonGenerate.TabIndex = 8;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new EventHandler(this.buttonGenerate_Click);
            this.numericUpDownMin.Location = new System.Drawing.Point(97, 30);
            this.numericUpDownMin.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDownMin.Name = "numericUpDownMin";
            this.numericUpDownMin.Size = new System.Drawing.Size(45, 22);
            this.numericUpDownMin.TabIndex = 9;
            this.numericUpDownSec.Location = new System.Drawing.Point(194, 30);
            this.numericUpDownSec.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numericUpDownSec.Name = "numericUpDownSec";
            this.numericUpDownSec.Size = new System.Drawing.Size(45, 22);
            this.numericUpDownSec.TabIndex = 10;
            this.numericUpDownSec.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(148, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 17);
            this.label5.TabIndex = 11;
            this.label5.Text = "(sec)";
            this.numericUpDownCount.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownCount.Location = new System.Drawing.Point(151, 58);
            this.numericUpDownCount.Maximum = new decimal(new int[] { 9999999, 0, 0, 0 });
            this.numericUpDownCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCount.Name = "numericUpDownCount";
            this.numericUpDownCount.Size = new System.Drawing.Size(84, 22);
            this.numericUpDownCount.TabIndex = 13;
            this.numericUpDownCount.Value = new decimal(new int[] { 10000, 0, 0, 0 });
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(131, 17);
            this.label6.TabIndex = 12;
            this.label6.Text = "Number of Records";
            this.checkBoxDelay.AutoSize = true;
            this.checkBoxDelay.Location = new System.Drawing.Point(12, 195);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(168, 21);
            this.checkBoxDelay.TabIndex = 14;
            this.checkBoxDelay.Text = "Delay Between Writes";
            this.checkBoxDelay.UseVisualStyleBackColor = true;
            this.checkBoxDelay.CheckedChanged += new EventHandler(this.checkBoxDelay_CheckedChanged);
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(184, 197);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(93, 17);
            this.label7.TabIndex = 16;
            this.label7.Text = "Delay (mSec)";
            this.numericUpDownDelay.Enabled = false;
            this.numericUpDownDelay.Location = new System.Drawing.Point(285, 194);
            this.numericUpDownDelay.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numericUpDownDelay.Name = "numericUpDownDelay";
            this.numericUpDownDelay.Size = new System.Drawing.Size(45, 22);
            this.numericUpDownDelay.TabIndex = 15;
            this.numericUpDownDelay.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.dateTimePicker1.CustomFormat = "MM/dd/yyyy  HH:mm:ss";
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(35, 30);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(176, 22);
            this.dateTimePicker1.TabIndex = 17;
            this.groupBox1.Controls.Add(this.radioButtonEnd);
            this.groupBox1.Controls.Add(this.radioButtonStart);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Location = new System.Drawing.Point(24, 226);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 108);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Data Date/Time";
            this.radioButtonEnd.AutoSize = true;
            this.radioButtonEnd.Checked = true;
            this.radioButtonEnd.Location = new System.Drawing.Point(149, 70);
            this.radioButtonEnd.Name = "radioButtonEnd";
            this.radioButtonEnd.Size = new System.Drawing.Size(105, 21);
            this.radioButtonEnd.TabIndex = 19;
            this.radioButtonEnd.TabStop = true;
            this.radioButtonEnd.Text = "End At Date";
            this.radioButtonEnd.UseVisualStyleBackColor = true;
            this.radioButtonStart.AutoSize = true;
            this.radioButtonStart.Location = new System.Drawing.Point(18, 70);
            this.radioButtonStart.Name = "radioButtonStart";
            this.radioButtonStart.Size = new System.Drawing.Size(110, 21);
            this.radioButtonStart.TabIndex = 18;
            this.radioButtonStart.Text = "Start At Date";
            this.radioButtonStart.UseVisualStyleBackColor = true;
            this.groupBox2.Controls.Add(this.checkBoxUseInterval);
            this.groupBox2.Controls.Add(this.numericUpDownSec);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.numericUpDownMin);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(24, 91);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(261, 92);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Logging Interval";
            this.checkBoxUseInterval.AutoSize = true;
            this.checkBoxUseInterval.Location = new System.Drawing.Point(6, 61);
            this.checkBoxUseInterval.Name = "checkBoxUseInterval";
            this.checkBoxUseInterval.Size = new System.Drawing.Size(250, 21);
            this.checkBoxUseInterval.TabIndex = 12;
            this.checkBoxUseInterval.Text = "Use Measurement Logging Interval";
            this.checkBoxUseInterval.UseVisualStyleBackColor = true;
            this.checkBoxUseInterval.CheckedChanged += new EventHandler(this.checkBoxUseInterval_CheckedChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 387);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericUpDownDelay);
            this.Controls.Add(this.checkBoxDelay);
            this.Controls.Add(this.numericUpDownCount);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.comboBoxMeasurement);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormGenerateTestData";
            this.Text = "FormGenerateTestData";
            this.Load += new EventHandler(this.FormGenerateTestData_Load);
            this.numericUpDownMin.EndInit();
            this.numericUpDownSec.EndInit();
            this.numericUpDownCount.EndInit();
            this.numericUpDownDelay.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
