namespace ValsaVex
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modeless window shown while the caller retries a connection. Cancel sets CancelConnection,
    /// which the caller checks between attempts, and closes the window.
    /// </summary>
    public class FormWaitingToConnect : Form
    {
        private Label labelMessage;
        private Button buttonCancel;
        public bool CancelConnection;

        public FormWaitingToConnect(string ipAddress)
        {
            this.InitializeComponent();
            this.labelMessage.Text = "Waiting to connect to " + ipAddress;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.CancelConnection = true;
            base.Close();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new Point(12, 15);
            this.buttonCancel.Location = new Point(97, 45);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            base.CancelButton = this.buttonCancel;
            // Mono leaves the caption out of a ControlBox-less form until it has text: Text before ClientSize.
            this.Text = "Connecting";
            base.ControlBox = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(270, 80);
            base.Controls.Add(this.labelMessage);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
