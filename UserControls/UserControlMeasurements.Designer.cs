namespace UserControls
{
    partial class UserControlMeasurements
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle timeCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewMeasurement = new System.Windows.Forms.DataGridView();
            this.bindingSourceMeasurements = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.updateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formattedValueDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Min = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Max = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMeasurement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasurements)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewMeasurement
            // 
            this.dataGridViewMeasurement.AllowUserToAddRows = false;
            this.dataGridViewMeasurement.AllowUserToDeleteRows = false;
            this.dataGridViewMeasurement.AllowUserToResizeRows = false;
            this.dataGridViewMeasurement.AutoGenerateColumns = false;
            this.dataGridViewMeasurement.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMeasurement.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.updateTimeDataGridViewTextBoxColumn,
            this.formattedValueDataGridViewTextBoxColumn,
            this.Min,
            this.Max});
            this.dataGridViewMeasurement.DataSource = this.bindingSourceMeasurements;
            this.dataGridViewMeasurement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMeasurement.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMeasurement.Name = "dataGridViewMeasurement";
            this.dataGridViewMeasurement.RowTemplate.Height = 24;
            this.dataGridViewMeasurement.Size = new System.Drawing.Size(826, 422);
            this.dataGridViewMeasurement.TabIndex = 0;
            this.dataGridViewMeasurement.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewMeasurement_CellFormatting);
            // 
            // bindingSourceMeasurements
            // 
            this.bindingSourceMeasurements.DataSource = typeof(Model.Measurements.ScalarMeasurement);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.HeaderText = "Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 230;
            // 
            // updateTimeDataGridViewTextBoxColumn
            // 
            this.updateTimeDataGridViewTextBoxColumn.DataPropertyName = "Time";
            timeCellStyle.Format = "G";
            timeCellStyle.NullValue = "Not Sampled";
            this.updateTimeDataGridViewTextBoxColumn.DefaultCellStyle = timeCellStyle;
            this.updateTimeDataGridViewTextBoxColumn.HeaderText = "Time";
            this.updateTimeDataGridViewTextBoxColumn.Name = "updateTimeDataGridViewTextBoxColumn";
            this.updateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.updateTimeDataGridViewTextBoxColumn.Width = 175;
            // 
            // formattedValueDataGridViewTextBoxColumn
            // 
            this.formattedValueDataGridViewTextBoxColumn.DataPropertyName = "FormattedValue";
            this.formattedValueDataGridViewTextBoxColumn.HeaderText = "Value";
            this.formattedValueDataGridViewTextBoxColumn.Name = "formattedValueDataGridViewTextBoxColumn";
            this.formattedValueDataGridViewTextBoxColumn.ReadOnly = true;
            this.formattedValueDataGridViewTextBoxColumn.Width = 130;
            // 
            // Min
            // 
            this.Min.DataPropertyName = "Min";
            this.Min.HeaderText = "Min";
            this.Min.Name = "Min";
            this.Min.ReadOnly = true;
            // 
            // Max
            // 
            this.Max.DataPropertyName = "Max";
            this.Max.HeaderText = "Max";
            this.Max.Name = "Max";
            this.Max.ReadOnly = true;
            // 
            // UserControlMeasurements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewMeasurement);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UserControlMeasurements";
            this.Size = new System.Drawing.Size(826, 422);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMeasurement)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMeasurements)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.BindingSource bindingSourceMeasurements;
        private System.Windows.Forms.DataGridView dataGridViewMeasurement;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn updateTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn formattedValueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Min;
        private System.Windows.Forms.DataGridViewTextBoxColumn Max;
    }
}
