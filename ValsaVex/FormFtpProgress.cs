namespace ValsaVex
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modeless window showing an FTP transfer's progress; the caller closes it when done.
    /// </summary>
    public class FormFtpProgress : Form
    {
        private ProgressBar progressBar;

        public FormFtpProgress()
        {
            this.InitializeComponent();
        }

        // percent runs from 0 to 100.
        public void UpdateProgress(double percent)
        {
            this.progressBar.Value = (int) percent;
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            base.SuspendLayout();
            this.progressBar.Location = new Point(12, 15);
            this.progressBar.Size = new Size(300, 23);
            // Mono leaves the caption out of a ControlBox-less form until it has text: Text before ClientSize.
            this.Text = "FTP Transfer";
            base.ControlBox = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(324, 53);
            base.Controls.Add(this.progressBar);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }
    }
}
