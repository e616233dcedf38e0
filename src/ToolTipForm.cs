/*
 * A borderless, top-most form that sizes itself around a single padded label; the label's width is
 * capped so long text wraps, and the form grows and shrinks with it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace allaVio.net
{
    /// <summary>
    /// The small window that shows a sticky note's text while the mouse is over the note. It
    /// opens where it is put, fits its text and never takes the focus.
    /// </summary>
    public class ToolTipForm : Form
    {
        private Label lblHelpText;

        public ToolTipForm()
        {
            InitializeComponent();
        }

        public Color BackgroundColor
        {
            get { return lblHelpText.BackColor; }
            // The form takes the colour too, so any area outside the label matches it.
            set { lblHelpText.BackColor = value; this.BackColor = value; }
        }

        public Color TextColor
        {
            get { return lblHelpText.ForeColor; }
            set { lblHelpText.ForeColor = value; }
        }

        public string HelpText
        {
            get { return lblHelpText.Text; }
            set { lblHelpText.Text = value; }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void InitializeComponent()
        {
            this.lblHelpText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblHelpText
            // 
            this.lblHelpText.AutoSize = true;
            this.lblHelpText.Location = new System.Drawing.Point(0, 0);
            this.lblHelpText.MaximumSize = new System.Drawing.Size(300, 0);
            this.lblHelpText.Name = "lblHelpText";
            this.lblHelpText.Padding = new System.Windows.Forms.Padding(4);
            // 
            // ToolTipForm
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(10, 10);
            this.Controls.Add(this.lblHelpText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
