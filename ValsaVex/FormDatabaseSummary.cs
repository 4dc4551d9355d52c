namespace ValsaVex
{
    using Model.Commands;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog showing the unit's database summary: its file size and, per table, the row
    /// count and the oldest and newest record times.
    /// </summary>
    public class FormDatabaseSummary : Form
    {
        private Label labelFileSize;
        private DataGridView dataGridViewTables;
        private Button buttonOK;

        public FormDatabaseSummary(DatabaseSummary summary)
        {
            this.InitializeComponent();
            this.labelFileSize.Text = string.Format("Database file size: {0:N0} bytes", summary.FileSize);
            foreach (TableSummary table in summary.Tables)
            {
                // Nullable.ToString gives "" for a table without records.
                this.dataGridViewTables.Rows.Add(table.Table, table.Rows, table.OldestRecord.ToString(), table.NewestRecord.ToString());
            }
        }

        private void InitializeComponent()
        {
            this.labelFileSize = new Label();
            this.dataGridViewTables = new DataGridView();
            this.buttonOK = new Button();
            base.SuspendLayout();
            this.labelFileSize.AutoSize = true;
            this.labelFileSize.Location = new Point(12, 9);
            this.dataGridViewTables.AllowUserToAddRows = false;
            this.dataGridViewTables.AllowUserToDeleteRows = false;
            this.dataGridViewTables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewTables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewTables.Columns.Add("Table", "Table");
            this.dataGridViewTables.Columns.Add("Rows", "Rows");
            this.dataGridViewTables.Columns.Add("Oldest", "Oldest Record");
            this.dataGridViewTables.Columns.Add("Newest", "Newest Record");
            this.dataGridViewTables.Location = new Point(12, 30);
            this.dataGridViewTables.ReadOnly = true;
            this.dataGridViewTables.RowHeadersVisible = false;
            this.dataGridViewTables.Size = new Size(560, 190);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(497, 230);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(584, 265);
            base.Controls.Add(this.labelFileSize);
            base.Controls.Add(this.dataGridViewTables);
            base.Controls.Add(this.buttonOK);
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Database Summary";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
