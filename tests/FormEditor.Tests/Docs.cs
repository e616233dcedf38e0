/*
 * Builds test documents with a fresh PDFCreator, saves each one to its own temporary folder, and
 * then drives the program's windows over them. Write hands the caller's build action the new
 * control's Document, so Input, Annexable and ExpDate are meant to be called from inside that
 * action. Main and Open then show the forms and return the active child window. Edit, Value,
 * RightClick and Item act on that window's PDF control and its fields. Main, Open, Edit and
 * RightClick call Ui.Pump after acting, so their callers see the windows after those events.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using allaVio.net;
using Amyuni.PDFCreator;

namespace FormEditor.Tests
{
    /// <summary>
    /// Writes test documents through the stand-in control's own Save, opens them in the program's
    /// MainForm and edits fields through the control's editor.
    /// </summary>
    internal static class Docs
    {
        public static string Folder()
        {
            // A new GUID per call gives every document its own folder, so repeated writes with the
            // default name Test.lfx don't overwrite each other.
            string folder = Path.Combine(Path.GetTempPath(), "FormEditorTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Write(Action<IacDocument> build, string fileName = "Test.lfx")
        {
            string path = Path.Combine(Folder(), fileName);
            // The control is disposed once the file is saved; only the path goes back, and the
            // caller reopens the file through the program.
            using (PDFCreator pdf = new PDFCreator())
            {
                build(pdf.Document);
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    // FileMode.Create truncates any existing file, and the stream is closed before
                    // the path is returned.
                    pdf.Document.Save(fs, IacFileSaveOption.iacSaveNormal);
                }
            }
            return path;
        }

        /// <summary>An editable, unlocked input object on the page.</summary>
        public static IacObject Input(IacPage page, IacObjectType type, string name, int top, string value, int height = 300)
        {
            IacObject obj = page.CreateObject(type, name);
            // All inputs share the same left edge and width; only top and height set where each
            // one sits on the page.
            obj.Coordinates = new Rectangle(1440, top, 7000, height);
            obj.Attribute("Editable").Value = true;
            obj.Attribute("Locked").Value = false;
            obj.Attribute("Value").Value = value;
            return obj;
        }

        /// <summary>An annexable field, as the sample's fields are.</summary>
        public static IacObject Annexable(IacPage page, string name, int top, string value, string title)
        {
            IacObject obj = Input(page, IacObjectType.iacField, name, top, value);
            obj.Attribute("CanAnnex").Value = true;
            obj.Attribute("AnnexTitle").Value = title;
            return obj;
        }

        /// <summary>A form whose ExpDate text is given.</summary>
        public static void ExpDate(IacPage page, string text)
        {
            // ExpDate is a plain acText object with a Text attribute, so it is neither made
            // editable nor unlocked like Input's objects.
            IacObject expDate = page.CreateObject(IacObjectType.acText, "ExpDate");
            expDate.Coordinates = new Rectangle(9000, 200, 2000, 300);
            expDate.Attribute("Text").Value = text;
        }

        public static MainForm Main()
        {
            MainForm main = new MainForm();
            main.Show();
            Ui.Pump();
            return main;
        }

        public static DocumentForm Open(MainForm main, string path)
        {
            main.OpenDocument(path);
            Ui.Pump();
            // The cast relies on OpenDocument leaving the new document as the active MDI child.
            return (DocumentForm)main.ActiveMdiChild;
        }

        /// <summary>Opens the field's editor, types the text and closes the editor.</summary>
        public static void Edit(DocumentForm form, string name, string text)
        {
            form.PDF.Document.ActivateObject(name);
            // The pump after each activation lets the editor appear before Editor looks for it,
            // and lets deactivation finish before a caller reads Value.
            Ui.Pump(50);
            Editor(form).Text = text;
            form.PDF.Document.ActivateObject("");
            Ui.Pump(50);
        }

        public static Control Editor(DocumentForm form)
        {
            // First throws InvalidOperationException when no TextBox or ComboBox is found, so call
            // this only while a field is active; the first match in Ui.Controls order is returned.
            return Ui.Controls(form.PDF).First(c => c is TextBox || c is ComboBox);
        }

        public static object Value(DocumentForm form, string name, string attribute = "Value")
        {
            // ObjectByName gives null for a missing name (the tests assert this), so an unknown
            // name throws here.
            return form.PDF.Document.ObjectByName(name).Attribute(attribute).Value;
        }

        /// <summary>A right click on the object, as the control reports it to DocumentForm.</summary>
        public static void RightClick(DocumentForm form, string name)
        {
            IacEventArgs e = new IacEventArgs();
            e.acObject = form.PDF.Document.ObjectByName(name);
            // Invokes DocumentForm's context-menu handler directly by its name, with the object in
            // acObject as the control passes it; renaming that handler breaks this helper.
            Ui.Call(form, "pdfCreator1_FireContextSensitiveMenu2", form.PDF, e);
            Ui.Pump(50);
        }

        public static ToolStripMenuItem Item(DocumentForm form, string name)
        {
            // Reads the form's field by its exact name, so tests reach menu items that are not
            // public.
            return Ui.Field<ToolStripMenuItem>(form, name);
        }
    }
}
