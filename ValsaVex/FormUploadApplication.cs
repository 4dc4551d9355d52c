namespace ValsaVex
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog for an FTP upload to the unit. After DialogResult.OK read ApplicationPath (the
    /// local file), ApplicationName (its name on the unit) and Port.
    /// </summary>
    public class FormUploadApplication : Form
    {
        private Label label1;
        private TextBox textBoxPath;
        private Button buttonBrowse;
        private Label label2;
        private TextBox textBoxName;
        private Label label3;
        private NumericUpDown numericUpDownPort;
        private Button buttonOK;
        private Button buttonCancel;

        public FormUploadApplication(string ipAddress)
        {
            this.InitializeComponent();
            this.Text = "Upload Application to " + ipAddress;
        }

        public string ApplicationPath
        {
            get { return this.textBoxPath.Text; }
        }

        public string ApplicationName
        {
            get { return this.textBoxName.Text; }
        }

        public int Port
        {
            get { return (int) this.numericUpDownPort.Value; }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The name on the unit follows the chosen file; it can be edited afterwards.
                    this.textBoxPath.Text = dialog.FileName;
                    this.textBoxName.Text = Path.GetFileName(dialog.FileName);
                }
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBoxPath = new TextBox();
            this.buttonBrowse = new Button();
            this.label2 = new Label();
            this.textBoxName = new TextBox();
            this.label3 = new Label();
            this.numericUpDownPort = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.numericUpDownPort.BeginInit();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "File";
            this.textBoxPath.Location = new Point(100, 12);
            this.textBoxPath.Size = new Size(260, 20);
            this.buttonBrowse.Location = new Point(366, 10);
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 45);
            this.label2.Text = "Name on unit";
            this.textBoxName.Location = new Point(100, 42);
            this.textBoxName.Size = new Size(260, 20);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 75);
            this.label3.Text = "FTP port";
            this.numericUpDownPort.Location = new Point(100, 72);
            this.numericUpDownPort.Maximum = 65535;
            this.numericUpDownPort.Minimum = 1;
            this.numericUpDownPort.Size = new Size(70, 20);
            this.numericUpDownPort.Value = 21;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(285, 110);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(366, 110);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(453, 145);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBoxPath);
            base.Controls.Add(this.buttonBrowse);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.numericUpDownPort);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.numericUpDownPort.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
