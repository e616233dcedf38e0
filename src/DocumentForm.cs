/*
 * Loads a document file into the PDF control and keeps the file stream open and exclusively locked
 * while the window is open. After loading, it reads an expiry field to decide whether to mark the
 * form void and lock it, or unlock it and colour the edit boxes, and then wires the control's
 * events. A text change passes through upper-casing, group syncing and live annexure updates in
 * that order. A tab-order map built from editable objects drives Tab navigation and is rebuilt
 * each time the annexure manager regenerates annexures. The menu commands act on _lastSelection,
 * which activation, right-click and Tab handling keep current.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Amyuni.PDFCreator;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using allavio_Utils;
using System.Collections.Generic;
using System.Threading;
using System.Linq;


namespace allaVio.net
{
    public partial class DocumentForm : Form
    {
        /// <summary>
        /// Native call that posts mouse input at the system level. DoMouseClick uses it to replay a
        /// left click at a saved screen point, which then reaches the PDF control like a real
        /// click.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto,CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        /// <summary>
        /// Flag values for the dwFlags argument of mouse_event. DoMouseClick passes a left-down and
        /// then a left-up to make one complete click.
        /// </summary>
        private const int MOUSEEVENTF_LEFTDOWN = 0x02;
        private const int MOUSEEVENTF_LEFTUP = 0x04;
        private const int MOUSEEVENTF_RIGHTDOWN = 0x08;
        private const int MOUSEEVENTF_RIGHTUP = 0x10;

        /// <summary>
        /// Opened with FileShare.None, so no other process can open the file while this window
        /// holds it. Every in-place save rewrites this stream. SaveFormAs replaces it with the new
        /// file's stream, and Dispose releases it.
        /// </summary>
        private FileStream _fs;
        /// <summary>
        /// Created in DocumentForm_Load and owned by this form. It shows a sticky note's text while
        /// the pointer is over that note.
        /// </summary>
        private ToolTipForm _toolTip;
        private string _filename = "";
        /// <summary>
        /// Set to true only when the expiry date parses and has not passed. PrintForm and the
        /// closing prompt use it to hide edit colouring around printing and saving.
        /// </summary>
        private bool _isElawform;
        /// <summary>
        /// Set when a right-click moves the selection to a plain field that is not yet active.
        /// Paste then activates that field before sending the keystroke.
        /// </summary>
        private bool _requiresActivation;
        /// <summary>
        /// Stops the tooltip from being moved and re-shown on every move event while the pointer
        /// stays over the same note.
        /// </summary>
        private bool _tooltipShowing;
        /// <summary>
        /// Set after a synthesized click. pdfCreator1_FireMouseDown suppresses the next mouse-down
        /// once and then clears the flag.
        /// </summary>
        private bool _cancelClick;
        /// <summary>
        /// Status message chosen by CheckDocStatus and exposed through DocStatus.
        /// </summary>
        private string _docStatus;
        /// <summary>
        /// The object that the menu commands act on. Activation, right-click, Tab and the format
        /// and font handlers set it. It is cleared before annexure regeneration because the objects
        /// it points to are removed and replaced.
        /// </summary>
        private IacObject _lastSelection;
        /// <summary>
        /// Screen position of the last right-click. RefreshByMouse clicks it again after an
        /// alignment change.
        /// </summary>
        private Point _clickPoint;
        private AnnexureManager _annexManager;
        /// <summary>
        /// Maps a tab ordinal to an object name. The keys run from 0 upward without gaps, in page
        /// order and then in each page's object-list order.
        /// </summary>
        private Dictionary<int, string> _objectOrder;

        public string FileName { get { return _filename; } }
        public string DocStatus { get { return _docStatus; } }

        /// <summary>
        /// Each step uses the result of the one before. If the open fails, the stream is closed and
        /// an exception is thrown, so the caller never receives a half-built form.
        /// </summary>
        public DocumentForm(string filePath)
        {

            InitializeComponent();
            // The licence must be set on the control before any document is opened through it.
            pdfCreator1.SetLicenseKey("Minonix Pty Ltd", "YOUR_LICENSE_CODE");
            this.Text = new FileInfo(filePath).Name;

            _filename = filePath;
            
            // OpenDocument also runs CheckDocStatus, so locking and watermarking are already done
            // when it returns true.
            if (!OpenDocument(filePath))
            {
                if (_fs != null)
                {
                    _fs.Close();
                    _fs.Dispose();
                }
                throw new Exception("Unable to open selected document");
            }

            // The annexure manager needs the loaded document. WireEvents subscribes to this
            // manager, so the manager must exist first.
            _annexManager = new AnnexureManager(pdfCreator1.Document);
            // The tab order is built before the events are wired, so the first Tab key press
            // already finds a complete map.
            CreateObjectOrder();
            WireEvents();
            FixUpCombos();
        }

        public PDFCreator PDF { get { return pdfCreator1; } }

        /// <summary>
        /// Disposing the stream releases the exclusive lock on the file.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_fs != null)
                    _fs.Dispose();
            }
            base.Dispose(disposing);
        }

        // Event wiring
        private void WireEvents()
        {
            // Handlers that return int follow the convention used in this class: 1 lets the
            // control go on with the event and 0 tells it to disregard the event.
            pdfCreator1.FireObjectTextChange += new OnFireObjectTextChangeDelegate(pdfCreator1_FireObjectTextChange);
            pdfCreator1.FireActivateObject += new OnFireActivateObjectDelegate(pdfCreator1_FireActivateObject);
            pdfCreator1.FireContextSensitiveMenu2 += new OnFireContextSensitiveMenu2Delegate(pdfCreator1_FireContextSensitiveMenu2);
            pdfCreator1.FireMouseDown += new OnFireMouseDownDelegate(pdfCreator1_FireMouseDown);
            pdfCreator1.FireMouseMove += new OnFireMouseMoveDelegate(pdfCreator1_FireMouseMove);
            pdfCreator1.FireProcessingProgress += new OnFireProcessingProgressDelegate(pdfCreator1_FireProcessingProgress);
            pdfCreator1.FireKeyDown += new OnFireKeyDownDelegate(pdfCreator1_FireKeyDown);
            pdfCreator1.FireRefresh += new OnFireRefreshDelegate(pdfCreator1_FireRefresh);

            // The tooltip form is only created on Load, so it exists by the time mouse-move events
            // arrive for the shown window.
            this.Load += DocumentForm_Load;
            this.FormClosing += DocumentForm_FormClosing;

            // Regenerated annexures add and remove objects, so the tab order is rebuilt each time
            // the manager reports that annexures were created.
            _annexManager.CreatedAnnexures += AnnexManager_CreatedAnnexures;
        }

        // Miscellaneous
        private void FixUpCombos()
        {
            // this is a bit of a hack, but our LF objects seem to store their lists with \r\n as separators, which breaks when converting to pdf using other methods
            // so we will update those lists, to impose a single \r as the separator.
            //
            IacDocument doc = pdfCreator1.Document;
            IacPage page;
            ArrayList allObjects;
            IacObject obj;
            IacObjectType objType;
            string value;

            // Pages are 1-based, so the loop runs from 1 to PageCount inclusive.
            for (int p = 1; p < (doc.PageCount + 1); p++)
            {
                page = doc.GetPage(p);
                allObjects = page.Attribute("Objects").Value as ArrayList;

                foreach (object pobj in allObjects)
                {
                    obj = pobj as IacObject;
                    objType = obj.GetObjectType();

                    // Only filler objects are rewritten. As an example, a Values string
                    // "A\r\nB\r\nC" becomes "A\rB\rC".
                    if (objType == IacObjectType.iacFiller)
                    {
                        value = obj.Attribute("Values").Value.ToString();
                        if (!string.IsNullOrEmpty(value))
                        {
                            obj.Attribute("Values").Value = value.Replace("\r\n", "\r");
                        }
                    }
                }
            }
        }

        // Invert order lookup
        private void CreateObjectOrder()
        {
            // A new dictionary is created on each call, so a rebuild drops names of objects that
            // no longer exist.
            _objectOrder = new Dictionary<int, string>();

            IacDocument doc = pdfCreator1.Document;
            int ordinal = 0;
            IacPage page;
            ArrayList allObjects;
            IacObject obj;
            IacObjectType objType;

            for (int p = 1; p < (doc.PageCount + 1); p++)
            {
                page = doc.GetPage(p);
                allObjects = page.Attribute("Objects").Value as ArrayList;

                foreach (object pobj in allObjects)
                {
                    obj = pobj as IacObject;

                    // Tab thru input controls
                    if (obj != null && !string.IsNullOrEmpty(obj.Name))
                    {
                        // Locked defaults to true and Editable defaults to false, so an object
                        // that lacks either attribute is left out of the tab order.
                        if (!(bool)obj.Attribute("Locked").GetAttributeOrDefault(true) && (bool)obj.Attribute("Editable").GetAttributeOrDefault(false))
                        {
                            objType = obj.GetObjectType();
                            if (objType == IacObjectType.iacCheckBox || objType == IacObjectType.iacField || objType == IacObjectType.iacFiller)
                            {
                                // The ordinal only advances when an object is added. For example,
                                // three qualifying objects spread over two pages get the keys 0, 1
                                // and 2.
                                _objectOrder.Add(ordinal, obj.Name);
                                ordinal++;
                            }
                        }
                    }
                }
            }
        }

        private bool OpenDocument(string filePath)
        {
            try
            {
                // If the file is missing, locked by another process or read-only, the open throws
                // here and is handled by the catch below.
                _fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);

                IacDocument doc = pdfCreator1.Document;
                // Set before OpenEx, so the setting applies while the document loads.
                doc.AttributeByName("UseSystemFonts").Value = true;
                doc.OpenEx(_fs, "");
                // The zoom comes from the application-wide settings singleton.
                doc.ZoomFactor = ApplicationManager.GetInstance().DefaultZoom;
                // The document is forced into browse state, whatever state it was saved in.
                if (doc.ReportState != IacReportState.iacReportBrowse)
                {
                    doc.ReportState = IacReportState.iacReportBrowse;
                }
            }
            catch (Exception)
            {
                if (_fs != null)
                    _fs.Dispose();
                // The caller (the constructor) turns this false into an exception.
                return false;
            }

            // Runs only after a successful open, because it reads objects from the loaded
            // document.
            CheckDocStatus();

            return true;
        }

        private void CheckDocStatus()
        {
            IacDocument doc = pdfCreator1.Document;
            // If the ExpDate object is missing, empty or unparseable, only the status text is set.
            // Locking, watermarks and edit colouring are left as they are in the file.
            IacObject expDateObj = doc.ObjectByName("ExpDate");

            if (expDateObj == null)
            {
                _docStatus = "This is not an allavio™ form";
            }
            else
            {
                string strDate = (expDateObj.Attribute("text").IsNullOrEmpty() ? "" : expDateObj.Attribute("text").Value.ToString());
                if (string.IsNullOrEmpty(strDate))
                {
                    _docStatus = "This is not an allavio™ form";
                }
                else
                {
                    // Day first, with one- or two-digit day and month and a four-digit year. A
                    // text with a two-digit year or in any other order matches none of these
                    // formats and is treated as not a form.
                    string[] date_formats = { "d/M/yyyy", "d/MM/yyyy", "dd/M/yyyy", "dd/MM/yyyy" };

                    DateTime expiryDate;

                    if (DateTime.TryParseExact(strDate, date_formats, new CultureInfo("en-US"), DateTimeStyles.None, out expiryDate))
                    {
                        // The parsed date has a midnight time, so on the expiry day itself
                        // DateTime.Now is already later and the form counts as expired.
                        if (expiryDate >= DateTime.Now)
                        {
                            _docStatus = "Form expires on: " + strDate;
                            _isElawform = true;
                            // RemoveWatermark writes the file straight away if it finds any void
                            // marks.
                            RemoveWatermark();
                            LockEdits(false);
                            ShowEdits(true);

                            // ts.Days truncates. For example, an expiry that is 1 day and 20 hours
                            // away reports 1 day.
                            TimeSpan ts = expiryDate - DateTime.Now;

                            // A warning is shown only when warnings are switched on and the
                            // remaining whole days are at or below the configured count.
                            if (ApplicationManager.GetInstance().WarnExpiry && ts.Days <= ApplicationManager.GetInstance().ExpiryDayCount)
                            {
                                MessageBox.Show("This form will expire in " + ts.Days.ToString() + " days.\n\nPlease contact Minonix to renew", "Form Expiry", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            _docStatus = "This form has expired";
                            AddWatermark();
                            LockEdits(true);
                            ShowEdits(false);
                        }
                    }
                    else
                    {
                        _docStatus = "This is not an allavio™ form";
                    }
                }

            }
            // Modified is reset so that the status changes made here do not trigger a save prompt
            // on close.
            doc.Modified = false;
        }

        private void AddWatermark()
        {
            bool saveFile = false;

            // see we'll just process all the pages, or only those that need a mark, or ObjectByName returns the wrong one,
            // so we must do this in reverse - this are are actually 1-relative
            for (int p = PDF.Document.PageCount; p > 0; p--)
            {
                IacPage page = PDF.Document.GetPage(p);
                IacObject sm = PDF.Document.ObjectByName("ExpiryMark_P" + p.ToString());

                if (sm == null)
                {
                    sm = page.CreateObject(IacObjectType.iacTextArt, "ExpiryMark_P" + p.ToString());

                    int markWidth = 9500;
                    int markHeight = 5800;
                    // The mark is centred on the page. For example, a page Width of 12240 gives
                    // 12240/2 - 9500/2 = 6120 - 4750 = 1370 as the left edge; the top edge is
                    // worked out the same way from Length.
                    int left = (int)page.Attribute("Width").Value / 2 - markWidth / 2;
                    int top = (int)page.Attribute("Length").Value / 2 - markHeight / 2;

                    sm.Coordinates = new Rectangle(left, top, markWidth, markHeight);
                    sm.Attribute("Text").Value = "VOID";
                    sm.Attribute("TextAngle").Value = 300;
                    sm.Attribute("HorzAlign").Value = 3;
                    sm.Attribute("VertAlign").Value = 3;
                    sm.Attribute("TextFont").Value = 3;
                    sm.Attribute("TextColor").Value = ColorTranslator.ToWin32(System.Drawing.Color.LightGray);

                    // The document's default font, resized to 150, gives the final TextFont value
                    // and replaces the one assigned a few lines above.
                    TextFont tf = new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString());
                    tf.Size = 150;
                    sm.Attribute("TextFont").Value = tf.FontString;

                    // The send-to-back command is issued while the new mark is selected, so it
                    // acts on that mark.
                    sm.Selected = true;

                    PDF.Document.DoCommandTool(IacCommandTool.iacToolSendToBack);
                    
                    // A save is needed only if at least one mark was added.
                    saveFile = true;
                }
            }

            if (saveFile)
            {
                // SetLength(0) empties the file and moves the position back to 0, so the save
                // rewrites the whole file from its start.
                _fs.SetLength(0);
                pdfCreator1.Document.Save(_fs, IacFileSaveOption.iacSaveNormal);
            }
        }
        private void RemoveWatermark()
        {
            bool saveFile = false;

            // Every page is checked, because each page's mark has its own name.
            for (int p = PDF.Document.PageCount; p > 0; p--)
            {
                IacObject obj = PDF.Document.ObjectByName("ExpiryMark_P" + p.ToString());
            
                if (obj != null)
                {
                    // A removal also sets the flag to write the file.
                    obj.Delete(false);
                    saveFile = true;
                }
            }

            if (saveFile)
            {
                // As in AddWatermark, the stream is emptied before the document is written again.
                _fs.SetLength(0);
                pdfCreator1.Document.Save(_fs, IacFileSaveOption.iacSaveNormal);
            }
        }
        private void ShowEdits(bool colourInEditBox)
        {
            IacDocument doc = pdfCreator1.Document;
            // Switches the edit-box background colour on or off for the whole document; -1 is the
            // off value used in this method.
            doc.Attribute("EditBackColor").Value = colourInEditBox ? 16777088 : -1;

            int annexBoxColour = ColorTranslator.ToWin32(System.Drawing.Color.WhiteSmoke);

            for (int p = 1; p < (doc.PageCount + 1); p++)
            {
                IacPage page = doc.GetPage(p);
                ArrayList allObjects = page.Attribute("Objects").Value as ArrayList;

                foreach (object obj in allObjects)
                {
                    IacObject iObj = obj as IacObject;
                    if (iObj != null && !string.IsNullOrEmpty(iObj.Name))
                    {
                        // Annexure cover and content objects get a WhiteSmoke background while
                        // editing is shown and -1 otherwise.
                        if (iObj.Name.StartsWith("acCoverAnnex") || iObj.Name.StartsWith("acFieldAnnex"))
                        {
                            iObj.Attribute("BackColor").Value = colourInEditBox ? annexBoxColour : -1;
                        }

                        // Suppressors are applied again each time, so their target fields show or
                        // hide to match their current values.
                        if ((bool)iObj.Attribute("Suppressor").GetAttributeOrDefault(false))
                        {
                            SuppressItem(iObj);
                        }
                    }
                }
            }

            // Now for the StickyNotes

            int i;
            IacObject note;
            // Only names from acStickyNote0 to acStickyNote19 are checked, so notes with higher
            // numbers are not touched.
            for (i = 0; i < 20; i++)
            {
                note = doc.ObjectByName("acStickyNote" + i.ToString());

                if (note != null)
                {
                    note.Attribute("Visible").Value = colourInEditBox;
                    /*
                    i just want to say a few words about the way we treat thr note objects - they are supposed to be hidden, since we don;t want them showing up in the margin when we convert to PDF,
                    but they are actually NOT hidden, right.

                    We ALSO need the open attribute to be false, for the same reason - the open attributes seems to over-ride the Visible attribute.

                    So, we show hide them on the way out, and reset Open to false also.
                    */

                    note.Attribute("Open").Value = false;
                    // CanActivate is cleared as well, so the note cannot be activated.
                    note.Attribute("CanActivate").Value = false;
                }
            }
        }
        private void LockEdits(bool lockEditBox)
        {
            IacDocument doc = pdfCreator1.Document;

            for (int p = 1; p < (doc.PageCount + 1); p++)
            {
                IacPage page = doc.GetPage(p);
                ArrayList allObjects = page.Attribute("Objects").Value as ArrayList;

                foreach (object obj in allObjects)
                {
                    IacObject iObj = obj as IacObject;
                    if (iObj != null)
                    {
                        // Applied to every object on every page, not just input fields.
                        iObj.Attribute("Locked").Value = lockEditBox;
                    }
                }
            }
        }
        private void SuppressItem(IacObject suppressor)
        {
            //
            // this function uses the data in the attributes of the passed object to adminster one of our "Field Suppressors"
            //
            bool suppress = suppressor.Attribute("Value").GetAttributeOrDefault("Off").ToString() == "On";
            string targetName = suppressor.Attribute("FieldToSuppress").Value.ToString();

            // If no object has the target name, nothing happens.
            IacObject target = pdfCreator1.Document.ObjectByName(targetName);
            if (target != null)
            {
                target.Attribute("Visible").Value = !suppress;
            }
        }
        private void UpdateByGroupName(IacObject filler)
        {
            //
            // This fn searches the entire document for other IacFiller objects with the same GroupName value as the one (XFA) just updated
            //and then sets the values of them to the same
            //
            IacAttribute groupName = filler.Attribute("GroupName");
            // A filler with no group name has no peers, so nothing is changed.
            if (!groupName.IsNullOrEmpty())
            {
                string srcGroupName = groupName.Value.ToString();

                for (int p = 1; p < (pdfCreator1.Document.PageCount + 1); p++)
                {
                    IacPage page = pdfCreator1.Document.GetPage(p);
                    IacAttribute objectsAttr = page.AttributeByName("Objects");
                    System.Collections.ArrayList docObjs = (System.Collections.ArrayList)objectsAttr.Value;

                    foreach (object pobj in docObjs)
                    {
                        IacObject obj = pobj as IacObject;
                        // Peers are matched by name, so the source object itself is skipped.
                        if (obj.Name != filler.Name)
                        {
                            IacAttribute searchGN = obj.Attribute("GroupName");
                            if (!searchGN.IsNullOrEmpty() && searchGN.Value.ToString() == srcGroupName)
                            {
                                // The value is copied when exactly one side is null, or when both
                                // have values whose strings differ. Matching peers are left alone
                                // and not refreshed. For example, a source "ABC" and a peer "abc"
                                // differ, so the peer becomes "ABC".
                                if ((obj.Attribute("Value").Value == null && filler.Attribute("Value").Value != null) ||
                                    (filler.Attribute("Value").Value == null && obj.Attribute("Value").Value != null) ||
                                    (filler.Attribute("Value").Value != null && obj.Attribute("Value").Value != null && obj.Attribute("Value").Value.ToString() != filler.Attribute("Value").Value.ToString()))
                                {
                                    obj.Attribute("Value").Value = filler.Attribute("Value").Value;
                                    // The peer is refreshed so it shows the copied value.
                                    obj.Refresh();
                                }
                            }
                        }
                    }
                }
            }
        }
        private void CheckForCaps(IacObject filler)
        {
            IacAttribute capsAttr = filler.Attribute("Caps");
            // Caps defaults to false, and an empty value is left as it is.
            if ((bool)capsAttr.GetAttributeOrDefault(false) && !filler.Attribute("Value").IsNullOrEmpty())
            {
                // ToUpper uses the current culture.
                filler.Attribute("Value").Value = filler.Attribute("Value").Value.ToString().ToUpper();
            }
        }

        private void FieldToAnnexure(IacObject current)
        {
            // Builds a new annexure from the chosen field. Nothing is committed unless the dialog
            // below returns OK.
            Annexure newAnnex = new Annexure(current);

            // A field with no value starts with the text "Annex Content".
            newAnnex.Content = current.Attribute("Value").GetAttributeOrDefault("Annex Content").ToString();
            newAnnex.ContentFormat.TextFont = current.Attribute("TextFont").IsNullOrEmpty() ? new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString()) : new TextFont(current.Attribute("TextFont").Value.ToString());
            // The content width is the page width minus a fixed 2840. The title uses the same
            // width.
            newAnnex.ContentFormat.TextWidth = pdfCreator1.Document.PageWidth - 2840;
            newAnnex.ContentFormat.TextAlign = AlignConverter.ToWindowsAlign((IacHorzAlign)current.Attribute("HorzAlign").Value);

            TextFont annexTitleFont = new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString());
            annexTitleFont.Size = 14;
            annexTitleFont.IsUnderline = false;

            // GetAttributeSetDefault adds an empty AnnexTitle attribute to the field if it has
            // none. The title is then upper-cased.
            newAnnex.Title = current.GetAttributeSetDefault("AnnexTitle", IacAttributeType.iacAttrString, "").ToString().ToUpper();
            newAnnex.TitleFormat.TextFont = annexTitleFont;
            newAnnex.TitleFormat.TextWidth = newAnnex.ContentFormat.TextWidth;
            newAnnex.TitleFormat.TextAlign = HorizontalAlignment.Center;

            // Hides the PDF control while the dialog is open. The call at the end brings it back
            // whether the dialog returned OK or not.
            ShowProgress("Updating Annexures");

            AnnexForm af = new AnnexForm(newAnnex);

            if (af.ShowDialog(this) == DialogResult.OK)
            {
                _lastSelection = null; // clear this link as the objects will be removed and new ones generated
                _annexManager.AddAnnexure(newAnnex);
                // Regeneration replaces objects, and the CreatedAnnexures event rebuilds the tab
                // order.
                _annexManager.CreateAnnexures();

                // Jumps to the generated content field, which is named "acFieldAnnexField_"
                // followed by the source field's name.
                IacObject goHere = PDF.Document.ObjectByName("acFieldAnnexField_" + current.Name);

                if (goHere != null)
                {
                    pdfCreator1.Document.CurrentPageNumber = goHere.PageNumber;
                    goHere.ScrollIntoView();
                }
            }

            ShowProgress("");
        }
        private void AnnexureToField(IacObject cover)
        {
            string sourceName = "";

            if (!string.IsNullOrEmpty(cover.Name))
            {
                // The cover object's name is mapped back to the name of the field that was
                // annexed.
                sourceName = Utils.SourceNameFromFieldName(cover.Name);

                IacObject src = pdfCreator1.Document.ObjectByName(sourceName);

                // If the source field is not found, no progress is shown and nothing is removed.
                if (src != null)
                {
                    ShowProgress("Updating Annexures");

                    _annexManager.RemoveAnnexure(src);

                    // The source field is looked up again after removal, and the view is scrolled
                    // to it.
                    IacObject goHere = PDF.Document.ObjectByName(sourceName);
                    if (goHere != null)
                    {
                        pdfCreator1.Document.CurrentPageNumber = goHere.PageNumber;
                        goHere.ScrollIntoView();
                        // The selection is cleared only in this branch, once the source field has
                        // been found again.
                        _lastSelection = null;
                    }
                    ShowProgress("");
                }
            }
        }
        private void EditAnnexure(IacObject cover)
        {
            if (!string.IsNullOrEmpty(cover.Name))
            {
                string sourceName = Utils.SourceNameFromFieldName(cover.Name);

                Annexure currentAnnex = _annexManager.GetAnnexure(sourceName);

                if (currentAnnex != null)
                {
                    // Only moves to and selects the annexure's content field. The actual edits are
                    // picked up by EditAnnexureLive when its text changes.
                    IacObject goHere = pdfCreator1.Document.ObjectByName("acFieldAnnexField_" + sourceName);

                    if (goHere != null)
                    {
                        pdfCreator1.Document.CurrentPageNumber = goHere.PageNumber;
                        goHere.ScrollIntoView();
                        goHere.Selected = true;
                    }
                }
            }
        }

        private void EditAnnexureLive(IacObject annexField)
        {
            // An empty value is ignored, so clearing a field does not rebuild its annexure.
            if (!annexField.Attribute("Value").IsNullOrEmpty())
            {
                string sourceName = Utils.SourceNameFromFieldName(annexField.Name);

                Annexure currentAnnex = _annexManager.GetAnnexure(sourceName);

                if (currentAnnex != null)
                {
                    // Content fields are named with the acFieldAnnexField prefix. Any other
                    // acFieldAnnex name is handled as the title field for the cover.
                    if (annexField.Name.StartsWith("acFieldAnnexField"))
                    {
                        // The content is rebuilt from the document. An empty result is replaced
                        // with the placeholder text, which is also written back into the field.
                        currentAnnex.Content = Utils.RebuildContent(pdfCreator1.Document, annexField);
                        
                        if (currentAnnex.Content == string.Empty)
                        {
                            currentAnnex.Content = "Annex Content";
                            annexField.Attribute("Value").Value = currentAnnex.Content;
                        }

                        currentAnnex.ContentFormat.TextFont = annexField.Attribute("TextFont").IsNullOrEmpty() ? new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString()) : new TextFont(annexField.Attribute("TextFont").Value.ToString());
                        // The height is the converted text height plus 100, with a minimum of
                        // 1000. For example, if the conversion yields 720, the sum 820 is raised
                        // to 1000.
                        currentAnnex.ContentFormat.TextHeight = Math.Max(MathUtil.ToTwips(Utils.GetTextHeight(currentAnnex), MeasurementUnits.pt, MeasureDirection.Vertical) + 100, 1000);
                        annexField.Attribute("Editable").Value = false;

                        // clearsel all pages - this prevent Amyuni renders something funny with the annexure content fields
                        pdfCreator1.Document.SelectAllObjects(false);
                        annexField.Selected = false;

                        // Adding the existing annexure again, followed by regeneration, rebuilds
                        // its pages from the updated content and format.
                        _annexManager.AddAnnexure(currentAnnex);
                        _annexManager.CreateAnnexures();

                        IacObject goHere = pdfCreator1.Document.ObjectByName("acFieldAnnexField_" + sourceName);

                        if (goHere != null)
                        {
                            pdfCreator1.Document.CurrentPageNumber = goHere.PageNumber;
                            goHere.ScrollIntoView();
                        }
                    }
                    else // cover
                    {
                        // Title branch: the cover text follows the new title. For example, the
                        // title "SCHEDULE A" makes the cover read "See SCHEDULE A".
                        currentAnnex.Title = annexField.Attribute("Value").Value.ToString();

                        // An empty title is replaced with "Annex Title", which is also written
                        // back into the field.
                        if (currentAnnex.Title == string.Empty)
                        {
                            currentAnnex.Title = "Annex Title";
                            annexField.Attribute("Value").Value = currentAnnex.Title;
                        }

                        IacObject cover = pdfCreator1.Document.ObjectByName("acCoverAnnex_" + sourceName);
                        if (cover != null)
                        {
                            cover.Attribute("Text").Value = "See " + currentAnnex.Title;
                        }
                    }
                }
            }
        }

        private void DoMouseClick(Point p)
        {
            // mouse_event without its move flags clicks where the pointer is, so the pointer is
            // put on the saved point first.
            Cursor.Position = p;
            mouse_event(MOUSEEVENTF_LEFTDOWN, p.X, p.Y, 0, 0);
            mouse_event(MOUSEEVENTF_LEFTUP, p.X, p.Y, 0, 0);
            // The flag is set after the click is posted, so the control's next mouse-down, which
            // comes from this click, is disregarded once.
            _cancelClick = true;
        }
        private void RefreshByMouse()
        {
            // Clicks again at the saved right-click point and then refreshes the selection, so an
            // alignment change is shown.
            DoMouseClick(_clickPoint);
            _lastSelection.Refresh();
        }

        private void ShowProgress(string message)
        {
            // A non-empty message hides the PDF control and shows the label. An empty message
            // brings the control back. UpdateProgress only draws the bar while the control is
            // hidden.
            progressBar1.Visible = false;
            lblProgress.Text = message;
            pdfCreator1.Visible = string.IsNullOrEmpty(message);
            // DoEvents lets the label repaint before the slow work starts. The 200 ms pause is
            // added to every call, including the one that ends the progress display.
            Application.DoEvents();
            // Wait for cancel messages - if any
            Thread.Sleep(200);
        }

        // allaVio function - save the xfa refreshing in the process
        public void SaveForm()
        {
            // Refresh comes before the Modified check, so pending edits count toward whether a
            // save is needed.
            pdfCreator1.Document.Refresh();
            if (pdfCreator1.Document.Modified)
            {
                ShowProgress("Saving document, please wait..");
                // The stream is rewound so the save overwrites the file from its start; after
                // it, SetLength cuts off anything left beyond the new end.
                _fs.Position = 0;
                pdfCreator1.Document.Save(_fs, IacFileSaveOption.iacSaveNormal);

                // Position marks the end of what was just written, so the file length now matches
                // the new document size.
                _fs.SetLength(_fs.Position);

                pdfCreator1.Document.Modified = false;
                ShowProgress("");
            }
        }

        // SAVE AS
        public void SaveFormAs(string filePath)
        {
            // The same path goes through SaveForm, which reuses the already locked stream instead
            // of opening the file a second time.
            if (filePath == _filename)
            {
                SaveForm();
                return;
            }

            ShowProgress("Saving document, please wait..");

            FileStream newStream = null;
            try
            {
                // FileMode.Create empties an existing file. Only IO and access errors are caught;
                // any other exception passes up after the finally block has run.
                newStream = new FileStream(filePath, FileMode.Create);
                pdfCreator1.Document.Save(newStream, IacFileSaveOption.iacSaveNormal);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show("The file could not be saved.\n\nPlease ensure that the file is not in use and that you have sufficient permissions to save to this location.", "Save Document", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A failed save lets the new file go, so the window keeps its own file and stays
                // modified. Closing the new file may fail again on what it could not write.
                if (newStream != null)
                {
                    try
                    {
                        newStream.Dispose();
                    }
                    catch (IOException)
                    {
                    }
                    newStream = null;
                }
                return;
            }
            finally
            {
                // A new stream that was saved into replaces _fs, so the window then holds and
                // locks the new file.
                if (newStream != null)
                {
                    if (_fs != null)
                    {
                        _fs.Dispose();
                    }
                    _fs = newStream;
                    _filename = filePath;
                    
                    this.Text = new FileInfo(filePath).Name;
                }
                // Runs on every path, so the PDF control is shown again even when the save failed.
                ShowProgress("");
            }

            // Modified is cleared only when the save succeeded.
            pdfCreator1.Document.Modified = false;
        }

        public void ExportAs(string filePath)
        {
            ShowProgress("Exporting document to PDF, please wait..");

            FileStream newStream = null;
            try
            {
                // Writes the same document with the same save option as SaveFormAs, but the window
                // keeps its current file and title.
                newStream = new FileStream(filePath, FileMode.Create);
                pdfCreator1.Document.Save(newStream, IacFileSaveOption.iacSaveNormal);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show("The file could not be saved.\n\nPlease ensure that the file is not in use and that you have sufficient permissions to save to this location.", "Export to PDF", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                if (newStream != null)
                {
                    // An export is a one-off copy; the window keeps its own file and name, unlike
                    // SaveFormAs. Closing it may fail again on what a failed export could not write.
                    try
                    {
                        newStream.Dispose();
                    }
                    catch (IOException)
                    {
                    }
                }
                // Runs whether the export succeeded or not.
                ShowProgress("");
            }
        }

        public string SaveFormToMail()
        {
            // The file name comes from the stream the window currently holds, with its extension
            // changed to .pdf. For example, "Lease.doc" becomes "Lease.pdf", while "Lease.PDF"
            // keeps its name because the check ignores case.
            FileInfo fi = new FileInfo(_fs.Name);
            string targetName = fi.Name;
            if (fi.Extension.ToUpper() != ".PDF")
            {
                targetName = targetName.Substring(0, targetName.Length - fi.Extension.Length) + ".pdf";
            }
            // GetTempPath ends with a separator, so joining the two strings gives a full path.
            string tempPath = System.IO.Path.GetTempPath() + targetName;

            // FileMode.Create overwrites a temp file left from an earlier mail of a file with the
            // same name.
            FileStream fStream = new FileStream(tempPath, FileMode.Create);
            pdfCreator1.Document.Save(fStream, IacFileSaveOption.iacSaveNormal);
            fStream.Dispose();

            return tempPath;
        }

        public void MailForm()
        {
            ShowProgress("Creating email, please wait..");
            // The form is disabled while the mail dialog is open and enabled again afterwards.
            this.Enabled = false;
            // The window's own file is saved first. The mailed copy is written separately to the
            // temp folder.
            SaveForm(); // we'l just save it before we email - this should save a refresh for us
            string filepath = SaveFormToMail();

            MapiMailMessage message = new MapiMailMessage("", "");
            message.Files.Add(filepath);
            message.ShowDialog();
            this.Enabled = true;
            ShowProgress("");
        }

        // PRINT - a bit more functional than PDFCreate.Document.Print("");
        public void PrintForm()
        {
            ShowProgress("Printing document, please wait..");
            // For live forms, edit colouring and sticky notes are hidden for printing and shown
            // again after it.
            if (_isElawform)
            {
                ShowEdits(false);
            }
            pdfCreator1.Document.Print("", true);
            if (_isElawform)
            {
                ShowEdits(true);
            }
            ShowProgress("");
        }

        /// <summary>
        /// Keeps the parent window's navigation and zoom controls in step with the control whenever
        /// it refreshes.
        /// </summary>
        private void pdfCreator1_FireRefresh(object sender, EventArgs e)
        {
            (MdiParent as MainForm).UpdateNavButtons();
            (MdiParent as MainForm).UpdateZooms();
        }

        private int pdfCreator1_FireActivateObject(object sender, IacEventArgs e)
        {
            // A null object does not clear the current selection. The event is always passed on
            // with 1.
            if (e.acObject != null)
            {
                _lastSelection = e.acObject;
            }

            return 1;
        }

        private void pdfCreator1_FireObjectTextChange(object sender, IacEventArgs e)
        {
            // Upper-casing runs before group syncing, so peer fields copy the upper-cased value.
            IacObject filler = e.acObject;
            CheckForCaps(filler);
            UpdateByGroupName(filler);

            // Annexure fields also rebuild their annexure or cover text as they change.
            if(filler != null && filler.Name != null && filler.Name.StartsWith("acFieldAnnex"))
                EditAnnexureLive(filler);
        }

        private int pdfCreator1_FireKeyDown(object sender, IacKeyboardEventArgs e)
        {
            // Only the Tab key is handled, and only when an object is selected. Any other key is
            // passed through.
            if (_lastSelection != null && _lastSelection.Name != null && e.key == (int)Keys.Tab)
            {
                //ref for shift key code
                // http://msdn.microsoft.com/en-us/library/system.windows.forms.control.modifierkeys.aspx
                bool shift = Control.ModifierKeys == Keys.Shift;

                // If the last selected name is not in the tab order, current is -1, so Tab moves
                // to ordinal 0 and Shift+Tab to -2, which is absent and lets the key through.
                int current = _objectOrder.Where(x => x.Value == _lastSelection.Name).Select(x => x.Key).DefaultIfEmpty(-1).First();
                // For example, if the current ordinal is 2, Tab gives 3 and Shift+Tab gives 1. The
                // check compares ModifierKeys to exactly Shift, so any other modifier combined
                // with Shift moves forward.
                int next = current + (shift ? -1 : 1);

                // From the last ordinal, Tab finds no next key, so the key press goes through to
                // the control.
                if (_objectOrder.ContainsKey(next))
                {
                    string nextName = _objectOrder[next];

                    pdfCreator1.Document.ActivateObject("");
                    pdfCreator1.Document.ActivateObject(nextName);
                    // The selection is updated here because moving focus this way may not reach
                    // the activation handler.
                    _lastSelection = pdfCreator1.Document.ObjectByName(nextName);
                    if (_lastSelection.GetObjectType() == IacObjectType.iacCheckBox)
                    {
                        pdfCreator1.Document.ActivateObject(nextName);
                    }

                    return 0; // disregard key event
                }
            }

            return 1; // send through key event
        }

        private int pdfCreator1_FireContextSensitiveMenu2(object sender, IacEventArgs e)
        {
            IacObject iacObj = e.acObject;
            //if we right click on an object which is not the activated object
            //Activate the object before displaying the menu
            _clickPoint = Cursor.Position;
            _requiresActivation = false;

            if (iacObj != null && iacObj.Name != null)
            {
                // Right-clicking a plain field that is not the current selection makes it the
                // selection and marks it for activation before a paste. Annexure objects are
                // excluded from this.
                if (_lastSelection == null || (_lastSelection != null && _lastSelection.Name != null && _lastSelection.Name != iacObj.Name))
                {
                    if (iacObj.GetObjectType() == IacObjectType.iacField && !iacObj.Name.StartsWith("acFieldAnnex") && !iacObj.Name.StartsWith("acCoverAnnex_"))
                    {
                        _lastSelection = iacObj;
                        _requiresActivation = true;
                    }
                }

                // Annexure content fields get the full menu with Font. Covers get the small
                // annexure menu. Both require the source field to still exist.
                if (iacObj.Name.StartsWith("acFieldAnnex"))
                {
                    string annexedFieldName = Utils.SourceNameFromFieldName(iacObj.Name);

                    IacObject annexedField = pdfCreator1.Document.ObjectByName(annexedFieldName);

                    if (annexedField != null)
                    {
                        _lastSelection = iacObj;

                        fontToolStripMenuItem.Visible = true;

                        contextMenu1.Show(Cursor.Position);
                    }
                }
                else if (iacObj.Name.StartsWith("acCoverAnnex_"))
                {
                    string annexedFieldName = Utils.SourceNameFromFieldName(iacObj.Name);

                    IacObject annexedField = pdfCreator1.Document.ObjectByName(annexedFieldName);

                    if (annexedField != null)
                    {
                        _lastSelection = iacObj;

                        fontToolStripMenuItem.Visible = false;

                        contextMenuAnnex.Show(Cursor.Position);
                    }
                }
                else if (iacObj.GetObjectType() == IacObjectType.iacField && _lastSelection != null && iacObj.Name == _lastSelection.Name)
                {
                    fontToolStripMenuItem.Visible = false;

                    contextMenu1.Show(Cursor.Position);
                }
            }
            // Returns 0 on every path, so the control's own menu is disregarded.
            return 0;
        }

        private int pdfCreator1_FireProcessingProgress(object sender, IacEventArgsProcessingProgress e)
        {
            UpdateProgress(e);
            return 1;
        }
        private void UpdateProgress(IacEventArgsProcessingProgress e)
        {
            // Progress is drawn only while ShowProgress has the control hidden. Events that report
            // no total are ignored.
            if (!PDF.Visible && e.TotalSteps > 0)
            {
                int maxSteps = e.TotalSteps;
                int progress = e.CurrentStep;
                // The step is capped at the maximum so the bar value stays in range. For example,
                // step 12 of 10 shows as 10.
                if (progress > maxSteps)
                {
                    progress = maxSteps;
                }

                progressBar1.Visible = true;
                progressBar1.Maximum = maxSteps;
                progressBar1.Value = progress;
                // Each progress event pauses for 250 ms and then pumps messages so the bar
                // repaints.
                Thread.Sleep(250);
                Application.DoEvents();
            }
        }

        private int pdfCreator1_FireMouseDown(object sender, IacEventArgs e)
        {
            if (_cancelClick)
            {
                // Clears the flag, so only one mouse-down is disregarded for each synthesized
                // click.
                _cancelClick = false;
                return 0;
            }

            return 1;
        }

        private int pdfCreator1_FireMouseMove(object sender, IacEventArgs e)
        {
            // Notes show a tooltip only in browse state. Moving over anything else hides it.
            if (PDF.Document.ReportState == IacReportState.iacReportBrowse && e.acObject != null && e.acObject.Name != null && e.acObject.Name.StartsWith("acStickyNote"))
            {
                // The tooltip is placed and filled once, when the pointer first enters a note.
                // After that the flag stops further updates until the pointer leaves.
                if (!_tooltipShowing && e.acObject.Attribute("Text") != null && e.acObject.Attribute("Text").Value != null)
                {
                    _toolTip.Location = Cursor.Position;
                    // The tooltip takes its colours from the note's own background and text
                    // colours.
                    _toolTip.BackgroundColor = System.Drawing.ColorTranslator.FromWin32((int)e.acObject.Attribute("BackColor").Value);
                    _toolTip.TextColor = System.Drawing.ColorTranslator.FromWin32((int)e.acObject.Attribute("TextColor").Value);
                    _toolTip.HelpText = e.acObject.Attribute("Text").Value.ToString();
                    
                    _toolTip.Show();
                    _tooltipShowing = true;
                }
            }
            else
            {
                // Leaving the note resets the flag, so the next note is shown fresh.
                _tooltipShowing = false;
                _toolTip.Hide();
            }

            return 1;
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pdfCreator1.DoCommandTool(IacCommandTool.iacToolCut);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pdfCreator1.DoCommandTool(IacCommandTool.iacToolCopyClipboard);
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A field picked by right-click is activated first, so the Ctrl+V keystroke reaches
            // that field.
            if (_lastSelection!= null && _lastSelection.Name != null && _lastSelection.GetObjectType() == IacObjectType.iacField && _requiresActivation)
            {
                _lastSelection.Activate();
                _requiresActivation = false;
            }

            // SendKeys sends to whatever has focus at that moment.
            SendKeys.Send("^V");
        }

        private void alignToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            leftToolStripMenuItem.Checked = false;
            centreToolStripMenuItem.Checked = false;
            rightJustifyToolStripMenuItem.Checked = false;

            // An alignment value other than the three handled here leaves every item unchecked.
            switch ((int)_lastSelection.Attribute("HorzAlign").Value)
            {
                case (int)IacHorzAlign.iacLeftAlign:
                    leftToolStripMenuItem.Checked = true;
                    break;
                case (int)IacHorzAlign.iacCenter:
                    centreToolStripMenuItem.Checked = true;
                    break;
                case (int)IacHorzAlign.iacRightAlign:
                    rightJustifyToolStripMenuItem.Checked = true;
                    break;
            }
        }

        private void leftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _lastSelection.Attribute("HorzAlign").Value = (int)IacHorzAlign.iacLeftAlign;
            // The new alignment is made visible by a replayed click at the right-click point and a
            // refresh.
            RefreshByMouse();
        }

        private void centreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _lastSelection.Attribute("HorzAlign").Value = (int)IacHorzAlign.iacCenter;
            RefreshByMouse();
        }

        private void rightJustifyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _lastSelection.Attribute("HorzAlign").Value = (int)IacHorzAlign.iacRightAlign;
            RefreshByMouse();
        }

        private void formatToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            TextFont tf;

            // The object is looked up again by name to get the instance that currently exists in
            // the document. Without a TextFont, the document's default font is used.
            IacObject aField = pdfCreator1.Document.ObjectByName(_lastSelection.Name);
            IacAttribute tfAttr = aField.Attribute("TextFont");

            if (!tfAttr.IsNullOrEmpty())
            {
                tf = new TextFont(tfAttr.Value.ToString());
            }
            else
            {
                tf = new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString());
            }

            boldToolStripMenuItem.Checked = tf.IsBold;
            italicToolStripMenuItem.Checked = tf.IsItalic;
            underlineToolStripMenuItem.Checked = tf.IsUnderline;
            strikethroughToolStripMenuItem.Checked = tf.IsStrikeThrough;
        }

        private void formatMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            TextFont tf;

            IacObject aField = pdfCreator1.Document.ObjectByName(_lastSelection.Name);
            IacAttribute tfAttr = aField.Attribute("TextFont");

            if (!tfAttr.IsNullOrEmpty())
            {
                tf = new TextFont(tfAttr.Value.ToString());
            }
            else
            {
                tf = new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString());
            }

            // The Tag strings are set on each item in InitializeComponent. An unknown Tag leaves
            // the font as it was.
            switch (mi.Tag.ToString())
            {
                case "Bold":
                    tf.ToggleBold();
                    break;
                case "Italic":
                    tf.ToggleItalic();
                    break;
                case "Underline":
                    tf.ToggleUnderLine();
                    break;
                case "Strikethrough":
                    tf.ToggleIsStrikeThrough();
                    break;
            }

            // The font is written back as a font string, even when the object had no TextFont
            // before.
            aField.Attribute("TextFont").Value = tf.FontString;

            aField.Refresh();

            IacEventArgs changeArgs = new IacEventArgs();
            changeArgs.acObject = aField;

            // Calls the text-change handler directly, so upper-casing, group sync and live
            // annexure rebuilds also follow a format change.
            pdfCreator1_FireObjectTextChange(this, changeArgs);

            _lastSelection = aField;
        }

        private void fontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextFont tf;

            IacObject aField = pdfCreator1.Document.ObjectByName(_lastSelection.Name);
            IacAttribute tfAttr = aField.Attribute("TextFont");

            if (!tfAttr.IsNullOrEmpty())
            {
                tf = new TextFont(tfAttr.Value.ToString());
            }
            else
            {
                tf = new TextFont(PDF.Document.Attribute("DefaultFont").Value.ToString());
            }

            // The dialog opens with the field's current font, or the document default if the field
            // has none.
            FontDialog fd = new FontDialog();
            fd.Font = tf.WinFont;

            if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TextFont newTf = new TextFont(fd.Font);
                aField.Attribute("TextFont").Value = newTf.FontString;
                aField.Refresh();
            }
            fd.Dispose();

            // The text-change handler runs even when the dialog was cancelled.
            IacEventArgs changeArgs = new IacEventArgs();
            changeArgs.acObject = aField;

            pdfCreator1_FireObjectTextChange(this, changeArgs);

            _lastSelection = aField;
        }

        private void contextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //we want to avoid showing the annexure commands on objects which cant be annexed
            //anotherthing we its if we're on an object already and we've just converted it, then we should disable the convert command,
            //but if its a window or somethign and we've converted it back we can actually create an annexure on it

            IacAttribute canAnnexAttr = _lastSelection.Attribute("CanAnnex");

            // Annexure objects can be deleted but not annexed again. Edit is enabled only for
            // covers.
            if (_lastSelection.Name.StartsWith("acCoverAnnex") || _lastSelection.Name.StartsWith("acFieldAnnex"))
            {
                annexuresToolStripMenuItem.Visible = true;
                toolStripSeparatorAnnexure.Visible = true;
                convertAnnexureBackToFieldToolStripMenuItem.Enabled = true;
                convertFieldToAnnexureToolStripMenuItem.Enabled = false;
                
                editAnnexureToolStrip.Enabled = _lastSelection.Name.StartsWith("acCoverAnnex");
            }
            else if (!(bool)canAnnexAttr.GetAttributeOrDefault(false))
            {
                annexuresToolStripMenuItem.Visible = false;
                toolStripSeparatorAnnexure.Visible = false;
            }
            else
            {
                annexuresToolStripMenuItem.Visible = true;
                toolStripSeparatorAnnexure.Visible = true;

                // Adds an Annexed attribute set to false if the object has none. Create is then
                // offered only while the object is not annexed, and Edit and Delete only once it
                // is.
                bool isAnnexed = (bool)_lastSelection.GetAttributeSetDefault("Annexed", IacAttributeType.iacAttrBool, false);

                convertAnnexureBackToFieldToolStripMenuItem.Enabled = isAnnexed;
                editAnnexureToolStrip.Enabled = isAnnexed;
                convertFieldToAnnexureToolStripMenuItem.Enabled = !isAnnexed;
            }
        }

        private void convertFieldToAnnexureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing changes unless the user confirms with OK.
            if (MessageBox.Show("You are about to take the contents of this field and place them on a new Annexure page at the end of the document. Do you wish to continue?", "Create Annexure", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                FieldToAnnexure(_lastSelection);
            }
        }

        private void convertAnnexureBackToFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The annexure fields are removed only after the user confirms.
            if (MessageBox.Show("You are about to take the contents of a previously created Annexure and copy them back to the originating field. The Annexure fields will be deleted.\nDo you wish to continue?", "Delete Annexure", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                AnnexureToField(_lastSelection);
            }
        }

        private void editAnnexureToolStrip_Click(object sender, EventArgs e)
        {
            // Only moves to and selects the annexure's content field for editing.
            EditAnnexure(_lastSelection);
        }

        private void DocumentForm_Load(object sender, EventArgs e)
        {
            _toolTip = new ToolTipForm();
            // As an owned form, the tooltip stays above this window and closes with it.
            this.AddOwnedForm(_toolTip);
        }

        private void DocumentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            // Refresh comes before the Modified check, as in SaveForm.
            pdfCreator1.Document.Refresh();

            // No prompt is shown when the MDI parent itself is closing. Cancel keeps the window
            // open, and No closes it without saving.
            if (pdfCreator1.Document.Modified && e.CloseReason != CloseReason.MdiFormClosing)
            {
                DialogResult dr = MessageBox.Show("Changes have been made to the form, would you like to save them?", "Save Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (dr == DialogResult.Yes)
                {
                    // we need to make sure we show the box before we call this or we can end up with square annexure fields
                    if (_isElawform)
                    {
                        // Live forms are saved with edit colouring hidden and every object locked.
                        ShowEdits(false);
                        LockEdits(true);
                    }
                    
                    SaveForm();
                }
            }
        }

        private void AnnexManager_CreatedAnnexures(object sender, EventArgs e)
        {
            // Regenerated annexures replace objects, so the tab order is built again from the
            // current pages.
            CreateObjectOrder();
        }
    }
}
