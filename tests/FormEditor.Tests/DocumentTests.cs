/*
 * Runs the program's forms end to end against documents built by Docs: expiry handling, field
 * filling rules, keyboard navigation, sticky notes, the clipboard and format menus, saving,
 * exporting, mailing, printing, closing, and page and zoom controls, plus direct checks of
 * TextFont parsing and toggling. Each UI test runs its body inside Ui.Run, writes fresh files with
 * Docs.Write, and opens them through MainForm. It then checks attributes in the open document or
 * reloads the saved file with Load. Helpers at the end build objects from attribute name/value
 * pairs, read saved values back, send real keys and mouse moves, and capture native output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using allaVio.net;
using Amyuni.PDFCreator;
using Xunit;
using static Amyuni.PDFCreator.IacObjectType;

namespace FormEditor.Tests
{
    public class DocumentTests
    {
        /// <summary>
        /// EditBackColor of an open, unexpired document; an expired one shows -1 instead.
        /// </summary>
        private const int EditColour = 16777088;

        // Expired: VOID on every page (and file), locked. Live: unmarked, unlocked, coloured.
        [Fact]
        public void ExpiredFormsAreVoidAndLockedLiveFormsAreOpen()
        {
            Ui.Run(() =>
            {
                string expired = Docs.Write(doc =>
                {
                    // Day(-1) is yesterday, so this form has expired. Page 2 gets a field because
                    // opening drops empty pages, and the test expects a VOID mark on both pages.
                    Docs.ExpDate(doc.GetPage(1), Day(-1));
                    doc.AddPage(2);
                    Add(doc.GetPage(2), iacField, "City", 1440);
                });
                string live = Docs.Write(doc =>
                {
                    Docs.ExpDate(doc.GetPage(1), Day(60));
                    // A leftover ExpiryMark_P1 in a live form must be removed on opening, as the
                    // Assert.Null below checks.
                    Add(doc.GetPage(1), iacTextArt, "ExpiryMark_P1", 1440);
                });
                // Ten days ahead is near enough to warn; the expected message says 9 days, one
                // less than Day(10)'s count.
                string nearlyDue = Docs.Write(doc => Docs.ExpDate(doc.GetPage(1), Day(10)));
                MainForm main = Docs.Main();
                // The answerer is registered before any document opens; the live form must leave
                // dialogs.Messages empty, and the nearly due one must add exactly one entry.
                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"));

                DocumentForm form = Docs.Open(main, expired);
                IacDocument d = form.PDF.Document;
                Assert.Equal("This form has expired", form.DocStatus);
                foreach (int p in new[] { 1, 2 })
                {
                    Assert.Equal("VOID", d.ObjectByName("ExpiryMark_P" + p).Attribute("Text").Value);
                    // Objects yields every object on the page, including the VOID mark and
                    // ExpDate, so all of them must be locked.
                    Assert.All(Objects(d, p), o => Assert.Equal(true, o.Attribute("Locked").Value));
                }
                Assert.Equal(-1, d.Attribute("EditBackColor").Value);
                form.Close();
                // Reloading after Close shows that the page 2 mark was written into the file.
                Assert.NotNull(Load(expired).ObjectByName("ExpiryMark_P2"));

                form = Docs.Open(main, live);
                d = form.PDF.Document;
                Assert.Equal("Form expires on: " + Day(60), form.DocStatus);
                Assert.Null(d.ObjectByName("ExpiryMark_P1"));
                Assert.All(Objects(d, 1), o => Assert.Equal(false, o.Attribute("Locked").Value));
                Assert.Equal(EditColour, d.Attribute("EditBackColor").Value);
                // Opening changed EditBackColor and removed a mark, yet must not leave the
                // document marked as modified.
                Assert.False(d.Modified);
                Assert.Empty(dialogs.Messages);

                form = Docs.Open(main, nearlyDue);
                Assert.Equal("Form expires on: " + Day(10), form.DocStatus);
                Assert.StartsWith("This form will expire in 9 days.", Assert.Single(dialogs.Messages));
            });
        }

        // Rule: day-first '/' dates only (a one-digit day and month tell the layouts apart).
        [Theory]
        [InlineData("d/M/yyyy", true)]
        [InlineData("dd/MM/yyyy", true)]
        [InlineData("d/MM/yyyy", true)]
        [InlineData("dd/M/yyyy", true)]
        [InlineData("yyyy-MM-dd", false)]
        public void ExpiryDateLayouts(string layout, bool isForm)
        {
            Ui.Run(() =>
            {
                // Starting 60 days ahead keeps the date unexpired. The loop walks forward to a day
                // and a month both below 10: from the 14th of March it stops at the 1st of April,
                // while from any date in October to December it runs on to the 1st of January.
                DateTime day = DateTime.Today.AddDays(60);
                while (day.Day > 9 || day.Month > 9)
                    day = day.AddDays(1);
                string date = day.ToString(layout, CultureInfo.InvariantCulture);
                DocumentForm form = Docs.Open(Docs.Main(), Docs.Write(doc => Docs.ExpDate(doc.GetPage(1), date)));
                // A date the program can't read makes the file not count as a form at all, rather
                // than an expired one.
                Assert.Equal(isForm ? "Form expires on: " + date : "This is not an allavio™ form", form.DocStatus);
            });
        }

        // Caps upper-cases, a filler fills its group only, suppressors hide (or show) targets.
        [Fact]
        public void FillingInAppliesCapsGroupsAndSuppressors()
        {
            Ui.Run(() =>
            {
                string path = Docs.Write(doc =>
                {
                    IacPage page = doc.GetPage(1);
                    Docs.ExpDate(page, Day(60));
                    Add(page, iacField, "Surname", 1440, "Caps", true);
                    // Values separates choices with a single \r. State1 is in group State and
                    // Other is in Country, although both have the same list.
                    Add(page, iacFiller, "State1", 2000, "Values", "NSW\rVIC", "GroupName", "State");
                    Add(page, iacFiller, "Other", 2600, "Values", "NSW\rVIC", "GroupName", "Country");
                    Add(page, iacField, "Secret", 3200);
                    Add(page, iacField, "Public", 3800, "Visible", false);
                    // Hide starts On and targets Secret, while Show starts Off and targets Public,
                    // which is stored hidden. The end asserts expect Secret hidden and Public
                    // shown, so each suppressor acts on its target's Visible whichever way the
                    // target started.
                    Add(page, iacCheckBox, "Hide", 4400, "Suppressor", true, "FieldToSuppress", "Secret", "Value", "On");
                    Add(page, iacCheckBox, "Show", 5000, "Suppressor", true, "FieldToSuppress", "Public", "Value", "Off");
                    doc.AddPage(2);
                    // State2 is on another page but in State1's group, so filling reaches across
                    // pages.
                    Add(doc.GetPage(2), iacFiller, "State2", 1440, "GroupName", "State");
                });
                DocumentForm form = Docs.Open(Docs.Main(), path);

                Docs.Edit(form, "Surname", "smith");
                Assert.Equal("SMITH", Docs.Value(form, "Surname"));

                Docs.Edit(form, "State1", "VIC");
                Assert.Equal("VIC", Docs.Value(form, "State2"));
                // Other shares State1's choices but not its group, so it stays empty.
                Assert.Equal("", Docs.Value(form, "Other"));

                Assert.Equal(false, Docs.Value(form, "Secret", "Visible"));
                Assert.Equal(true, Docs.Value(form, "Public", "Visible"));
            });
        }

        // Real Tab and Shift+Tab keys in the editor follow document order over the inputs.
        [Fact]
        public void TabAndShiftTabMoveThroughInputsInDocumentOrder()
        {
            Ui.Run(() =>
            {
                string path = Docs.Write(doc =>
                {
                    IacPage page = doc.GetPage(1);
                    Add(page, iacField, "A", 1440, "Value", "a");
                    // Locked and ReadOnly sit between A and B in document order, so a Tab from A
                    // straight to B shows that both are skipped.
                    Add(page, iacField, "Locked", 2000, "Locked", true);
                    Add(page, iacField, "ReadOnly", 2600, "Editable", false);
                    Add(page, iacCheckBox, "B", 3200);
                    doc.AddPage(2);
                    Add(doc.GetPage(2), iacField, "C", 1440, "Value", "c");
                });
                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                form.PDF.Document.ActivateObject("A");
                Ui.Pump();

                Key(main, "{TAB}");
                Assert.Equal("B", Selected(form));
                Key(main, "{TAB}");
                Assert.Equal("C", Selected(form));
                // Tab past page 1's last input moves to page 2 and loads C's own value into the
                // editor.
                Assert.Equal(2, form.PDF.Document.CurrentPageNumber);
                Assert.Equal("c", Docs.Editor(form).Text);
                Key(main, "+{TAB}");
                Assert.Equal("B", Selected(form));
                Key(main, "+{TAB}");
                Assert.Equal("A", Selected(form));
                Assert.Equal("a", Docs.Editor(form).Text);
            });
        }

        // A sticky note's text shows while the mouse is over it and hides when it leaves.
        [Fact]
        public void StickyNoteShowsItsTextWhileTheMouseIsOverIt()
        {
            Ui.Run(() =>
            {
                DocumentForm form = Docs.Open(Docs.Main(), Docs.Write(doc =>
                {
                    Docs.ExpDate(doc.GetPage(1), Day(60));
                    Note(doc.GetPage(1));
                }));
                // _toolTip is a private field of DocumentForm, read by name through Ui.Field.
                ToolTipForm tip = Ui.Field<ToolTipForm>(form, "_toolTip");

                // The point 2000,1500 lies inside the note, which Note places at left 1440 and top
                // 1440, 7000 wide and 300 high.
                MouseAt(form, 2000, 1500);
                Assert.True(tip.Visible);
                Assert.Equal("Sign here", tip.HelpText);
                Assert.Equal(Color.Yellow.ToArgb(), tip.BackgroundColor.ToArgb());

                // y 10000 is far below the note's bottom edge at 1740, so the pointer has left it.
                MouseAt(form, 2000, 10000);
                Assert.False(tip.Visible);
            });
        }

        // Cut and Copy put the editor's selection on the clipboard; Paste types it back in.
        [Fact]
        public void CutCopyAndPasteInAFieldsEditor()
        {
            Ui.Run(() =>
            {
                DocumentForm form = Docs.Open(Docs.Main(), OneField("Jane Citizen"));
                form.PDF.Document.ActivateObject("Name");
                Ui.Pump();
                TextBox editor = (TextBox)Docs.Editor(form);
                // Each call selects a range in the editor, raises the right-click on the field and
                // clicks one item of that menu.
                Action<int, int, string> menu = (start, length, item) =>
                {
                    editor.Select(start, length);
                    Docs.RightClick(form, "Name");
                    Docs.Item(form, item + "ToolStripMenuItem").PerformClick();
                    Ui.Pump(300);
                };

                menu(0, 4, "copy");
                Assert.Equal("Jane", Clipboard.GetText());
                Assert.Equal("Jane Citizen", editor.Text);
                // After "Jane" is copied, start 4 and length 8 select " Citizen", the rest of the
                // 12 characters, which cut then removes.
                menu(4, 8, "cut");
                Assert.Equal(" Citizen", Clipboard.GetText());
                Assert.Equal("Jane", editor.Text);
                // An empty selection at 0 makes paste insert the clipboard's " Citizen" before
                // "Jane".
                menu(0, 0, "paste");
                Assert.Equal(" CitizenJane", editor.Text);
            });
        }

        // Format items, the font dialog and alignment change TextFont/HorzAlign; menus show it.
        [Fact]
        public void FormatFontAndAlignmentChangeTheField()
        {
            Ui.Run(() =>
            {
                DocumentForm form = Docs.Open(Docs.Main(), OneField("Jane"));
                Func<string, ToolStripMenuItem> item = name => Docs.Item(form, name + "ToolStripMenuItem");
                Docs.RightClick(form, "Name");
                // Each step pairs an item with the TextFont fields after the size that it must
                // leave. The first bold takes weight 400 to 700, and the last bold takes 700 back
                // to 400 while italic, underline and strikethrough stay set.
                foreach (var step in new[] { ("bold", "700,0,0,0,0"), ("italic", "700,1,0,0,0"), ("underline", "700,1,1,0,0"), ("strikethrough", "700,1,1,0,1"), ("bold", "400,1,1,0,1") })
                {
                    item(step.Item1).PerformClick();
                    Assert.Equal("Arial,10," + step.Item2, Docs.Value(form, "Name", "TextFont"));
                }
                // The check marks are read after the Format drop-down is shown, and must match the
                // last font: bold off, italic on.
                Docs.Item(form, "formatToolStripMenuItem").ShowDropDown();
                Assert.False(item("bold").Checked);
                Assert.True(item("italic").Checked);

                // The dialog picks the size list by its current text 10, selects 14, clears
                // Strikethrough and presses OK. The font keeps weight 400 with italic and
                // underline but ends with size 14 and a last field of 0.
                Ui.Dialogs dialogs = Ui.Answer(dialog =>
                {
                    ListBox sizes = Ui.Controls(dialog).OfType<ListBox>().First(c => c.Text == "10");
                    sizes.SelectedIndex = sizes.FindStringExact("14");
                    Ui.Controls(dialog).OfType<CheckBox>().First(c => c.Text == "Strikethrough").Checked = false;
                    Ui.Press("OK")(dialog);
                });
                item("font").PerformClick();
                Assert.Equal("Font", Assert.Single(dialogs.Messages));
                Assert.EndsWith(",14,400,1,1,0,0", (string)Docs.Value(form, "Name", "TextFont"));

                foreach (var align in new[] { ("centre", 1), ("left", 0), ("rightJustify", 2) })
                {
                    item(align.Item1).PerformClick();
                    // Each alignment item must set HorzAlign: centre gives 1, left 0 and
                    // rightJustify 2.
                    Ui.Pump(100);
                    Assert.Equal(align.Item2, Docs.Value(form, "Name", "HorzAlign"));
                }
                item("align").ShowDropDown();
                // Showing the Align drop-down must leave only the last alignment chosen ticked.
                Assert.True(item("rightJustify").Checked);
            });
        }

        // Save twice (the file holds the last state), Save As (the window moves), Export.
        [Fact]
        public void SaveSaveAsAndExport()
        {
            Ui.Run(() =>
            {
                string path = OneField("Jane");
                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                ToolStripMenuItem save = Menu(main, "save");

                // A long value is saved and then a shorter one, so Saved(path) reading "Al" shows
                // that the second save rewrote the file.
                Docs.Edit(form, "Name", "A rather longer name than before");
                save.PerformClick();
                Docs.Edit(form, "Name", "Al");
                save.PerformClick();

                string copy = Path.Combine(Docs.Folder(), "Copy.lfx");
                // After Save As, the window's file name and title move to Copy.lfx, while the
                // original file keeps its last save.
                form.SaveFormAs(copy);
                Assert.Equal(copy, form.FileName);
                Assert.Equal("Copy.lfx", form.Text);
                Assert.Equal("Al", Saved(path));

                Docs.Edit(form, "Name", "Bo");
                // A Save As or export that fails (a full disk, a folder it may not write to) is
                // reported; the window keeps its file and its edits.
                Ui.Dialogs dialogs = Ui.Answer(Ui.Press("OK"), Ui.Press("OK"), Ui.Press("OK"), Ui.Press("OK"));
                form.SaveFormAs("/dev/full");
                form.SaveFormAs("/sys/Copy.lfx");
                form.ExportAs("/dev/full");
                form.ExportAs("/sys/Export.pdf");
                Assert.True(dialogs.Done);
                Assert.Equal(copy, form.FileName);
                Assert.True(form.PDF.Document.Modified);
                string pdf = Path.Combine(Docs.Folder(), "Export.pdf");
                // Export writes the unsaved edit "Bo" to its own file without moving the window
                // off Copy.lfx.
                form.ExportAs(pdf);
                Assert.Equal(copy, form.FileName);
                Assert.Equal("Bo", Saved(pdf));

                // Only this Save clears Modified; the failed calls and the export left it set.
                save.PerformClick();
                Assert.False(form.PDF.Document.Modified);
                form.Close();
                Assert.Equal("Bo", Saved(copy));
                Assert.Equal("Al", Saved(path));
            });
        }

        // Email saves the document and hands its temp .pdf copy to the mail client.
        [Fact]
        public void EmailSavesAndAttachesAPdfCopy()
        {
            Ui.Run(() =>
            {
                // A unique name keeps this run's attachment apart, since the attachment path is
                // the temp folder plus the document's base name with .pdf.
                string name = "Mail" + Guid.NewGuid().ToString("N");
                string path = OneField("Jane", name + ".lfx");
                string attachment = Path.GetTempPath() + name + ".pdf";
                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                Docs.Edit(form, "Name", "Mailed");

                // The click's native standard output is captured so its attachment line can be
                // checked; the attachment is read and then deleted before the asserts.
                string mail = NativeOutput(() => Menu(main, "email").PerformClick());
                object attached = Saved(attachment);
                File.Delete(attachment);
                Assert.Contains("MAPISendMail attachment: " + attachment + " (exists)", mail);
                Assert.Equal("Mailed", attached);
                Assert.True(form.Enabled);
                Assert.False(form.PDF.Document.Modified);
                form.Close();
                Assert.Equal("Mailed", Saved(path));
            });
        }

        // Print writes an image a page, without edit colours or notes, then restores them.
        [Fact]
        public void PrintHidesEditColoursAndNotesWhilePrinting()
        {
            Ui.Run(() =>
            {
                string path = Docs.Write(doc =>
                {
                    Docs.ExpDate(doc.GetPage(1), Day(60));
                    Note(doc.GetPage(1));
                    doc.AddPage(2);
                    Add(doc.GetPage(2), iacField, "City", 1440);
                });
                string printDir = Docs.Folder();
                MainForm main = Docs.Main();
                DocumentForm form = Docs.Open(main, path);
                IacDocument d = form.PDF.Document;
                // state joins EditBackColor and the note's Visible, for example "-1/False" while
                // printing and EditColour followed by "/True" afterwards.
                Func<string> state = () => d.Attribute("EditBackColor").Value + "/" + d.ObjectByName("acStickyNote0").Attribute("Visible").Value;
                List<string> during = new List<string>();
                // The handler records state at each progress event, so it sees the document as it
                // is printed rather than after it is restored.
                form.PDF.FireProcessingProgress += (sender, e) => { during.Add(state()); return 1; };

                // PRINT_DIR is set only around the click and cleared after it; two pages must
                // leave two .png files there.
                Environment.SetEnvironmentVariable("PRINT_DIR", printDir);
                Menu(main, "print").PerformClick();
                Environment.SetEnvironmentVariable("PRINT_DIR", null);

                Assert.Equal(2, Directory.GetFiles(printDir, "*.png").Length);
                // There is one entry per progress event, two here, and both have the edit colour
                // off and the note hidden.
                Assert.Equal(new[] { "-1/False", "-1/False" }, during);
                Assert.Equal(EditColour + "/True", state());
            });
        }

        // Closing with changes asks: Cancel keeps the window, No drops the edit, Yes saves it.
        [Fact]
        public void ClosingWithChangesAsksToSave()
        {
            Ui.Run(() =>
            {
                string path = OneField("Jane");
                MainForm main = Docs.Main();
                // close queues the given answer, clicks Close and pumps, then returns the dialogs
                // so the caller can check the message or Done.
                Func<string, Ui.Dialogs> close = answer =>
                {
                    Ui.Dialogs dialogs = Ui.Answer(Ui.Press(answer));
                    Menu(main, "close").PerformClick();
                    Ui.Pump();
                    return dialogs;
                };

                DocumentForm form = Docs.Open(main, path);
                Docs.Edit(form, "Name", "Dropped");
                // Cancel must keep the same window open with its edit.
                Assert.StartsWith("Changes have been made to the form", Assert.Single(close("Cancel").Messages));
                Assert.Same(form, Assert.Single(main.MdiChildren));
                // No closes the window without saving, so the file still holds "Jane".
                Assert.True(close("No").Done);
                Assert.Empty(main.MdiChildren);
                Assert.Equal("Jane", Saved(path));

                // The file is reopened in a new window for the Yes case.
                Docs.Edit(Docs.Open(main, path), "Name", "Kept");
                Assert.True(close("Yes").Done);
                Assert.Empty(main.MdiChildren);
                Assert.Equal("Kept", Saved(path));
            });
        }

        // The page buttons and the zoom box follow the active document.
        [Fact]
        public void PageButtonsAndZoomFollowTheActiveDocument()
        {
            Ui.Run(() =>
            {
                MainForm main = Docs.Main();
                DocumentForm three = Docs.Open(main, Docs.Write(doc =>
                {
                    doc.AddPage(2);
                    doc.AddPage(3);
                    for (int p = 1; p <= 3; p++)
                        Add(doc.GetPage(p), iacField, "F" + p, 1440); // opening drops empty pages
                }));
                // one is opened last and has a single page, so it is active at the first check and
                // turns all four buttons off.
                DocumentForm one = Docs.Open(main, OneField(""));
                ToolStripComboBox zoom = Ui.Field<ToolStripComboBox>(main, "cboZoom");
                string[] names = { "btnFirstPage", "btnPreviousPage", "btnNextPage", "btnLastPage" };
                // buttons gives First, Previous, Next and Last as 1 for enabled and 0 for
                // disabled, for example "0011" on page 1 of three.
                Func<string> buttons = () => string.Concat(names.Select(b => Ui.Field<ToolStripButton>(main, b).Enabled ? "1" : "0"));
                Action<Form> activate = f => { f.Activate(); Ui.Pump(); };

                Assert.Equal("0000", buttons());
                activate(three);
                Assert.Equal("0011", buttons());
                // Each step clicks names[Item1] and expects page Item2 and buttons Item3: Next
                // goes to 2, Last to 3, Previous back to 2 and First back to 1.
                foreach (var step in new[] { (2, 2, "1111"), (3, 3, "1100"), (1, 2, "1111"), (0, 1, "0011") })
                {
                    Ui.Field<ToolStripButton>(main, names[step.Item1]).PerformClick();
                    Ui.Pump(50);
                    Assert.Equal(step.Item2, three.PDF.Document.CurrentPageNumber);
                    Assert.Equal(step.Item3, buttons());
                }

                // Zoom is kept per document: three is set to 200%, one still shows 100% when
                // activated, and three shows 200% again.
                zoom.SelectedItem = "200%";
                Ui.Pump(50);
                Assert.Equal(200, three.PDF.Document.ZoomFactor);
                activate(one);
                Assert.Equal("0000", buttons());
                Assert.Equal("100%", zoom.Text);
                activate(three);
                Assert.Equal("200%", zoom.Text);
            });
        }

        // Opening turns a filler's "\r\n" list separators into "\r".
        [Fact]
        public void OpeningUsesSingleReturnsInFillerLists()
        {
            Ui.Run(() =>
            {
                // The list is written with \r\n separators so that opening has something to
                // convert.
                string path = Docs.Write(doc => Add(doc.GetPage(1), iacFiller, "State", 1440, "Values", "NSW\r\nVIC\r\nQLD"));
                DocumentForm form = Docs.Open(Docs.Main(), path);
                Assert.Equal("NSW\rVIC\rQLD", Docs.Value(form, "State", "Values"));
            });
        }

        // Rule: five- and seven-field font strings parse, and are written back as seven fields,
        // with a '.' in the size under a culture that writes a comma.
        [Theory]
        [InlineData("Arial,10.5,400,0,0", "Arial,10.5,400,0,0,0,0")]
        [InlineData("Times New Roman,12,700,1,0,0,1", "Times New Roman,12,700,1,0,0,1")]
        [InlineData("Arial,8,500,0,1,1,0", "Arial,8,500,0,1,1,0")]
        public void TextFontParsesAndWritesFontStrings(string text, string written)
        {
            Ui.Run(() =>
            {
                // The five-field case gains ",0,0", so its last field is 0; IsStrikeThrough is
                // expected only where the input's seventh field is 1.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                TextFont font = new TextFont(text);
                Assert.Equal(written, font.FontString);
                Assert.Equal(text.EndsWith(",1"), font.IsStrikeThrough);
            });
        }

        // Rule: bold is a weight above 500; ToggleBold snaps to 400 or 700; the others flip.
        [Theory]
        [InlineData(500, false, 700)]
        [InlineData(501, true, 400)]
        [InlineData(600, true, 400)]
        public void TextFontBoldThresholdAndToggles(int weight, bool bold, int toggled)
        {
            TextFont font = new TextFont("Arial,10," + weight + ",0,0,0,0");
            Assert.Equal(bold, font.IsBold);
            font.ToggleBold();
            // Each pass flips italic, underline and strikethrough together: from 0,0,0,0 the first
            // gives 1,1,0,1 and the second returns to 0,0,0,0, while the toggled weight stays.
            foreach (string flags in new[] { ",1,1,0,1", ",0,0,0,0" })
            {
                font.ToggleItalic();
                font.ToggleUnderLine();
                font.ToggleIsStrikeThrough();
                Assert.Equal("Arial,10," + toggled + flags, font.FontString);
            }
        }

        // What native code (the mail stand-in) writes to standard output meanwhile.
        private static string NativeOutput(Action action)
        {
            string file = Path.Combine(Docs.Folder(), "stdout.txt");
            // dup keeps a copy of descriptor 1 so standard output can be put back; open creates or
            // truncates the capture file, and dup2 points descriptor 1 at it.
            int saved = dup(1), fd = open(file, 577 /* O_WRONLY | O_CREAT | O_TRUNC */, 420);
            dup2(fd, 1);
            // The extra descriptor is closed, since descriptor 1 now refers to the file.
            close(fd);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so standard output comes back even when the action throws.
                dup2(saved, 1);
                close(saved);
            }
            // The file is read only after descriptor 1 is restored, so nothing more goes into it.
            return File.ReadAllText(file);
        }

        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int target);
        [DllImport("libc")] private static extern int open(string path, int flags, int mode);
        [DllImport("libc")] private static extern int close(int fd);

        /// <summary>
        /// Dates are day-first with no leading zero on the day, so day 5 of month 3 gives 5/03 and
        /// then the four-digit year, which ExpiryDateLayouts accepts as d/MM/yyyy.
        /// </summary>
        private static string Day(int days) => DateTime.Today.AddDays(days).ToString("d/MM/yyyy", CultureInfo.InvariantCulture);

        // An unlocked, editable object (Docs.Input) with these attribute name/value pairs.
        private static IacObject Add(IacPage page, IacObjectType type, string name, int top, params object[] attributes)
        {
            // Every object starts with an empty Value. Pairs are applied in order, so a given
            // Value, Locked or Editable overrides Input's default, and names must be strings in
            // name/value pairs.
            IacObject obj = Docs.Input(page, type, name, top, "");
            for (int i = 0; i < attributes.Length; i += 2)
                obj.Attribute((string)attributes[i]).Value = attributes[i + 1];
            return obj;
        }

        private static string OneField(string value, string fileName = "Test.lfx") =>
            Docs.Write(doc => Add(doc.GetPage(1), iacField, "Name", 1440, "Value", value), fileName);

        /// <summary>
        /// The note uses Input's geometry (left 1440, top 1440, 7000 by 300), which MouseAt's
        /// points depend on; the tests look it up as acStickyNote0.
        /// </summary>
        private static void Note(IacPage page) =>
            Add(page, acRectangle, "acStickyNote0", 1440, "Text", "Sign here", "BackColor", 0x00FFFF, "TextColor", 0);

        private static IEnumerable<IacObject> Objects(IacDocument doc, int page) =>
            ((System.Collections.ArrayList)doc.GetPage(page).Attribute("Objects").Value).Cast<IacObject>();

        private static IacDocument Load(string path)
        {
            using (PDFCreator pdf = new PDFCreator())
            using (FileStream fs = File.OpenRead(path))
            {
                pdf.Document.OpenEx(fs, "");
                return pdf.Document;
            }
        }

        /// <summary>
        /// Reads the Value of the object named Name, as written by OneField, from a saved or
        /// exported file.
        /// </summary>
        private static object Saved(string path) => Load(path).ObjectByName("Name").Attribute("Value").Value;

        private static ToolStripMenuItem Menu(MainForm main, string name) => Ui.Field<ToolStripMenuItem>(main, name + "ToolStripMenuItem");

        /// <summary>
        /// The form's private _lastSelection holds the object that Tab moved to.
        /// </summary>
        private static string Selected(DocumentForm form) => Ui.Field<IacObject>(form, "_lastSelection").Name;

        // A real key press (SendKeys) into the focused editor or control.
        private static void Key(MainForm main, string keys)
        {
            // SendKeys goes to the focused window, so the main form is activated first.
            main.Activate();
            SendKeys.SendWait(keys);
            Ui.Pump(100);
        }

        // The control's own mouse move over a point of the page, in twips.
        private static void MouseAt(DocumentForm form, int x, int y)
        {
            Control page = form.PDF.Controls[0];
            float scale;
            using (Graphics g = form.PDF.CreateGraphics())
            {
                // Pixels per twip are zoom percent over 100 times DpiX over 1440: at 100% and 96
                // DPI the scale is 0.0667, so x 2000 becomes 133 pixels.
                scale = form.PDF.Document.ZoomFactor / 100f * g.DpiX / 1440f;
            }
            // The offsets are added to the page control's position inside the PDF control, and
            // OnMouseMove is called by name since it isn't public.
            Ui.Call(form.PDF, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, page.Left + (int)(x * scale), page.Top + (int)(y * scale), 0));
            Ui.Pump(100);
        }
    }
}
