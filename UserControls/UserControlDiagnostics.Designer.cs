namespace UserControls
{
    partial class UserControlDiagnostics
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlDiagnostics));
            this.dataGridViewResults = new System.Windows.Forms.DataGridView();
            this.StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeRemaining = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TestTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceDiagnostics = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelectTests = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxTestsRun = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxTestsFailed = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.tickTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDiagnostics)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewResults
            // 
            this.dataGridViewResults.AutoGenerateColumns = false;
            this.dataGridViewResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StartTime,
            this.nameDataGridViewTextBoxColumn,
            this.Status,
            this.TimeRemaining,
            this.TestTime});
            this.dataGridViewResults.DataSource = this.bindingSourceDiagnostics;
            this.dataGridViewResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewResults.Location = new System.Drawing.Point(0, 27);
            this.dataGridViewResults.Name = "dataGridViewResults";
            this.dataGridViewResults.RowHeadersVisible = false;
            this.dataGridViewResults.RowTemplate.Height = 24;
            this.dataGridViewResults.Size = new System.Drawing.Size(938, 388);
            this.dataGridViewResults.TabIndex = 0;
            // 
            // StartTime
            // 
            this.StartTime.DataPropertyName = "StartTime";
            dataGridViewCellStyle1.Format = "g";
            dataGridViewCellStyle1.NullValue = null;
            this.StartTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.StartTime.HeaderText = "Time";
            this.StartTime.Name = "StartTime";
            this.StartTime.ReadOnly = true;
            this.StartTime.Width = 140;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 250;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 300;
            // 
            // TimeRemaining
            // 
            this.TimeRemaining.DataPropertyName = "TimeRemaining";
            dataGridViewCellStyle2.Format = "h\'h \'m\'m \'s\'s\'";
            dataGridViewCellStyle2.NullValue = "null";
            this.TimeRemaining.DefaultCellStyle = dataGridViewCellStyle2;
            this.TimeRemaining.HeaderText = "Remaining";
            this.TimeRemaining.Name = "TimeRemaining";
            this.TimeRemaining.ReadOnly = true;
            // 
            // TestTime
            // 
            this.TestTime.DataPropertyName = "TestTime";
            dataGridViewCellStyle3.Format = "h\'h \'m\'m \'s\'s\'";
            dataGridViewCellStyle3.NullValue = "null";
            this.TestTime.DefaultCellStyle = dataGridViewCellStyle3;
            this.TestTime.HeaderText = "TotalTime";
            this.TestTime.Name = "TestTime";
            this.TestTime.ReadOnly = true;
            // 
            // bindingSourceDiagnostics
            // 
            this.bindingSourceDiagnostics.DataSource = typeof(UnitTests.UnitTestBase);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelectTests,
            this.toolStripLabel2,
            this.toolStripTextBoxTestsRun,
            this.toolStripLabel3,
            this.toolStripTextBoxTestsFailed,
            this.toolStripButtonStop});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(938, 27);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonSelectTests
            // 
            this.toolStripButtonSelectTests.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSelectTests.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelectTests.Image")));
            this.toolStripButtonSelectTests.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelectTests.Name = "toolStripButtonSelectTests";
            this.toolStripButtonSelectTests.Size = new System.Drawing.Size(90, 24);
            this.toolStripButtonSelectTests.Text = "Select Tests";
            this.toolStripButtonSelectTests.Click += new System.EventHandler(this.toolStripButtonSelectTests_Click);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(71, 24);
            this.toolStripLabel2.Text = "Tests Run";
            // 
            // toolStripTextBoxTestsRun
            // 
            this.toolStripTextBoxTestsRun.Name = "toolStripTextBoxTestsRun";
            this.toolStripTextBoxTestsRun.Size = new System.Drawing.Size(60, 27);
            this.toolStripTextBoxTestsRun.TextBox.MinimumSize = new System.Drawing.Size(60, 0);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(86, 24);
            this.toolStripLabel3.Text = "Tests Failed";
            // 
            // toolStripTextBoxTestsFailed
            // 
            this.toolStripTextBoxTestsFailed.Name = "toolStripTextBoxTestsFailed";
            this.toolStripTextBoxTestsFailed.Size = new System.Drawing.Size(60, 27);
            this.toolStripTextBoxTestsFailed.TextBox.MinimumSize = new System.Drawing.Size(60, 0);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonStop.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonStop.Image")));
            this.toolStripButtonStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new System.Drawing.Size(75, 24);
            this.toolStripButtonStop.Text = "Stop Test";
            this.toolStripButtonStop.Visible = false;
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // tickTimer
            // 
            this.tickTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UserControlDiagnostics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewResults);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserControlDiagnostics";
            this.Size = new System.Drawing.Size(938, 415);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceDiagnostics)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSourceDiagnostics;
        private System.Windows.Forms.DataGridView dataGridViewResults;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectTests;
        private System.Windows.Forms.Timer tickTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn StartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeRemaining;
        private System.Windows.Forms.DataGridViewTextBoxColumn TestTime;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxTestsRun;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxTestsFailed;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
    }
}
