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
                string path = Docs.Write(doc => Docs.Input(doc.GetPage(1), IacObjectType.iacField, "Name", 1440, "Jane"));
                string notADocument = Path.Combine(Docs.Folder(), "notes.lfx");
                File.WriteAllText(notADocument, "just some notes");

                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                Assert.Equal("This is not an allavio™ form", form.DocStatus);
                Assert.Equal("Jane", Docs.Value(form, "Name"));

                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"));
                main.OpenDocument(notADocument);
                Assert.Equal(new[] { "Unable to open selected document" }, dialogs.Messages);
                Assert.Single(main.MdiChildren);
                Assert.True(main.Visible);
            });
        }
    }
}
