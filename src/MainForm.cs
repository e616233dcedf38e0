/*
 * Hosts document windows as MDI children and points the File menu, page buttons and zoom box at
 * the active DocumentForm. UpdateDocumentItems refreshes enabled state, status text, page buttons
 * and zoom from that child whenever MdiChildActivate fires or the Idle check sees a new active
 * child. The handlers use ActiveDocument unchecked, relying on their items being disabled while no
 * document is active.
 */
using System;
using System.Windows.Forms;

namespace allaVio.net
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            // Runs before any child exists, so every document item starts disabled.
            UpdateDocumentItems();
            // Mono raises MdiChildActivate for only some of the ways the active child changes
            // (not for a click inside a page, nor when a child closes), so the window also looks
            // for a change whenever it is idle.
            Application.Idle += MainForm_Idle;
            // Application.Idle is static, so the handler must be removed on disposal or it would
            // keep this form reachable and keep running after it is gone.
            Disposed += delegate { Application.Idle -= MainForm_Idle; };
        }

        /// <summary>
        /// The child the Idle handler last refreshed for; starts null, matching no active child.
        /// </summary>
        private Form _shownDocument;

        private DocumentForm ActiveDocument { get { return ActiveMdiChild as DocumentForm; } }

        /// <summary>
        /// A failure while opening is reported in a message box, so one bad command-line path does
        /// not stop the rest from opening.
        /// </summary>
        public void OpenDocument(string filePath)
        {
            try
            {
                DocumentForm doc = new DocumentForm(filePath);
                doc.MdiParent = this;
                doc.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void UpdateNavButtons()
        {
            DocumentForm doc = ActiveDocument;
            // With no document both values are 0, so all four buttons disable; on page 3 of 3,
            // First and Previous enable while Next and Last do not.
            int page = doc == null ? 0 : doc.PDF.Document.CurrentPageNumber;
            int pageCount = doc == null ? 0 : doc.PDF.Document.PageCount;

            btnFirstPage.Enabled = page > 1;
            btnPreviousPage.Enabled = page > 1;
            btnNextPage.Enabled = page < pageCount;
            btnLastPage.Enabled = page < pageCount;
        }

        public void UpdateZooms()
        {
            DocumentForm doc = ActiveDocument;
            cboZoom.Enabled = doc != null;
            // Mono's box goes on showing a picked zoom when its text is emptied, so the pick goes first.
            cboZoom.SelectedIndex = -1;
            // Zoom 150 shows "150%"; in a DropDownList box that selects the matching item, and the
            // change handler sees an unchanged zoom and writes nothing.
            cboZoom.Text = doc == null ? "" : doc.PDF.Document.ZoomFactor.ToString() + "%";
        }

        private void UpdateDocumentItems()
        {
            bool hasDocument = ActiveDocument != null;
            saveToolStripMenuItem.Enabled = hasDocument;
            saveAsToolStripMenuItem.Enabled = hasDocument;
            exportToolStripMenuItem.Enabled = hasDocument;
            emailToolStripMenuItem.Enabled = hasDocument;
            printToolStripMenuItem.Enabled = hasDocument;
            closeToolStripMenuItem.Enabled = hasDocument;
            lblStatus.Text = hasDocument ? ActiveDocument.DocStatus : "";
            UpdateNavButtons();
            UpdateZooms();
        }

        private void GoToPage(int page)
        {
            // The page is not clamped; the buttons are enabled only when the target lies between 1
            // and the page count.
            ActiveDocument.PDF.Document.CurrentPageNumber = page;
        }

        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            UpdateDocumentItems();
        }

        private void MainForm_Idle(object sender, EventArgs e)
        {
            // Compares by reference, so UpdateDocumentItems runs once per change of active child
            // rather than on every idle pass.
            if (ActiveMdiChild != _shownDocument)
            {
                _shownDocument = ActiveMdiChild;
                UpdateDocumentItems();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                OpenDocument(openFileDialog1.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActiveDocument.SaveForm();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = ActiveDocument.FileName;
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                ActiveDocument.SaveFormAs(saveFileDialog1.FileName);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (exportFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                ActiveDocument.ExportAs(exportFileDialog1.FileName);
            }
        }

        private void emailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActiveDocument.MailForm();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActiveDocument.PrintForm();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ActiveDocument.Close();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            GoToPage(1);
        }

        private void btnPreviousPage_Click(object sender, EventArgs e)
        {
            GoToPage(ActiveDocument.PDF.Document.CurrentPageNumber - 1);
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            GoToPage(ActiveDocument.PDF.Document.CurrentPageNumber + 1);
        }

        private void btnLastPage_Click(object sender, EventArgs e)
        {
            GoToPage(ActiveDocument.PDF.Document.PageCount);
        }

        private void cboZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The box shows "100%"; the document's zoom is the number alone.
            int zoom;
            // E.g. "75%" trims to 75; after UpdateZooms clears the pick the text is "", so
            // TryParse fails and the zoom is left alone.
            if (ActiveDocument != null && int.TryParse(cboZoom.Text.TrimEnd('%'), out zoom) && zoom != ActiveDocument.PDF.Document.ZoomFactor)
            {
                ActiveDocument.PDF.Document.ZoomFactor = zoom;
            }
        }
    }
}
