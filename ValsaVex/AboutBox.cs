namespace ValsaVex
{
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog with the program's name and version.
    /// </summary>
    public class AboutBox : Form
    {
        private Label labelName;
        private Label labelVersion;
        private Button buttonOK;

        public AboutBox()
        {
            this.InitializeComponent();
            this.labelVersion.Text = "Version " + Assembly.GetEntryAssembly().GetName().Version;
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelVersion = new Label();
            this.buttonOK = new Button();
            base.SuspendLayout();
            this.labelName.AutoSize = true;
            this.labelName.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.labelName.Location = new Point(12, 12);
            this.labelName.Text = "ValsaVex";
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(12, 45);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(147, 75);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(234, 110);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.labelVersion);
            base.Controls.Add(this.buttonOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About ValsaVex";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
