/*
 * Drives the main window end to end on the UI thread that Ui.Run provides. Documents are built
 * through Docs.Write, opened into MainForm, and checked through the form's own state and through
 * private toolbar fields read by reflection. A modal message box is answered by a Ui.Dialogs
 * created before the call that shows it, because that call blocks until the box closes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using allaVio.net;
using Amyuni.PDFCreator;
using Xunit;

namespace FormEditor.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void OpensADocumentAndReportsAFileThatIsNot()
        {
            Ui.Run(() =>
            {
                // A one-page document with a field named Name holding Jane; the assertion below
                // reads that value back from the opened form.
                string path = Docs.Write(doc => Docs.Input(doc.GetPage(1), IacObjectType.iacField, "Name", 1440, "Jane"));
                string notADocument = Path.Combine(Docs.Folder(), "notes.lfx");
                // Plain text written into the same folder, used as a file that cannot be opened as
                // a document.
                File.WriteAllText(notADocument, "just some notes");

                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                Assert.Equal("This is not an allavio™ form", form.DocStatus);
                Assert.Equal("Jane", Docs.Value(form, "Name"));

                // Set up before OpenDocument: the error box is modal, so OpenDocument returns only
                // after the timer presses OK inside the box's own message loop.
                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"));
                main.OpenDocument(notADocument);
                Assert.Equal(new[] { "Unable to open selected document" }, dialogs.Messages);
                // The failed open adds no child window and leaves the earlier document open.
                Assert.Single(main.MdiChildren);
                Assert.True(main.Visible);
            });
        }

        [Fact]
        public void FollowsTheFrontDocumentAndEmptiesWhenTheLastCloses()
        {
            Ui.Run(() =>
            {
                MainForm main = Docs.Main();
                DocumentForm one = Docs.Open(main, Docs.Write(doc => Docs.Input(doc.GetPage(1), IacObjectType.iacField, "A", 1440, "a")));
                // Only this document has a second page, so Next is expected to be enabled only
                // while it is in front.
                DocumentForm two = Docs.Open(main, Docs.Write(doc =>
                {
                    Docs.Input(doc.GetPage(1), IacObjectType.iacField, "A", 1440, "a");
                    doc.AddPage(2);
                    Docs.Input(doc.GetPage(2), IacObjectType.iacField, "B", 1440, "b");
                }));
                ToolStripButton next = Ui.Field<ToolStripButton>(main, "btnNextPage");
                ToolStripComboBox zoom = Ui.Field<ToolStripComboBox>(main, "cboZoom");
                // Set while two, the last one opened, is active; the loop then expects 150% to
                // stay with two while one shows 100%.
                zoom.SelectedItem = "150%";

                // Under Mono a click inside another window's page brings it to the front and
                // raises no Activated.
                foreach (DocumentForm front in new[] { one, two, one })
                {
                    front.BringToFront();
                    // Gives the Idle handlers time to update the toolbar for the new front window.
                    Ui.Pump(50);
                    Assert.Equal(front == two, next.Enabled);
                    Assert.Equal(front == two ? "150%" : "100%", zoom.Text);
                }

                one.Close();
                two.Close();
                // With no document left, the Next button, the Close item, the zoom box and the
                // status text must all be cleared.
                Ui.Pump(50);
                Assert.False(next.Enabled);
                Assert.False(Ui.Field<ToolStripMenuItem>(main, "closeToolStripMenuItem").Enabled);
                Assert.Equal("", zoom.Text);
                Assert.Equal("", Ui.Field<ToolStripStatusLabel>(main, "lblStatus").Text);
            });
        }
    }
}
