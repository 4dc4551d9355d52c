using System.ComponentModel;
using System.Windows.Forms;
using Model.Events;

namespace UserControls
{
    public partial class UserControlEvents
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
            var dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewEvents = new DataGridView();
            bindingSourceEvents = new BindingSource();
            nameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            Time = new DataGridViewTextBoxColumn();
            currentStateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            Comment = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)(dataGridViewEvents)).BeginInit();
            ((ISupportInitialize)(bindingSourceEvents)).BeginInit();
            SuspendLayout();
            // 
            // dataGridViewEvents
            // 
            dataGridViewEvents.AllowUserToAddRows = false;
            dataGridViewEvents.AllowUserToDeleteRows = false;
            dataGridViewEvents.AutoGenerateColumns = false;
            dataGridViewEvents.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewEvents.Columns.AddRange(new DataGridViewColumn[] { nameDataGridViewTextBoxColumn, Time, currentStateDataGridViewTextBoxColumn, Comment });
            dataGridViewEvents.DataSource = bindingSourceEvents;
            dataGridViewEvents.Dock = DockStyle.Fill;
            dataGridViewEvents.Location = new System.Drawing.Point(0, 0);
            dataGridViewEvents.Margin = new Padding(4);
            dataGridViewEvents.Name = "dataGridViewEvents";
            dataGridViewEvents.ReadOnly = true;
            dataGridViewEvents.RowHeadersVisible = false;
            dataGridViewEvents.Size = new System.Drawing.Size(903, 321);
            dataGridViewEvents.TabIndex = 2;
            dataGridViewEvents.CellFormatting += dataGridViewEvents_CellFormatting;
            // 
            // bindingSourceEvents
            // 
            bindingSourceEvents.DataSource = typeof(SentinelState);
            // 
            // nameDataGridViewTextBoxColumn
            // 
            nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            nameDataGridViewTextBoxColumn.HeaderText = "Event Name";
            nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            nameDataGridViewTextBoxColumn.ReadOnly = true;
            nameDataGridViewTextBoxColumn.Width = 260;
            // 
            // Time
            // 
            Time.DataPropertyName = "Time";
            dataGridViewCellStyle2.Format = "G";
            dataGridViewCellStyle2.NullValue = null;
            Time.DefaultCellStyle = dataGridViewCellStyle2;
            Time.HeaderText = "Time";
            Time.Name = "Time";
            Time.ReadOnly = true;
            Time.Width = 160;
            // 
            // currentStateDataGridViewTextBoxColumn
            // 
            currentStateDataGridViewTextBoxColumn.DataPropertyName = "CurrentState";
            currentStateDataGridViewTextBoxColumn.HeaderText = "State";
            currentStateDataGridViewTextBoxColumn.Name = "currentStateDataGridViewTextBoxColumn";
            currentStateDataGridViewTextBoxColumn.ReadOnly = true;
            currentStateDataGridViewTextBoxColumn.Width = 175;
            // 
            // Comment
            // 
            Comment.DataPropertyName = "Comment";
            Comment.HeaderText = "Comment";
            Comment.Name = "Comment";
            Comment.ReadOnly = true;
            Comment.Width = 300;
            // 
            // UserControlEvents
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dataGridViewEvents);
            Margin = new Padding(4);
            Name = "UserControlEvents";
            Size = new System.Drawing.Size(903, 321);
            ((ISupportInitialize)(dataGridViewEvents)).EndInit();
            ((ISupportInitialize)(bindingSourceEvents)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DataGridView dataGridViewEvents;
        private global::System.Windows.Forms.BindingSource bindingSourceEvents;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn Time;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn currentStateDataGridViewTextBoxColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn Comment;
    }
}
