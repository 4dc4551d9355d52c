namespace UserControls
{
    partial class UserControlCompositeLogView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlCompositeLogView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRetrieve = new System.Windows.Forms.ToolStripButton();
            this.splitContainerLogComposites = new System.Windows.Forms.SplitContainer();
            this.dataGridViewCompositeMeasurements = new System.Windows.Forms.DataGridView();
            this.timeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.compositeMeasurementBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLogComposites)).BeginInit();
            this.splitContainerLogComposites.Panel1.SuspendLayout();
            this.splitContainerLogComposites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompositeMeasurements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.compositeMeasurementBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRetrieve,
            this.toolStripSeparator1,
            this.toolStripButtonSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1036, 27);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonRetrieve
            // 
            this.toolStripButtonRetrieve.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRetrieve.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRetrieve.Image")));
            this.toolStripButtonRetrieve.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRetrieve.Name = "toolStripButtonRetrieve";
            this.toolStripButtonRetrieve.Size = new System.Drawing.Size(159, 24);
            this.toolStripButtonRetrieve.Text = "Retrieve Measurments";
            this.toolStripButtonRetrieve.Click += new System.EventHandler(this.toolStripButtonRetrieve_Click);
            // 
            // splitContainerLogComposites
            // 
            this.splitContainerLogComposites.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerLogComposites.Location = new System.Drawing.Point(0, 27);
            this.splitContainerLogComposites.Name = "splitContainerLogComposites";
            // 
            // splitContainerLogComposites.Panel1
            // 
            this.splitContainerLogComposites.Panel1.Controls.Add(this.dataGridViewCompositeMeasurements);
            this.splitContainerLogComposites.Size = new System.Drawing.Size(1036, 453);
            this.splitContainerLogComposites.SplitterDistance = 348;
            this.splitContainerLogComposites.TabIndex = 1;
            // 
            // dataGridViewCompositeMeasurements
            // 
            this.dataGridViewCompositeMeasurements.AllowUserToAddRows = false;
            this.dataGridViewCompositeMeasurements.AllowUserToDeleteRows = false;
            this.dataGridViewCompositeMeasurements.AutoGenerateColumns = false;
            this.dataGridViewCompositeMeasurements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCompositeMeasurements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.timeDataGridViewTextBoxColumn,
            this.nameDataGridViewTextBoxColumn});
            this.dataGridViewCompositeMeasurements.DataSource = this.compositeMeasurementBindingSource;
            this.dataGridViewCompositeMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCompositeMeasurements.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewCompositeMeasurements.Name = "dataGridViewCompositeMeasurements";
            this.dataGridViewCompositeMeasurements.ReadOnly = true;
            this.dataGridViewCompositeMeasurements.RowTemplate.Height = 24;
            this.dataGridViewCompositeMeasurements.Size = new System.Drawing.Size(348, 453);
            this.dataGridViewCompositeMeasurements.TabIndex = 0;
            this.dataGridViewCompositeMeasurements.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridViewCompositeMeasurements_RowStateChanged);
            // 
            // timeDataGridViewTextBoxColumn
            // 
            this.timeDataGridViewTextBoxColumn.DataPropertyName = "Time";
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.timeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.timeDataGridViewTextBoxColumn.HeaderText = "Time";
            this.timeDataGridViewTextBoxColumn.Name = "timeDataGridViewTextBoxColumn";
            this.timeDataGridViewTextBoxColumn.ReadOnly = true;
            this.timeDataGridViewTextBoxColumn.Width = 150;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            this.nameDataGridViewTextBoxColumn.ReadOnly = true;
            this.nameDataGridViewTextBoxColumn.Width = 150;
            // 
            // compositeMeasurementBindingSource
            // 
            this.compositeMeasurementBindingSource.DataSource = typeof(Model.Measurements.CompositeMeasurement);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(92, 24);
            this.toolStripButtonSave.Text = "Save To File";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // UserControlCompositeLogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerLogComposites);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UserControlCompositeLogView";
            this.Size = new System.Drawing.Size(1036, 480);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainerLogComposites.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLogComposites)).EndInit();
            this.splitContainerLogComposites.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCompositeMeasurements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.compositeMeasurementBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonRetrieve;
        private System.Windows.Forms.SplitContainer splitContainerLogComposites;
        private System.Windows.Forms.DataGridView dataGridViewCompositeMeasurements;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource compositeMeasurementBindingSource;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
    }
}
