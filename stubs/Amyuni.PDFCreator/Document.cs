// Stand-in for the Amyuni PDF Creator control: the document model (document, pages, objects and
// their attributes) and its own plain XML file format. Units are twips, 1440 an inch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Amyuni.PDFCreator
{
    public class IacAttribute
    {
        private readonly Func<object> _get;
        private readonly Action<object> _set;

        internal IacAttribute(Func<object> get, Action<object> set)
        {
            _get = get;
            _set = set;
        }

        // Null when the owner has no such attribute; setting it creates it.
        public object Value
        {
            get { return _get(); }
            set { _set(value); }
        }
    }

    // Named values of a document, page or object: names are case-insensitive, values are bool,
    // int or string (an enum is kept as its int).
    internal class AttributeSet
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal IacDocument Document { get; set; }

        internal IEnumerable<KeyValuePair<string, object>> Items
        {
            get { return _values; }
        }

        internal object Get(string name)
        {
            object value;
            return name != null && _values.TryGetValue(name, out value) ? value : null;
        }

        internal void Set(string name, object value)
        {
            value = Normalize(value);
            if (Equals(Get(name), value))
            {
                return;
            }
            if (value == null)
            {
                _values.Remove(name);
            }
            else
            {
                _values[name] = value;
            }
            Document?.Changed();
        }

        internal void Init(string name, object value)
        {
            _values[name] = Normalize(value);
        }

        internal IacAttribute Attribute(string name)
        {
            return new IacAttribute(() => Get(name), value => Set(name, value));
        }

        private static object Normalize(object value)
        {
            if (value == null || value is bool || value is int || value is string)
            {
                return value;
            }
            IConvertible convertible = value as IConvertible;
            TypeCode code = convertible == null ? TypeCode.Object : convertible.GetTypeCode();
            if (value is Enum || (code >= TypeCode.SByte && code <= TypeCode.Decimal))
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }
    }

    public class IacDocument
    {
        internal const int LetterWidth = 12240;
        internal const int LetterLength = 15840;

        private readonly PDFCreator _owner;  // the view, never null
        private AttributeSet _attributes;
        private List<IacPage> _pages;
        private int _currentPage;
        private int _pageWidth;
        private int _pageLength;
        private int _zoom = 100;

        internal IacDocument(PDFCreator owner)
        {
            _owner = owner;
            _attributes = NewAttributes();
            _pageWidth = LetterWidth;
            _pageLength = LetterLength;
            _pages = new List<IacPage> { new IacPage(this, _pageWidth, _pageLength) };
            _currentPage = 1;
            ReportState = IacReportState.iacReportBrowse;
        }

        public bool Modified { get; set; }
        public IacReportState ReportState { get; set; }
        public int PageCount { get { return _pages.Count; } }
        public int PageWidth { get { return _pageWidth; } }
        public int PageLength { get { return _pageLength; } }

        public IacPage CurrentPage
        {
            get { return _currentPage > 0 ? _pages[_currentPage - 1] : null; }
        }

        public int CurrentPageNumber
        {
            get { return _currentPage; }
            set { SetCurrentPage(value); }
        }

        // In percent.
        public int ZoomFactor
        {
            get { return _zoom; }
            set
            {
                int zoom = Math.Max(10, Math.Min(1000, value));
                if (zoom != _zoom)
                {
                    _owner.CloseEditor(true);
                    _zoom = zoom;
                    Notify(true);
                }
            }
        }

        internal IList<IacPage> Pages { get { return _pages; } }
        internal PDFCreator Owner { get { return _owner; } }

        public IacAttribute Attribute(string name)
        {
            return _attributes.Attribute(name);
        }

        public IacAttribute AttributeByName(string name)
        {
            return _attributes.Attribute(name);
        }

        public IacPage GetPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > _pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageNumber");
            }
            return _pages[pageNumber - 1];
        }

        // Inserts a blank page at pageNumber and makes it the current page.
        public void AddPage(int pageNumber)
        {
            int index = Math.Max(0, Math.Min(_pages.Count, pageNumber - 1));
            _pages.Insert(index, new IacPage(this, _pageWidth, _pageLength));
            Changed();
            _currentPage = 0;
            SetCurrentPage(index + 1);
        }

        public IacObject ObjectByName(string name)
        {
            return _pages.SelectMany(p => p.Objects).FirstOrDefault(o => o.Name == name);
        }

        public void ActivateObject(string name)
        {
            IacObject obj = string.IsNullOrEmpty(name) ? null : ObjectByName(name);
            if (obj == null)
            {
                _owner.CloseEditor(true);
            }
            else
            {
                _owner.Activate(obj, false);
            }
        }

        public void SelectAllObjects(bool select)
        {
            foreach (IacObject obj in _pages.SelectMany(p => p.Objects))
            {
                obj.Selected = select;
            }
        }

        public void DoCommandTool(IacCommandTool tool)
        {
            if (tool != IacCommandTool.iacToolSendToBack)
            {
                _owner.DoCommandTool(tool);
                return;
            }
            foreach (IacPage page in _pages)
            {
                List<IacObject> selected = page.Objects.Where(o => o.Selected).ToList();
                if (selected.Count > 0 && selected.Count < page.Objects.Count)
                {
                    page.Objects.RemoveAll(o => o.Selected);
                    page.Objects.InsertRange(0, selected);
                    Changed();
                }
            }
        }

        // Commits an editor whose text was changed, repaints and raises FireRefresh.
        public void Refresh()
        {
            _owner.CommitChangedEditor();
            Notify(true);
        }

        public void OpenEx(Stream stream, string password)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CloseInput = false;
            settings.CheckCharacters = false;
            settings.DtdProcessing = DtdProcessing.Prohibit;
            XElement root;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                root = XDocument.Load(reader).Root;
            }
            if (root.Name != "LfxDocument")
            {
                throw new InvalidDataException("The stream does not hold a document.");
            }

            // The whole model is read before it replaces the current one, so a bad file leaves
            // the document as it was.
            AttributeSet attributes = NewAttributes();
            ReadAttributes(root, attributes);
            int pageWidth = ReadInt(root, "pageWidth", LetterWidth);
            int pageLength = ReadInt(root, "pageLength", LetterLength);
            List<IacPage> pages = new List<IacPage>();
            foreach (XElement pageElement in root.Elements("Page"))
            {
                IacPage page = new IacPage(this, pageWidth, pageLength);
                ReadAttributes(pageElement, page.Attributes);
                foreach (XElement objElement in pageElement.Elements("Object"))
                {
                    IacObjectType type;
                    string typeName = (string)objElement.Attribute("type");
                    if (!Enum.TryParse(typeName, out type) || !Enum.IsDefined(typeof(IacObjectType), typeName))
                    {
                        throw new InvalidDataException("Unknown object type: " + typeName);
                    }
                    IacObject obj = new IacObject(this, page, type, (string)objElement.Attribute("name") ?? "");
                    obj.SetCoordinates(new Rectangle(ReadInt(objElement, "left", 0), ReadInt(objElement, "top", 0),
                        ReadInt(objElement, "width", 0), ReadInt(objElement, "height", 0)));
                    ReadAttributes(objElement, obj.Attributes);
                    page.Objects.Add(obj);
                }
                pages.Add(page);
            }

            _owner.CloseEditor(false);
            _attributes = attributes;
            _pageWidth = pageWidth;
            _pageLength = pageLength;
            _pages = pages;
            _currentPage = pages.Count > 0 ? 1 : 0;
            Modified = false;
            _owner.PageShown();
        }

        // Writes the whole document at the stream's position; the stream stays open.
        public void Save(Stream stream, IacFileSaveOption option)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.CloseOutput = false;
            settings.CheckCharacters = false;
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteComment(" Stand-in for the Amyuni PDF Creator control: a document in the stand-in's own plain XML format. ");
                writer.WriteStartElement("LfxDocument");
                writer.WriteAttributeString("format", "1");
                writer.WriteAttributeString("pageWidth", XmlConvert.ToString(_pageWidth));
                writer.WriteAttributeString("pageLength", XmlConvert.ToString(_pageLength));
                WriteAttributes(writer, _attributes);
                for (int i = 0; i < _pages.Count; i++)
                {
                    writer.WriteStartElement("Page");
                    WriteAttributes(writer, _pages[i].Attributes);
                    foreach (IacObject obj in _pages[i].Objects)
                    {
                        writer.WriteStartElement("Object");
                        writer.WriteAttributeString("name", obj.Name);
                        writer.WriteAttributeString("type", obj.GetObjectType().ToString());
                        writer.WriteAttributeString("left", XmlConvert.ToString(obj.Coordinates.Left));
                        writer.WriteAttributeString("top", XmlConvert.ToString(obj.Coordinates.Top));
                        writer.WriteAttributeString("width", XmlConvert.ToString(obj.Coordinates.Width));
                        writer.WriteAttributeString("height", XmlConvert.ToString(obj.Coordinates.Height));
                        WriteAttributes(writer, obj.Attributes);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.Flush();
                    RaiseProgress(i + 1);
                }
                writer.WriteEndElement();
            }
            stream.Flush();
        }

        // No printer here: each page is drawn into a PNG file in $PRINT_DIR (else the temp
        // folder), and the files' paths are written to standard output.
        public void Print(string printer, bool prompt)
        {
            _owner.CloseEditor(true);
            string folder = Environment.GetEnvironmentVariable("PRINT_DIR");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetTempPath();
            }
            Directory.CreateDirectory(folder);
            string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture);
            for (int i = 0; i < _pages.Count; i++)
            {
                IacPage page = _pages[i];
                float scale = 96f / 1440f;
                using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(page.Width * scale)), Math.Max(1, (int)Math.Ceiling(page.Length * scale))))
                {
                    bitmap.SetResolution(96, 96);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        PageRenderer.Draw(g, page, scale, false);
                    }
                    string path = Path.Combine(folder, "print-" + stamp + "-page" + (i + 1).ToString(CultureInfo.InvariantCulture) + ".png");
                    bitmap.Save(path, ImageFormat.Png);
                    Console.Out.WriteLine(path);
                    Console.Out.Flush();
                }
                RaiseProgress(i + 1);
            }
        }

        internal object Get(string name)
        {
            return _attributes.Get(name);
        }

        internal void Changed()
        {
            Modified = true;
            Notify(false);
        }

        // Repaints the view, and with raise also raises FireRefresh.
        internal void Notify(bool raise)
        {
            _owner.Repaint(raise);
        }

        internal void SetCurrentPage(int pageNumber)
        {
            if (Clamp(pageNumber) == _currentPage)
            {
                return;
            }
            _owner.CloseEditor(true);
            _currentPage = Clamp(pageNumber);
            _owner.PageShown();
            Notify(true);
        }

        internal void RemovePage(IacPage page)
        {
            int index = _pages.IndexOf(page);
            if (index < 0)
            {
                return;
            }
            _owner.CloseEditorOn(page);
            _pages.RemoveAt(index);
            if (_currentPage > index + 1 || _currentPage > _pages.Count)
            {
                _currentPage--;
            }
            Changed();
        }

        private int Clamp(int pageNumber)
        {
            return Math.Max(Math.Min(1, _pages.Count), Math.Min(_pages.Count, pageNumber));
        }

        private void RaiseProgress(int step)
        {
            _owner.RaiseProgress(_pages.Count, step);
        }

        private AttributeSet NewAttributes()
        {
            AttributeSet attributes = new AttributeSet { Document = this };
            attributes.Init("DefaultFont", "Arial,10,400,0,0");
            attributes.Init("EditBackColor", -1);
            attributes.Init("UseSystemFonts", true);
            return attributes;
        }

        // <a n="name" t="bool|int|string" v="value"/>, one per attribute.
        private static void ReadAttributes(XElement element, AttributeSet attributes)
        {
            foreach (XElement a in element.Elements("a"))
            {
                string name = (string)a.Attribute("n");
                string text = (string)a.Attribute("v");
                if (string.IsNullOrEmpty(name) || text == null)
                {
                    throw new InvalidDataException("An attribute has no name or value.");
                }
                switch ((string)a.Attribute("t"))
                {
                    case "bool":
                        attributes.Init(name, XmlConvert.ToBoolean(text));
                        break;
                    case "int":
                        attributes.Init(name, XmlConvert.ToInt32(text));
                        break;
                    case "string":
                        attributes.Init(name, text);
                        break;
                    default:
                        throw new InvalidDataException("Attribute " + name + " has no known type.");
                }
            }
        }

        private static void WriteAttributes(XmlWriter writer, AttributeSet attributes)
        {
            foreach (KeyValuePair<string, object> item in attributes.Items)
            {
                writer.WriteStartElement("a");
                writer.WriteAttributeString("n", item.Key);
                if (item.Value is bool)
                {
                    writer.WriteAttributeString("t", "bool");
                    writer.WriteAttributeString("v", XmlConvert.ToString((bool)item.Value));
                }
                else if (item.Value is int)
                {
                    writer.WriteAttributeString("t", "int");
                    writer.WriteAttributeString("v", XmlConvert.ToString((int)item.Value));
                }
                else
                {
                    writer.WriteAttributeString("t", "string");
                    writer.WriteAttributeString("v", item.Value.ToString());
                }
                writer.WriteEndElement();
            }
        }

        private static int ReadInt(XElement element, string name, int fallback)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? fallback : XmlConvert.ToInt32(attribute.Value);
        }
    }

    public class IacPage
    {
        private readonly IacDocument _document;

        internal IacPage(IacDocument document, int width, int length)
        {
            _document = document;
            Objects = new List<IacObject>();
            Attributes = new AttributeSet { Document = document };
            Attributes.Init("Width", width);
            Attributes.Init("Length", length);
        }

        // In drawing order, the last on top.
        internal List<IacObject> Objects { get; private set; }
        internal AttributeSet Attributes { get; private set; }
        internal IacDocument Document { get { return _document; } }

        internal int Width
        {
            get { return Attributes.Get("Width") is int ? (int)Attributes.Get("Width") : _document.PageWidth; }
        }

        internal int Length
        {
            get { return Attributes.Get("Length") is int ? (int)Attributes.Get("Length") : _document.PageLength; }
        }

        // "Objects" reads as a new ArrayList of the page's objects; "Width" and "Length" are the
        // page size in twips.
        public IacAttribute Attribute(string name)
        {
            if (string.Equals(name, "Objects", StringComparison.OrdinalIgnoreCase))
            {
                return new IacAttribute(() => new ArrayList(Objects), value => { });
            }
            return Attributes.Attribute(name);
        }

        public IacAttribute AttributeByName(string name)
        {
            return Attribute(name);
        }

        public IacObject CreateObject(IacObjectType type, string name)
        {
            IacObject obj = new IacObject(_document, this, type, name);
            Objects.Add(obj);
            _document.Changed();
            return obj;
        }

        public int ObjectCount()
        {
            return Objects.Count;
        }

        public void Delete(bool refresh)
        {
            _document.RemovePage(this);
        }
    }

    public class IacObject
    {
        private readonly IacObjectType _type;
        private readonly string _name;
        private readonly IacDocument _document;
        private Rectangle _coordinates;
        private bool _selected;

        internal IacObject(IacDocument document, IacPage page, IacObjectType type, string name)
        {
            _document = document;
            _type = type;
            _name = name;
            Page = page;
            Attributes = new AttributeSet { Document = document };
            Attributes.Init("Visible", true);
            if (type == IacObjectType.acText || type == IacObjectType.iacField || type == IacObjectType.iacFiller)
            {
                Attributes.Init("HorzAlign", (int)IacHorzAlign.iacLeftAlign);
            }
            if (type == IacObjectType.iacFiller)
            {
                Attributes.Init("Values", "");
            }
        }

        internal IacPage Page { get; private set; }
        internal AttributeSet Attributes { get; private set; }

        public string Name { get { return _name; } }

        // In twips on the page.
        public Rectangle Coordinates
        {
            get { return _coordinates; }
            set
            {
                if (value != _coordinates)
                {
                    _coordinates = value;
                    if (Page != null)
                    {
                        _document.Changed();
                    }
                }
            }
        }

        // The number of the page that holds the object; 0 once it is deleted.
        public int PageNumber
        {
            get { return Page == null ? 0 : _document.Pages.IndexOf(Page) + 1; }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                _document.Notify(false);
            }
        }

        public IacAttribute Attribute(string name)
        {
            return Attributes.Attribute(name);
        }

        public void SetAttribute(string name, IacAttributeType type, object value)
        {
            if (type == IacAttributeType.acLogical || type == IacAttributeType.iacAttrBool)
            {
                Attributes.Set(name, Convert.ToBoolean(value, CultureInfo.InvariantCulture));
            }
            else
            {
                Attributes.Set(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        public IacObjectType GetObjectType()
        {
            return _type;
        }

        public void Delete(bool refresh)
        {
            if (Page == null)
            {
                return;
            }
            _document.Owner.CloseEditorOn(this);
            Page.Objects.Remove(this);
            Page = null;
            Attributes.Document = null;
            _selected = false;
            _document.Changed();
        }

        public void Dispose()
        {
        }

        public void Refresh()
        {
            _document.Notify(false);
        }

        public void ScrollIntoView()
        {
            _document.Owner.ScrollIntoView(this);
        }

        public void Activate()
        {
            _document.Owner.Activate(this, false);
        }

        internal object Get(string name)
        {
            return Attributes.Get(name);
        }

        internal void SetCoordinates(Rectangle coordinates)
        {
            _coordinates = coordinates;
        }
    }
}
