/*
 * Edits one annexure's title and content in a dialog. Setting the Annexure property copies the
 * title, content, fonts, alignment and width into the two text boxes. Save writes the edited text
 * and formats back into that same object and measures each box to give it a height in twips. One
 * context menu serves both boxes; its Opening handler records which box opened it, so the font and
 * alignment items act on that box.
 */
using System;
using System.Windows.Forms;
using Amyuni.PDFCreator;
using allavio_Utils;

namespace allaVio.net
{
    public partial class AnnexForm : Form
    {
         
        /// <summary>
        /// Save writes into this object itself, so the caller sees the edits through the reference
        /// it passed in.
        /// </summary>
        private Annexure _annex;
        /// <summary>
        /// Set only in contextMenuStrip1_Opening; the menu handlers do nothing while it is null or
        /// not a TextBox.
        /// </summary>
        private Control _activeControl;
        public AnnexForm(Annexure annex)
        {
            InitializeComponent();
            // Mono gives each TextBox a stock menu that opens in place of its ContextMenuStrip;
            // taking it off lets the designer's menu open.
            txtTitle.ContextMenu = null;
            txtContent.ContextMenu = null;
            // Goes through the setter so the boxes are filled, which needs the controls that
            // InitializeComponent creates.
            this.Annexure = annex;
        }

        public Annexure Annexure
        {
            get
            {
                return _annex;
            }
            set
            {
                _annex = value;
                // TextWidth is in twips and is converted to pixels; the content box then takes
                // this same width, not the content format's own width.
                txtTitle.Width = (int)MathUtil.FromTwips(_annex.TitleFormat.TextWidth);
                // "\r\n" first collapses to "\r", then every "\r" becomes "\r\n", so "a\r\nb\rc"
                // shows as three lines; Save turns "\r\n" back into "\r".
                txtTitle.Text = _annex.Title.Replace("\r\n", "\r").Replace("\r", "\r\n");
                txtTitle.Font = _annex.TitleFormat.TextFont.WinFont;
                txtTitle.TextAlign = _annex.TitleFormat.TextAlign;
                txtContent.Width = txtTitle.Width;
                txtContent.Text = _annex.Content.Replace("\r\n", "\r").Replace("\r", "\r\n");
                txtContent.Font = _annex.ContentFormat.TextFont.WinFont;
                txtContent.TextAlign = _annex.ContentFormat.TextAlign;
                // The width adds the left margin on both sides plus 10 pixels; for example, a
                // 924-pixel box at X 21 gives a form 976 wide.
                this.Width = this.txtTitle.Width + txtTitle.Location.X * 2 + 10;
                
            }
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            // With an empty title DialogResult stays unset, so the form stays open; empty content
            // is accepted.
            if (string.IsNullOrEmpty(txtTitle.Text))
            {
                MessageBox.Show("You must provide a title for the Annexure", "Create Annexure", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtTitle.Focus();
            }
            else 
            {
                Annexure.Title = txtTitle.Text.Replace("\r\n", "\r");
                Annexure.TitleFormat.TextFont = new TextFont(txtTitle.Font);
                Annexure.TitleFormat.TextAlign = txtTitle.TextAlign;
                // The height is the measured height in twips plus 50, at least 300; for example,
                // 200 twips gives 300 and 400 gives 450. Content below uses plus 100, at least
                // 1000, and TextWidth is not written back.
                Annexure.TitleFormat.TextHeight = Math.Max(MathUtil.ToTwips(GetTextHeight(txtTitle), MeasurementUnits.Pixels, MeasureDirection.y) + 50,300);
                
                Annexure.Content = txtContent.Text.Replace("\r\n", "\r");
                Annexure.ContentFormat.TextFont = new TextFont(txtContent.Font);
                Annexure.ContentFormat.TextAlign = txtContent.TextAlign;
                Annexure.ContentFormat.TextHeight = Math.Max(MathUtil.ToTwips(GetTextHeight(txtContent), MeasurementUnits.Pixels, MeasureDirection.y) + 100, 1000);

                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Answering No leaves the form open with its edits.
            if (MessageBox.Show("Are you sure you wish to cancel changes", "Cancel Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private int GetTextHeight(TextBox tBox)
        {
            // The text is measured as a TextBox of the box's width lays it out, so the height
            // depends on the width set from the annexure.
            return Utils.GetTextHeight(tBox.Text, tBox.Font, tBox.Width);
        }

        private void leftAlignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tBox = _activeControl as TextBox;
            if (tBox != null)
            {
                tBox.TextAlign = HorizontalAlignment.Left;
            }
        }

        private void centreAlignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tBox = _activeControl as TextBox;
            if (tBox != null)
            {
                tBox.TextAlign = HorizontalAlignment.Center;
            }
        }

        private void rightAlignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tBox = _activeControl as TextBox;
            if (tBox != null)
            {
                tBox.TextAlign = HorizontalAlignment.Right;
            }
        }

        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var tBox = _activeControl as TextBox;
            if (tBox != null)
            {
                // The dialog opens on the box's current font and changes the box only on OK.
                FontDialog fDialog = new FontDialog();
                fDialog.Font = tBox.Font;
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    tBox.Font = fDialog.Font;
                }
                fDialog.Dispose();
            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _activeControl = contextMenuStrip1.SourceControl;
        }

    }
}
