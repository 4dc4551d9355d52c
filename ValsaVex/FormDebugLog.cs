namespace ValsaVex
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog naming the file to fetch from the unit by FTP. After DialogResult.OK read Port.
    /// </summary>
    public class FormDebugLog : Form
    {
        private Label labelFile;
        private Label label1;
        private NumericUpDown numericUpDownPort;
        private Button buttonOK;
        private Button buttonCancel;

        public FormDebugLog(string ipAddress, string file)
        {
            this.InitializeComponent();
            this.labelFile.Text = string.Format("Get {0} from the unit at {1}", file, ipAddress);
        }

        public int Port
        {
            get { return (int) this.numericUpDownPort.Value; }
        }

        private void InitializeComponent()
        {
            this.labelFile = new Label();
            this.label1 = new Label();
            this.numericUpDownPort = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.numericUpDownPort.BeginInit();
            base.SuspendLayout();
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new Point(12, 12);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 42);
            this.label1.Text = "FTP port";
            this.numericUpDownPort.Location = new Point(80, 40);
            this.numericUpDownPort.Maximum = 65535;
            this.numericUpDownPort.Minimum = 1;
            this.numericUpDownPort.Size = new Size(70, 20);
            this.numericUpDownPort.Value = 21;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(175, 75);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(256, 75);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(343, 110);
            base.Controls.Add(this.labelFile);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.numericUpDownPort);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Get File from Unit";
            this.numericUpDownPort.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
