namespace ValsaVex
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog choosing the host address used for the unit. OK gives SelectedIPAddress,
    /// Ignore returns DialogResult.Ignore and Cancel returns DialogResult.Cancel.
    /// </summary>
    public class FormSelectHostIpAddress : Form
    {
        private Label label1;
        private ListBox listBoxAddresses;
        private Button buttonOK;
        private Button buttonIgnore;
        private Button buttonCancel;

        public FormSelectHostIpAddress(List<IPAddress> addresses)
        {
            this.InitializeComponent();
            this.listBoxAddresses.Items.AddRange(addresses.ToArray());
            this.listBoxAddresses.SelectedIndex = 0;
        }

        public IPAddress SelectedIPAddress
        {
            get { return (IPAddress) this.listBoxAddresses.SelectedItem; }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.listBoxAddresses = new ListBox();
            this.buttonOK = new Button();
            this.buttonIgnore = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Text = "This PC has several IP addresses. Select the one to use:";
            this.listBoxAddresses.Location = new Point(12, 30);
            this.listBoxAddresses.Size = new Size(300, 95);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(75, 135);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonIgnore.DialogResult = DialogResult.Ignore;
            this.buttonIgnore.Location = new Point(156, 135);
            this.buttonIgnore.Size = new Size(75, 23);
            this.buttonIgnore.Text = "Ignore";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(237, 135);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(324, 170);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.listBoxAddresses);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonIgnore);
            base.Controls.Add(this.buttonCancel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select Host IP Address";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
