using System.Drawing;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Modeless message without buttons. userClosed stays true, so a close by the user is told
    /// apart from a close by the code, which clears it first.
    /// </summary>
    public class FormWaitMessage : Form
    {
        public bool userClosed = true;
        private Label labelMessage;

        public FormWaitMessage(string message)
        {
            InitializeComponent();
            labelMessage.Text = message;
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            SuspendLayout();
            labelMessage.Dock = DockStyle.Fill;
            labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            ClientSize = new Size(260, 90);
            Controls.Add(labelMessage);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Please Wait";
            ResumeLayout(false);
        }
    }
}
