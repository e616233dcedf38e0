/*
 * Moves document fields marked for annexing onto pages of their own at the end of the document.
 * The constructor numbers every object whose CanAnnex is true, rebuilds an Annexure from each
 * earlier acFieldAnnexField_ object, and then lays them all out. CreateAnnexures deletes all annex
 * objects and empty pages and then adds, for each annexure, a title, a content field and
 * continuation fields over as many pages as its text needs. It also covers the source field with a
 * rectangle naming the title. Objects are tied to their source only by a name prefix followed by
 * the source's name.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Amyuni.PDFCreator;
using System.Collections;
using System.Windows.Forms;
using System;
using allavio_Utils;

namespace allaVio.net
{
    public class AnnexureManager
    {
        /// <summary>
        /// The order matters: Annexures must exist and BuildAnnexOrders must run before
        /// BuildAnnexList, because AddAnnexure looks up orders. CreateAnnexures then deletes and
        /// rebuilds the very objects BuildAnnexList read.
        /// </summary>
        public AnnexureManager(IacDocument document)
        {
            
            
            this.Document = document;
            // The title font starts from the document's DefaultFont, set to 18 points with bold
            // toggled.
            _annexTitleFont = new TextFont(Document.Attribute("DefaultFont").Value.ToString());
            _annexTitleFont.Size = 18;
            _annexTitleFont.ToggleBold();
                        
            Annexures = new List<Annexure>();
            BuildAnnexOrders();
            BuildAnnexList();
            CreateAnnexures();
            document.CurrentPageNumber = 1;

        }

        #region Annexes

        /// <summary>
        /// Raised at the end of every CreateAnnexures, after Document.Refresh, so it also fires
        /// after each RemoveAnnexure.
        /// </summary>
        public event CreatedAnnexuresDelegate CreatedAnnexures;
        public delegate void CreatedAnnexuresDelegate(object sender, EventArgs e);

        public IacDocument Document { get; private set; }
        public List<Annexure> Annexures { get; set; }

        /// <summary>
        /// An annexure already in the list keeps its order and is not added twice; the sort uses
        /// Annexure's own comparison. Nothing is laid out here; CreateAnnexures must be called for
        /// the pages to change.
        /// </summary>
        public void AddAnnexure(Annexure annex)
        {
           
            if (!Annexures.Contains(annex))
            {
                annex.Order = GetAnnexOrder(annex.Source.Name);
                Annexures.Add(annex);
            }
            Annexures.Sort();
            
            

        }

        /// <summary>
        /// Deletes the cover and, only when the content field still exists, gives the source back
        /// its content, font and alignment and makes it editable. It then rebuilds every remaining
        /// annexure, since the pages of later annexures shift.
        /// </summary>
        public void RemoveAnnexure(Annexure annex)
        {
            IacObject source = annex.Source;
            IacObject cover = Document.ObjectByName("acCoverAnnex_" + source.Name);
            if (source !=null)
            {
                if (cover != null)
                {
                    cover.Delete(false);
                    cover.Dispose();                  

                }

                IacObject annexField = Document.ObjectByName("acFieldAnnexField_" + source.Name);
                IacObject annexTitle = Document.ObjectByName("acFieldAnnexTitle_" + source.Name);
                if (annexField != null)
                {
                    // The font and alignment come from the first content field only; continuation
                    // fields are deleted by ClearAnnexures when CreateAnnexures runs below.
                    source.Attribute("Editable").Value = true;
                    source.Attribute("Value").Value = annex.Content;
                    source.Attribute("TextFont").Value = annexField.Attribute("TextFont").Value;
                    source.Attribute("HorzAlign").Value = annexField.Attribute("HorzAlign").Value;
                    source.Attribute("TextClipping").Value = true;
                    source.Attribute("Annexed").Value = false;
                    annexField.Delete(false);
                    if (annexTitle != null)
                    {
                        annexTitle.Delete(false);
                    }

                    source.Refresh();
                }
                
            }

            Annexures.Remove(annex);          
            
            CreateAnnexures();
        }

        public void RemoveAnnexure(IacObject source)
        {
            // Matches by source name and removes only the first match; an unknown source does
            // nothing.
            Annexure annex = Annexures.Where(a => a.Source.Name == source.Name).FirstOrDefault();
            if (annex != null)
            {
                RemoveAnnexure(annex);
            }
        }

        public void RemoveAnnexure(string sourceName)
        {
            Annexure annex = Annexures.Where(a => a.Source.Name == sourceName).FirstOrDefault();
            if (annex != null)
            {
                RemoveAnnexure(annex);
            }
        }

        

        public Annexure GetAnnexure(String name)
        {
            return Annexures.Where(a => a.Source.Name == name).FirstOrDefault();
        }

        /// <summary>
        /// Every measure here is in twips. pageHeight is the page length less a 1420 top and bottom
        /// margin; for example, a length of 15840 gives 13000.
        /// </summary>
        public void CreateAnnexures()
        {
            
            ClearAnnexures();
            int yPos = 0;
            
            int xPos = 1420;
            // Vertical gap between the title and the content.
            int space = 200;
            int margin = 1420;
            int firstPageHeight = 0;
            int pageHeight = Document.PageLength - (margin + margin);
            if (Annexures.Count > 0)
            {

                // With no annexures no page is added, but clearing, the refresh and the event
                // still happen.
                Document.AddPage(Document.PageCount + 1);
                foreach (Annexure annex in Annexures)
                {
                    IacPage curPage = Document.CurrentPage;
                    // yPos is non-zero once an annexure has been placed, so each annexure after
                    // the first starts on a fresh page.
                    if (yPos > 0)
                    {
                        Document.AddPage(Document.PageCount + 1);
                        curPage = Document.CurrentPage;
                        yPos = 0;
                    }

                    annex.PageCount = 1;
                    // firstPageHeight is the content height that fits on the first page below the title.
                    firstPageHeight= pageHeight - annex.TitleFormat.TextHeight;
                    if (annex.ContentFormat.TextHeight > firstPageHeight)
                    {
                        int textLength = annex.ContentFormat.TextHeight - firstPageHeight;
                        // For example, with pageHeight 13000, title 300 and content 20000,
                        // firstPageHeight is 12700 and the excess is 7300. One pass gives PageCount 2,
                        // leaving -5700. An excess of exactly 0 still adds a page.
                        while (textLength >= 0)
                        {
                            annex.PageCount += 1;
                            textLength -= pageHeight;

                        }

                    }
                                        
                    yPos += margin;
                    
                    
                    IacObject source = annex.Source;
                    // The cover goes on the source's own page, while the title and content go on
                    // the new page.
                    IacPage annPage = Document.GetPage(source.PageNumber);
                    IacObject annTitle = curPage.CreateObject(IacObjectType.acText, "acFieldAnnexTitle_" + source.Name);
                    
                    
                    annTitle.Attribute("TextClipping").Value = true;
                    annTitle.Attribute("TextFont").Value = annex.TitleFormat.TextFont.FontString;
                    annTitle.Attribute("HorzAlign").Value = AlignConverter.FromWindowsAlign(annex.TitleFormat.TextAlign);
                    annTitle.Attribute("Value").Value = annex.Title;
                    annTitle.Attribute("Editable").Value = true;
                    annTitle.Coordinates = new Rectangle(xPos, yPos, annex.TitleFormat.TextWidth, annex.TitleFormat.TextHeight);
                    
                    yPos += annex.TitleFormat.TextHeight + space;


                    IacObject annContent = curPage.CreateObject(IacObjectType.acText, "acFieldAnnexField_" + source.Name);
                    
                    
                    annContent.Attribute("TextClipping").Value = true;
                    annContent.Attribute("TextFont").Value = annex.ContentFormat.TextFont.FontString;
                    annContent.Attribute("HorzAlign").Value = AlignConverter.FromWindowsAlign(annex.ContentFormat.TextAlign);
                    annContent.Attribute("Value").Value = annex.Content.Replace("\r\n", "\r");
                    annContent.Attribute("Editable").Value = true;
                    // The first content field is only firstPageHeight tall, with clipping on; the
                    // rest of the text goes to continuation fields.
                    annContent.Coordinates = new Rectangle(xPos, yPos, annex.ContentFormat.TextWidth, firstPageHeight);

                    // An unshown multiline TextBox of the field's width lays the text out. The
                    // first character of the line that crosses the bottom of the space marks
                    // where the next page's text begins, so a page keeps whole lines only. Its
                    // handle is created first: without one the box answers its last character.
                    TextBox measure = new TextBox();
                    measure.Multiline = true;
                    measure.Width = annex.ContentFormat.TextWidth.ConvertTwipsToPixels(MeasureDirection.x);
                    measure.Height = 5000;
                    measure.Font = annex.ContentFormat.TextFont.WinFont;
                    measure.TextAlign = annex.ContentFormat.TextAlign;
                    measure.CreateControl();
                    
                    measure.Text = annex.Content.Replace("\r\n", "\r").Replace("\r", "\r\n");
                    var pointNo = measure.GetCharIndexFromPosition(new Point(0, firstPageHeight.ConvertTwipsToPixels(MeasureDirection.y)));
                    var oldText = measure.Text;
                    for (int i = 2; i <= annex.PageCount ; i++)
                    {
                        Document.AddPage(Document.PageCount + 1);
                        curPage = Document.CurrentPage;
                        yPos = margin;
                        // pointNo was measured on the text that is still left, so each cut is
                        // taken from that text, and oldText then keeps only what later pages must
                        // hold.
                        string cont = oldText.Substring(pointNo);
                        oldText = cont;
                        IacObject annContinued = curPage.CreateObject(IacObjectType.acText, "acFieldAnnexField_" + source.Name + "_Continued_"+ (i - 1).ToString("000"));
                        annContinued.Attribute("Value").Value = cont.Replace("\r\n", "\r");
                        annContinued.Attribute("TextFont").Value = annex.ContentFormat.TextFont.FontString;
                        annContinued.Attribute("HorzAlign").Value = AlignConverter.FromWindowsAlign(annex.ContentFormat.TextAlign);
                        annContinued.Attribute("Editable").Value = true;
                        // Continuation fields start at the top margin and take the full
                        // pageHeight.
                        annContinued.Coordinates = new Rectangle(xPos, yPos, annex.ContentFormat.TextWidth, pageHeight);
                        
                        measure.Text = cont.Replace("\r\n", "\r").Replace("\r", "\r\n");
                        pointNo = measure.GetCharIndexFromPosition(new Point(0, pageHeight.ConvertTwipsToPixels(MeasureDirection.y)));

                        // Pages keep whole lines only, so text that still runs past the last
                        // counted page takes one more.
                        if (i == annex.PageCount && Utils.GetTextHeight(measure.Text, measure.Font, measure.Width) > pageHeight.ConvertTwipsToPixels(MeasureDirection.y))
                        {
                            annex.PageCount++;
                        }
                    }
                    measure.Dispose();

                    //Clear old annexure fields from schedule pages
                    source.Attribute("Value").Value = "";
                    source.Attribute("Editable").Value = false;
                    // CoveredBy names the rectangle that hides this field; RemoveAnnexure sets
                    // Annexed back to false.
                    source.SetAttribute("Annexed", IacAttributeType.acLogical, true);
                    source.SetAttribute("CoveredBy", IacAttributeType.acText, "acCoverAnnex_" + source.Name);                    

                    // The cover takes the source's exact coordinates, so it hides the emptied
                    // field and shows "See " and the title.
                    IacObject annCover = annPage.CreateObject(IacObjectType.acRectangle, "acCoverAnnex_" + source.Name);
                    annCover.Coordinates = source.Coordinates;
                    annCover.Attribute("Text").Value = "See " + annex.Title;
                    annCover.Attribute("BackColor").Value = ColorTranslator.ToWin32(Color.WhiteSmoke);
                    // Only whether yPos is non-zero matters after this, because the next annexure
                    // starts a new page.
                    yPos+= annex.ContentFormat.TextHeight;
                    


                }
            }

            // The document is refreshed once, after all annexures are placed.
            Document.Refresh();
            if (CreatedAnnexures != null) { CreatedAnnexures(this, EventArgs.Empty); }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Positions count from 0 in page order and then in object order within a page.
        /// Dictionary.Add throws if two such objects share a name.
        /// </summary>
        private void BuildAnnexOrders()
        {
            _annexOrders = new Dictionary<string, int>();
            var i = 0;
            for (int p = 1; p < Document.PageCount + 1; p++)
            {
                IacPage page = Document.GetPage(p);
                ArrayList annObjs = page.Attribute("Objects").Value as ArrayList;
                foreach (object obj in annObjs)
                {
                    IacObject acObj = obj as IacObject;
                    if (acObj != null && acObj.Name != null && !acObj.Attribute("CanAnnex").IsNullOrEmpty() && (bool)acObj.Attribute("CanAnnex").Value)
                    {
                        
                        _annexOrders.Add(acObj.Name, i);
                        i++;
                        
                    }
                }
            }
        }

        /// <summary>
        /// A name that is not found gets 0, the same as the first object.
        /// </summary>
        private int GetAnnexOrder(string name)
        {
            int result = 0;
            if (_annexOrders.ContainsKey(name))
            {
                result = _annexOrders[name];
            }
            return result;
        }

        /// <summary>
        /// Rebuilds annexures from a document laid out earlier by finding each content field, its
        /// source and its title by name. A continuation field yields a name such as X_Continued_001
        /// and is skipped unless objects by that name and with the title prefix both exist.
        /// </summary>
        private void BuildAnnexList()
        {
           
            for (int p = 1; p < Document.PageCount + 1; p++)
            {
                IacPage page = Document.GetPage(p);
                ArrayList annObjs = page.Attribute("Objects").Value as ArrayList;
                foreach (object obj in annObjs)
                {
                    IacObject acObj = obj as IacObject;
                    if (acObj != null && acObj.Name != null && acObj.Name.StartsWith("acFieldAnnexField"))
                    {
                        var annexName = acObj.Name.Substring(18); // trim off the acFieldAnnexField_ part of the name
                        
                        IacObject annexField = Document.ObjectByName(annexName);
                        IacObject annexTitle = Document.ObjectByName("acFieldAnnexTitle_" + annexName);
                        if (annexField != null && annexTitle != null)
                        {
                            Annexure annex = new Annexure(annexField);
                            annex.Title = annexTitle.Attribute("Value").GetAttributeOrDefault("Annex Title").ToString();
                            annex.TitleFormat.TextFont = new TextFont(annexTitle.Attribute("TextFont").Value.ToString());
                            annex.TitleFormat.TextHeight = annexTitle.Coordinates.Height;
                            annex.TitleFormat.TextWidth = annexTitle.Coordinates.Width;
                            annex.TitleFormat.TextAlign = AlignConverter.ToWindowsAlign((IacHorzAlign)annexTitle.Attribute("HorzAlign").Value);

                            // Content is read from Value for a text object and from Text for other
                            // object types.
                            var annexContent = acObj.GetObjectType() == IacObjectType.acText ? acObj.Attribute("Value") : acObj.Attribute("Text");
                            annex.Content = annexContent.GetAttributeOrDefault("Annex Content").ToString();
                            annex.ContentFormat.TextFont = new TextFont(acObj.Attribute("TextFont").Value.ToString());
                            // The content field is one page tall; the content's own height
                            // decides how many pages it takes.
                            annex.ContentFormat.TextWidth = acObj.Coordinates.Width;
                            // The height is worked out again from the text instead of the field's
                            // coordinates, plus 100 twips with at least 1000, the same rule the
                            // form uses on Save.
                            annex.ContentFormat.TextHeight = Math.Max(MathUtil.ToTwips(Utils.GetTextHeight(annex), MeasurementUnits.pt, MeasureDirection.Vertical) + 100, 1000);
                            annex.ContentFormat.TextAlign = AlignConverter.ToWindowsAlign((IacHorzAlign)acObj.Attribute("HorzAlign").Value);

                            // The order lookup needs _annexOrders, which is filled before this
                            // method runs.
                            AddAnnexure(annex);

                           
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every object named with an acFieldAnnex, acCoverAnnex or acAnnexTitle prefix,
        /// including continuation fields, and then deletes any page left with no objects, wherever
        /// it is.
        /// </summary>
        private void ClearAnnexures()
        {

            Document.ActivateObject("");

            for (int p = 1; p < Document.PageCount + 1; p++)
            {
                IacPage page = Document.GetPage(p);
                ArrayList annObjs = page.Attribute("Objects").Value as ArrayList;
                foreach (object obj in annObjs)
                {
                    IacObject acObj = obj as IacObject;
                    if (acObj != null && acObj.Name != null)
                    {

                        if (acObj.Name.StartsWith("acFieldAnnex") || acObj.Name.StartsWith("acCoverAnnex") || acObj.Name.StartsWith("acAnnexTitle"))
                        {
                            acObj.Delete(false);
                        }
                    }

                }
            }
            //And delete empty pages
            for (int p = Document.PageCount; p >= 1; p--)
            {
                // Counting down keeps the numbers of pages still to be checked valid after a
                // deletion.
                IacPage page = Document.GetPage(p);
                if (page.ObjectCount() == 0)
                {
                    page.Delete(false);

                }
            }
        }

       
        #endregion

        private TextFont _annexTitleFont;
        /// <summary>
        /// Maps a source name to its position and is filled once, in the constructor, so an object
        /// that gains CanAnnex later gets order 0.
        /// </summary>
        private Dictionary<string, int> _annexOrders;
    }
}
