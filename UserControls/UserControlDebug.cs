using System;
using System.Windows.Forms;
using Model;
using Model.DataService;

namespace UserControls
{
    /// <summary>
    /// The program's debug lines, live, the latest MaxLines of them.
    /// </summary>
    public class UserControlDebug : UserControl
    {
        private const int MaxLines = 2000;
        private int _lineCount;

        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonClear;
        private TextBox textBoxDebug;

        public UserControlDebug(SentryDataService dataService)
        {
            InitializeComponent();
            SentryDebug.LineWritten += AddLine;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // SentryDebug.LineWritten is static and holds its handlers. Without this, the
                // closed control stays reachable and keeps receiving lines.
                SentryDebug.LineWritten -= AddLine;
            }
            base.Dispose(disposing);
        }

        private void AddLine(string line)
        {
            // Lines come from any thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddLine), line);
                return;
            }
            // At 2000 lines the text is cut to its newest 1000, and this line then makes 1001.
            if (_lineCount == MaxLines)
            {
                // The older half goes at once, not a line an append.
                var text = textBoxDebug.Text;
                var cut = 0;
                for (var i = 0; i < MaxLines / 2; i++)
                {
                    // Each append ends in Environment.NewLine, whose last char is '\n', so cut
                    // lands just past the end of a line.
                    cut = text.IndexOf('\n', cut) + 1;
                }
                textBoxDebug.Text = text.Substring(cut);
                _lineCount = MaxLines / 2;
            }
            textBoxDebug.AppendText(line + Environment.NewLine);
            _lineCount++;
        }

        private void toolStripButtonClear_Click(object sender, EventArgs e)
        {
            textBoxDebug.Clear();
            _lineCount = 0;
        }

        private void InitializeComponent()
        {
            toolStrip1 = new ToolStrip();
            toolStripButtonClear = new ToolStripButton();
            textBoxDebug = new TextBox();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.Add(toolStripButtonClear);
            toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButtonClear
            // 
            toolStripButtonClear.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButtonClear.Name = "toolStripButtonClear";
            toolStripButtonClear.Text = "Clear";
            toolStripButtonClear.Click += toolStripButtonClear_Click;
            // 
            // textBoxDebug
            // 
            textBoxDebug.Dock = DockStyle.Fill;
            textBoxDebug.MaxLength = 0;
            textBoxDebug.Multiline = true;
            textBoxDebug.Name = "textBoxDebug";
            textBoxDebug.ReadOnly = true;
            textBoxDebug.ScrollBars = ScrollBars.Both;
            textBoxDebug.WordWrap = false;
            textBoxDebug.TabIndex = 1;
            // 
            // UserControlDebug
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(textBoxDebug);
            Controls.Add(toolStrip1);
            Name = "UserControlDebug";
            Size = new System.Drawing.Size(900, 400);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
