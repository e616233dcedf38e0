/*
 * Drives the annexure feature end to end through the UI, inside Ui.Run. Each test writes a PDF
 * with annexable fields through Docs.Write and opens it in a DocumentForm. It then right-clicks
 * objects and clicks menu items, queuing the answers to any dialogs with Ui.Answer before the
 * click that shows them. Results are read back from objects found by name (acCoverAnnex_,
 * acFieldAnnexTitle_, acFieldAnnexField_ and their _Continued_NNN pages) and from the form's
 * _annexManager field. The shared helpers below open the two-field form, walk the create dialogs
 * and fill in the AnnexForm.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using allaVio.net;
using allavio_Utils;
using Amyuni.PDFCreator;
using Xunit;

namespace FormEditor.Tests
{
    /// <summary>
    /// Annexures: a field's text moved onto annex pages at the end of the document, through the
    /// DocumentForm's context menus, the AnnexForm dialog and the control's in-place editor.
    /// </summary>
    public class AnnexureTests
    {
        // A little over two pages of text at the field's 10 pt font.
        private static readonly string LongText = string.Join("\r", Enumerable.Range(1, 111)
            .Select(i => "Clause " + i.ToString("000") + ": the tenant shall keep the premises clean, tidy and in good repair."));

        /// <summary>
        /// Terms is annexed before Rent, yet the annex pages and the manager's list both follow the
        /// fields' order on the form, with Rent first.
        /// </summary>
        [Fact]
        public void CreateAnnexureMovesTheFieldOntoAnnexPagesInFieldOrder()
        {
            Ui.Run(() =>
            {
                // LongText has 111 lines, so Terms needs more than one annex page while Rent's one
                // sentence fits on one.
                DocumentForm form = OpenTwoFields(LongText);

                // Terms stands second but is annexed first; an empty title is refused first.
                Ui.Dialogs refusal = null;
                // Records whether the AnnexForm was still visible after the empty-title Save,
                // which shows that the refusal did not close it.
                bool stayedOpen = false;
                Annex(form, "Terms", dialog =>
                {
                    // The dialog's own refusal comes while this step runs, so it is answered by
                    // its own Answer.
                    refusal = Ui.Answer(Ui.Press("OK"));
                    // Save returns an action, and calling it with this dialog at once runs its
                    // steps inside this AnnexForm step.
                    Save("")(dialog);
                    stayedOpen = dialog.Visible;
                    // With a real title the second Save goes through and closes the dialog.
                    Save("SPECIAL TERMS")(dialog);
                });
                // The answered dialogs' texts are collected in Messages, so this checks that
                // exactly one refusal was shown.
                Assert.Equal(new[] { "You must provide a title for the Annexure" }, refusal.Messages);
                Assert.True(stayedOpen);
                Annex(form, "Rent", Save("RENT TERMS"));

                IacDocument doc = form.PDF.Document;
                // Each annexed field is emptied, locked and flagged, and its cover sits on page 1
                // with the field's own coordinates, on top of it.
                foreach (string field in new[] { "Rent", "Terms" })
                {
                    Assert.Equal("", Docs.Value(form, field));
                    Assert.Equal(false, Docs.Value(form, field, "Editable"));
                    Assert.Equal(true, Docs.Value(form, field, "Annexed"));
                    IacObject cover = doc.ObjectByName("acCoverAnnex_" + field);
                    Assert.Equal(1, cover.PageNumber);
                    Assert.Equal(doc.ObjectByName(field).Coordinates, cover.Coordinates);
                }
                // The cover text is "See " followed by the annexure's title.
                Assert.Equal("See RENT TERMS", Docs.Value(form, "acCoverAnnex_Rent", "Text"));
                Assert.Equal("See SPECIAL TERMS", Docs.Value(form, "acCoverAnnex_Terms", "Text"));

                // Rent's single page comes first, right after the form; Terms follows on pages 3..
                Assert.Equal(2, Page(form, "acFieldAnnexTitle_Rent"));
                Assert.Equal(2, Page(form, "acFieldAnnexField_Rent"));
                Assert.Equal("RENT TERMS", Docs.Value(form, "acFieldAnnexTitle_Rent"));
                Assert.Equal("Monthly rent of $1,200.", Docs.Value(form, "acFieldAnnexField_Rent"));
                // Rent's text fits on its first annex page, so it has no continuation.
                Assert.Null(doc.ObjectByName("acFieldAnnexField_Rent_Continued_001"));
                Assert.Equal(3, Page(form, "acFieldAnnexTitle_Terms"));
                Assert.Equal("SPECIAL TERMS", Docs.Value(form, "acFieldAnnexTitle_Terms"));

                // Each continuation goes on where the page before it stops: a proper, non-empty
                // suffix of the text before it that starts a line, one page further on.
                string previous = (string)Docs.Value(form, "acFieldAnnexField_Terms");
                // The first page's field holds the whole content, not just the part shown on that
                // page; each continuation holds the remainder from its page on.
                Assert.Equal(LongText, previous);
                // Starts at 1 for the first page and goes up by one for each continuation found,
                // so when the loop ends it equals the annex's page count.
                int pages = 1;
                IacObject last = doc.ObjectByName("acFieldAnnexField_Terms");
                // Continuation names carry a three-digit index from 001, and the loop stops at the
                // first index that has no object.
                for (string name; doc.ObjectByName(name = "acFieldAnnexField_Terms_Continued_" + pages.ToString("000")) != null; pages++)
                {
                    last = doc.ObjectByName(name);
                    string text = (string)Docs.Value(form, name);
                    // The continuation is a shorter, non-empty tail of the previous page's text.
                    Assert.True(text.Length > 0 && text.Length < previous.Length && previous.EndsWith(text), name);
                    // The part cut off ends in "\r", so the continuation begins at the start of a
                    // line.
                    Assert.EndsWith("\r", previous.Substring(0, previous.Length - text.Length));
                    // Terms' first page is page 3, so continuation n lies on page 3 + n.
                    Assert.Equal(3 + pages, Page(form, name));
                    previous = text;
                }

                // The content's measured height, which counts its pages, and the last page's box
                // hold all their lines as a TextBox of the content's width lays them out.
                using (TextBox box = new TextBox { Multiline = true, Font = new Font("Arial", 10) })
                {
                    // The box is as wide as the last page's content, converted from twips to
                    // pixels.
                    box.Width = last.Coordinates.Width.ConvertTwipsToPixels(MeasureDirection.x);
                    // GetPositionFromCharIndex needs a window handle, so the control is created
                    // before text is laid out in it.
                    box.CreateControl();
                    Func<string, int, bool> fits = (text, twips) =>
                    {
                        box.Text = text.Replace("\r", "\r\n");
                        // The last character's line bottom is its top Y plus one font height, and
                        // it must not be lower than the given height in pixels.
                        return box.GetPositionFromCharIndex(box.TextLength - 1).Y + box.Font.Height <= twips.ConvertTwipsToPixels(MeasureDirection.y);
                    };
                    // The content's TextHeight, less 100 twips, still holds all of LongText.
                    Assert.True(fits(LongText, Annexure(form, "Terms").ContentFormat.TextHeight - 100));
                    // The last page's box holds the remaining lines.
                    Assert.True(fits(previous, last.Coordinates.Height));
                }
                Assert.True(pages > 1);
                // The document has one form page, one page for Rent and every page of Terms.
                Assert.Equal(pages, Annexure(form, "Terms").PageCount);
                Assert.Equal(2 + pages, doc.PageCount);
                Assert.Equal(new[] { "Rent", "Terms" }, Manager(form).Annexures.Select(a => a.Source.Name));

                // An annexed field offers no second annexure.
                Docs.RightClick(form, "Rent");
                // The create item stays in the menu but is disabled for an annexed field.
                Assert.False(Docs.Item(form, "convertFieldToAnnexureToolStripMenuItem").Enabled);
            });
        }

        /// <summary>
        /// Covers in-place editing of the annex's first page, a continuation and the title, and the
        /// cover's menu jumping to the content.
        /// </summary>
        [Fact]
        public void EditAnnexureGoesToTheContentAndInPlaceEditsRebuildIt()
        {
            Ui.Run(() =>
            {
                DocumentForm form = OpenTwoFields(LongText);
                Annex(form, "Terms", Save("SPECIAL TERMS"));
                IacDocument doc = form.PDF.Document;
                Annexure annex = Annexure(form, "Terms");
                // The button lives on the MDI parent, and it moves to page 1 so the later page
                // check proves the menu navigated.
                Ui.Field<ToolStripButton>(form.MdiParent, "btnFirstPage").PerformClick();
                Assert.Equal(1, doc.CurrentPageNumber);

                // The cover's menu goes to the annex content and selects it.
                Docs.RightClick(form, "acCoverAnnex_Terms");
                Assert.True(Ui.Field<ContextMenuStrip>(form, "contextMenuAnnex").Visible);
                Docs.Item(form, "editAnnexureToolStripMenuItem").PerformClick();
                Assert.Equal(Page(form, "acFieldAnnexField_Terms"), doc.CurrentPageNumber);
                Assert.True(doc.ObjectByName("acFieldAnnexField_Terms").Selected);

                // A continuation page edited in place: the first page's visible text, then the
                // edited text, nothing lost or repeated.
                string continued = (string)Docs.Value(form, "acFieldAnnexField_Terms_Continued_001");
                // Removing the continuation's tail from LongText leaves exactly the text shown on
                // the first page.
                string firstPage = LongText.Substring(0, LongText.Length - continued.Length);
                Docs.Edit(form, "acFieldAnnexField_Terms_Continued_001", "Clause 999: the end.");
                Assert.Equal(firstPage + "Clause 999: the end.", annex.Content);
                // The first page's field is rebuilt to hold the whole new content.
                Assert.Equal(annex.Content, Docs.Value(form, "acFieldAnnexField_Terms"));

                // The first page edited in place: its text is the whole content, on one page.
                Docs.Edit(form, "acFieldAnnexField_Terms", "No pets.\rNo smoking.");
                Assert.Equal("No pets.\rNo smoking.", annex.Content);
                // The short content fits on one page, so the continuation and its page are
                // removed, leaving the form page and one annex page.
                Assert.Null(doc.ObjectByName("acFieldAnnexField_Terms_Continued_001"));
                Assert.Equal(2, doc.PageCount);
                Assert.Equal(1, annex.PageCount);

                // The title edited in place renames the cover.
                Assert.Equal(true, Docs.Value(form, "acFieldAnnexTitle_Terms", "Editable"));
                Docs.Edit(form, "acFieldAnnexTitle_Terms", "HOUSE RULES");
                Assert.Equal("HOUSE RULES", annex.Title);
                Assert.Equal("See HOUSE RULES", Docs.Value(form, "acCoverAnnex_Terms", "Text"));
            });
        }

        [Fact]
        public void DeleteAnnexurePutsTheContentBackAndRemovesItsPages()
        {
            Ui.Run(() =>
            {
                DocumentForm form = OpenTwoFields(LongText);
                Annex(form, "Terms", Save("SPECIAL TERMS"));
                Annex(form, "Rent", Save("RENT TERMS"));
                IacDocument doc = form.PDF.Document;
                // Terms' page count is read before Rent is deleted, so the page total afterwards
                // can be checked against it.
                int termsPages = Annexure(form, "Terms").PageCount;

                // From the cover's menu.
                Docs.RightClick(form, "acCoverAnnex_Rent");
                // The confirmation is shown during PerformClick, so its answer has to be queued
                // before the click.
                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"));
                Docs.Item(form, "deleteAnnexureToolStripMenuItem").PerformClick();
                Assert.True(dialogs.Done);
                Assert.Equal("Monthly rent of $1,200.", Docs.Value(form, "Rent"));
                Assert.Equal(true, Docs.Value(form, "Rent", "Editable"));
                Assert.Equal(false, Docs.Value(form, "Rent", "Annexed"));
                Assert.Null(doc.ObjectByName("acCoverAnnex_Rent"));
                Assert.Null(doc.ObjectByName("acFieldAnnexField_Rent"));
                Assert.Null(doc.ObjectByName("acFieldAnnexTitle_Rent"));
                // Rent's page is gone, and Terms' title moves from page 3 to page 2.
                Assert.Equal(1 + termsPages, doc.PageCount);
                Assert.Equal(2, Page(form, "acFieldAnnexTitle_Terms"));

                // From the annexed field's own menu; the field can be typed in again.
                Docs.RightClick(form, "Terms");
                // Deletion from the field's own menu goes through the item that converts the
                // annexure back to a field.
                ToolStripMenuItem delete = Docs.Item(form, "convertAnnexureBackToFieldToolStripMenuItem");
                Assert.True(delete.Enabled);
                dialogs = Ui.Answer(Ui.Press("OK"));
                delete.PerformClick();
                Assert.True(dialogs.Done);
                Assert.Equal(LongText, Docs.Value(form, "Terms"));
                Assert.Equal(1, doc.PageCount);
                Assert.Empty(Manager(form).Annexures);
                // Typing into Terms works again once the annexure is deleted.
                Docs.Edit(form, "Terms", "None.");
                Assert.Equal("None.", Docs.Value(form, "Terms"));
            });
        }

        /// <summary>
        /// Saves, closes and reopens the file, then checks that the annexures come back from the
        /// saved document alone.
        /// </summary>
        [Fact]
        public void SavedAnnexuresReopenWithTitlesContentsAndOrder()
        {
            Ui.Run(() =>
            {
                MainForm main = Docs.Main();
                DocumentForm form = OpenTwoFields(LongText, main);
                // The path is taken before the form closes.
                string path = form.FileName;
                Annex(form, "Terms", Save("SPECIAL TERMS"));
                Annex(form, "Rent", Save("RENT TERMS"));
                int pageCount = form.PDF.Document.PageCount;
                Ui.Field<ToolStripMenuItem>(main, "saveToolStripMenuItem").PerformClick();
                Ui.Field<ToolStripMenuItem>(main, "closeToolStripMenuItem").PerformClick();
                // Lets the close finish before the check that no child window is left.
                Ui.Pump(50);
                Assert.Empty(main.MdiChildren);

                DocumentForm reopened = Docs.Open(Docs.Main(), path);
                AnnexureManager manager = Manager(reopened);
                // The order follows the fields on the form, although Terms was annexed first.
                Assert.Equal(new[] { "Rent", "Terms" }, manager.Annexures.Select(a => a.Source.Name));
                Assert.Equal(new[] { "RENT TERMS", "SPECIAL TERMS" }, manager.Annexures.Select(a => a.Title));
                Assert.Equal(new[] { "Monthly rent of $1,200.", LongText }, manager.Annexures.Select(a => a.Content));
                Assert.Equal("See RENT TERMS", Docs.Value(reopened, "acCoverAnnex_Rent", "Text"));
                Assert.Equal("See SPECIAL TERMS", Docs.Value(reopened, "acCoverAnnex_Terms", "Text"));
                Assert.Equal(pageCount, reopened.PDF.Document.PageCount);
                // The continuation pages are present after reopening too.
                Assert.NotNull(reopened.PDF.Document.ObjectByName("acFieldAnnexField_Terms_Continued_001"));
            });
        }

        /// <summary>
        /// The source name is what remains once the prefix and any _Continued_NNN suffix are
        /// removed, and underscores inside the field name are kept.
        /// </summary>
        [Theory]
        [InlineData("acFieldAnnexField_Rent", "Rent")]
        [InlineData("acFieldAnnexTitle_Rent", "Rent")]
        [InlineData("acCoverAnnex_Rent", "Rent")]
        [InlineData("acFieldAnnexField_Rent_Continued_002", "Rent")]
        [InlineData("acCoverAnnex_Special_Terms", "Special_Terms")]
        [InlineData("acFieldAnnexField_Special_Terms_Continued_001", "Special_Terms")]
        public void AnAnnexObjectNamesItsSourceField(string name, string source)
        {
            Assert.Equal(source, Utils.SourceNameFromFieldName(name));
        }

        /// <summary>
        /// Sets the annexure's formats directly rather than through the AnnexForm, so the page
        /// count can be traced for exact heights.
        /// </summary>
        [Fact]
        public void AnAnnexureTakesAPageMoreEachTimeItsExcessReachesZero()
        {
            Ui.Run(() =>
            {
                DocumentForm form = OpenTwoFields("Short.");
                AnnexureManager manager = Manager(form);
                // A letter page leaves 15840 - 2 * 1420 = 13000 twips; a 300 title leaves 12700.
                Annexure annex = new Annexure(form.PDF.Document.ObjectByName("Terms")) { Title = "T", Content = "Short." };
                // Both formats get the same font and width, so only the heights differ.
                foreach (TextFormat format in new[] { annex.TitleFormat, annex.ContentFormat })
                {
                    format.TextFont = new TextFont("Arial,10,400,0,0");
                    format.TextWidth = 9400;
                }
                annex.TitleFormat.TextHeight = 300;
                manager.AddAnnexure(annex);
                // Each pair is a content height and its expected page count. 12700 fits on the
                // first page and 12701 needs a second; an excess over 12700 of up to 12999 still
                // takes two pages, while 25700 - 12700 = 13000 takes three.
                foreach (int[] heightPages in new[] { new[] { 12700, 1 }, new[] { 12701, 2 }, new[] { 25699, 2 }, new[] { 25700, 3 } })
                {
                    annex.ContentFormat.TextHeight = heightPages[0];
                    // Rebuilds the annex pages for the new height on every pass, replacing those
                    // of the pass before.
                    manager.CreateAnnexures();
                    Assert.Equal(heightPages[1], annex.PageCount);
                    // The document always has one form page plus the annex pages.
                    Assert.Equal(1 + heightPages[1], form.PDF.Document.PageCount);
                }
            });
        }

        /// <summary>
        /// Two annexable fields named Rent make the open fail with a message containing "same key".
        /// </summary>
        [Fact]
        public void ADocumentWithTwoAnnexableFieldsOfOneNameIsRefused()
        {
            Ui.Run(() =>
            {
                string path = Docs.Write(doc =>
                {
                    Docs.Annexable(doc.GetPage(1), "Rent", 1440, "Monthly rent.", "Rent Terms");
                    Docs.Annexable(doc.GetPage(1), "Rent", 3000, "Weekly rent.", "Rent Terms");
                });
                MainForm main = Docs.Main();
                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"));
                main.OpenDocument(path);
                Assert.True(dialogs.Done);
                Assert.Contains("same key", dialogs.Messages.Single());
                // No document window is left open after the refusal.
                Assert.Empty(main.MdiChildren);
            });
        }

        /// <summary>
        /// A 6 pt one-line title and one line of content still leave heights of 300 and 1000.
        /// </summary>
        [Fact]
        public void AnnexFormKeepsItsTitleAndContentHeightFloors()
        {
            Ui.Run(() =>
            {
                DocumentForm form = OpenTwoFields("Short.");
                // A one-line title in the small font a user can pick from the dialog's Font menu.
                Annex(form, "Rent", Save("R", "One line.", new Font("Arial", 6)));
                Annexure annex = Annexure(form, "Rent");
                Assert.Equal(300, annex.TitleFormat.TextHeight);
                Assert.Equal(1000, annex.ContentFormat.TextHeight);
            });
        }

        // A form with two annexable fields: Rent above Terms.
        private static DocumentForm OpenTwoFields(string terms, MainForm main = null)
        {
            string path = Docs.Write(doc =>
            {
                Docs.Annexable(doc.GetPage(1), "Rent", 1440, "Monthly rent of $1,200.", "Rent Terms");
                Docs.Annexable(doc.GetPage(1), "Terms", 3000, terms, "Special Terms");
            });
            return Docs.Open(main ?? Docs.Main(), path);
        }

        // Right click on the field, Annexures > Create Annexure, OK, then the AnnexForm's steps.
        private static Ui.Dialogs Annex(DocumentForm form, string field, params Action<Form>[] annexForm)
        {
            Docs.RightClick(form, field);
            ToolStripMenuItem create = Docs.Item(form, "convertFieldToAnnexureToolStripMenuItem");
            Assert.True(create.Enabled);
            Ui.Dialogs dialogs = Ui.Answer(new Action<Form>[] { Ui.Press("OK") }.Concat(annexForm).ToArray());
            create.PerformClick();
            Ui.Pump(50);
            Assert.True(dialogs.Done);
            return dialogs;
        }

        // Types the title (and the content, when given) into the AnnexForm and presses Save.
        private static Action<Form> Save(string title, string content = null, Font titleFont = null)
        {
            return dialog =>
            {
                TextBox txtTitle = Ui.Field<TextBox>(dialog, "txtTitle");
                txtTitle.Text = title;
                if (titleFont != null)
                {
                    txtTitle.Font = titleFont;
                }
                if (content != null)
                {
                    Ui.Field<TextBox>(dialog, "txtContent").Text = content;
                }
                Ui.Press("Save")(dialog);
            };
        }

        /// <summary>
        /// Reads the form's private field by name, so renaming that field breaks these tests.
        /// </summary>
        private static AnnexureManager Manager(DocumentForm form)
        {
            return Ui.Field<AnnexureManager>(form, "_annexManager");
        }

        /// <summary>
        /// Looks the annexure up by the name of its source field.
        /// </summary>
        private static Annexure Annexure(DocumentForm form, string field)
        {
            return Manager(form).GetAnnexure(field);
        }

        /// <summary>
        /// Takes the page number from the named object and expects it to exist.
        /// </summary>
        private static int Page(DocumentForm form, string name)
        {
            return form.PDF.Document.ObjectByName(name).PageNumber;
        }
    }
}
