using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLibrary;
using GalaSoft.MvvmLight.Messaging;
using Model.Measurements;
using Model.MvvmMessages;

namespace UserControls
{
    /// <summary>
    /// The latest battery status the unit sent, one row a field.
    /// </summary>
    public class UserControlBatteryStatus : UserControl
    {
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonSave;
        private DataGridView dataGridViewStatus;
        private DataGridViewTextBoxColumn columnField;
        private DataGridViewTextBoxColumn columnValue;

        public UserControlBatteryStatus(string databaseHistoryFolder)
        {
            InitializeComponent();
            DatabaseHistoryFolder = databaseHistoryFolder;
            Messenger.Default.Register<mvvmBatteryMeasurement>(this, ProcessBatteryMeasurement);
        }

        public string DatabaseHistoryFolder { get; set; }

        private void ProcessBatteryMeasurement(mvvmBatteryMeasurement msg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<mvvmBatteryMeasurement>(ProcessBatteryMeasurement), msg);
                return;
            }
            dataGridViewStatus.Rows.Clear();
            dataGridViewStatus.Rows.Add("Time", msg.Measurement.Time.SqlTime());
            foreach (var property in typeof(SmartBatteryStatus).GetProperties())
            {
                dataGridViewStatus.Rows.Add(property.Name, Convert.ToString(property.GetValue(msg.Measurement.BatteryStatus), CultureInfo.InvariantCulture));
            }
            toolStripButtonSave.Enabled = true;
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"CSV File|*.csv|Text File|*.txt",
                Title = @"Save Battery Status",
                InitialDirectory = DatabaseHistoryFolder,
                FileName = "BatteryStatus_" + DateTime.Now.ToString("MM_dd_yyyy_HH_mm_ss") + ".csv"
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveToFile(saveFileDialog.FileName);
            }
        }

        private void SaveToFile(string fileName)
        {
            File.WriteAllLines(fileName, new[] { "Field,Value" }.Concat(dataGridViewStatus.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells[0].Value + "," + r.Cells[1].Value)));
        }

        private void InitializeComponent()
        {
            toolStrip1 = new ToolStrip();
            toolStripButtonSave = new ToolStripButton();
            dataGridViewStatus = new DataGridView();
            columnField = new DataGridViewTextBoxColumn();
            columnValue = new DataGridViewTextBoxColumn();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewStatus).BeginInit();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.Add(toolStripButtonSave);
            toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonSave
            // 
            toolStripButtonSave.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonSave.Enabled = false;
            toolStripButtonSave.Name = "toolStripButtonSave";
            toolStripButtonSave.Text = "Save To File";
            toolStripButtonSave.Click += toolStripButtonSave_Click;
            // 
            // dataGridViewStatus
            // 
            dataGridViewStatus.AllowUserToAddRows = false;
            dataGridViewStatus.AllowUserToDeleteRows = false;
            dataGridViewStatus.Columns.AddRange(new DataGridViewColumn[] { columnField, columnValue });
            dataGridViewStatus.Dock = DockStyle.Fill;
            dataGridViewStatus.Name = "dataGridViewStatus";
            dataGridViewStatus.ReadOnly = true;
            dataGridViewStatus.RowHeadersVisible = false;
            dataGridViewStatus.TabIndex = 1;
            // 
            // columnField
            // 
            columnField.HeaderText = "Field";
            columnField.Width = 200;
            // 
            // columnValue
            // 
            columnValue.HeaderText = "Value";
            columnValue.Width = 200;
            // 
            // UserControlBatteryStatus
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dataGridViewStatus);
            Controls.Add(toolStrip1);
            Name = "UserControlBatteryStatus";
            Size = new System.Drawing.Size(900, 400);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewStatus).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
