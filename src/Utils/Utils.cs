using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Amyuni.PDFCreator;
using allaVio.net;

namespace allavio_Utils
{
    public static class Utils
    {
        private const string ContinuedMark = "_Continued_";

        /// <summary>
        /// The annexed field's name inside an annex object's name: "acFieldAnnexField_Rent",
        /// "acFieldAnnexTitle_Rent", "acCoverAnnex_Rent" and
        /// "acFieldAnnexField_Rent_Continued_002" all give "Rent".
        /// </summary>
        public static string SourceNameFromFieldName(string name)
        {
            string sourceName = name.Substring(name.IndexOf('_') + 1);
            int continued = sourceName.LastIndexOf(ContinuedMark);
            return continued < 0 ? sourceName : sourceName.Substring(0, continued);
        }

        /// <summary>
        /// The whole content of an annexure after one of its content fields was edited in place:
        /// the part of each earlier content field that fits in its box, then the edited field's
        /// whole value. CreateAnnexures puts the full remaining text into every field, so only
        /// the part that shows is taken from the earlier ones.
        /// </summary>
        public static string RebuildContent(IacDocument doc, IacObject annexField)
        {
            string mainName = "acFieldAnnexField_" + SourceNameFromFieldName(annexField.Name);
            StringBuilder content = new StringBuilder();

            for (int i = 0; ; i++)
            {
                string name = i == 0 ? mainName : mainName + ContinuedMark + i.ToString("000");
                IacObject field = name == annexField.Name ? annexField : doc.ObjectByName(name);
                if (field == null || field == annexField)
                {
                    break;
                }
                content.Append(VisibleText(field));
            }

            content.Append(annexField.Attribute("Value").GetAttributeOrDefault("").ToString().Replace("\r\n", "\r"));
            return content.ToString().Replace("\r\n", "\r");
        }

        /// <summary>
        /// The content's height in points at its format's width and font, with text box wrapping.
        /// </summary>
        public static double GetTextHeight(Annexure annex)
        {
            int width = annex.ContentFormat.TextWidth.ConvertTwipsToPixels(MeasureDirection.x);
            string text = annex.Content.Replace("\r\n", "\r").Replace("\r", "\r\n");
            int height = GetTextHeight(text, annex.ContentFormat.TextFont.WinFont, width);
            return height * 72.0 / MathUtil.ScreenDpi(MeasureDirection.y);
        }

        /// <summary>
        /// The text's height in pixels as a multi-line TextBox of this width lays it out, the way
        /// CreateAnnexures finds its page breaks: from the box's top to the last line's bottom.
        /// </summary>
        public static int GetTextHeight(string text, Font font, int width)
        {
            using (TextBox measure = new TextBox())
            {
                measure.Multiline = true;
                measure.Width = width;
                measure.Height = 5000;
                measure.Font = font;
                measure.CreateControl();
                // A character on a line of its own after the text stands where the text ends.
                measure.Text = text + "\r\n.";
                return measure.GetPositionFromCharIndex(measure.Text.Length - 1).Y;
            }
        }

        // The text of the lines that fit whole in the field's box, found the way CreateAnnexures
        // finds a page break.
        private static string VisibleText(IacObject field)
        {
            string text = field.Attribute("Value").GetAttributeOrDefault("").ToString().Replace("\r\n", "\r").Replace("\r", "\r\n");
            Rectangle box = field.Coordinates;

            using (TextBox measure = new TextBox())
            {
                measure.Multiline = true;
                measure.Width = box.Width.ConvertTwipsToPixels(MeasureDirection.x);
                measure.Height = 5000;
                measure.Font = new TextFont(field.Attribute("TextFont").Value.ToString()).WinFont;
                measure.CreateControl();
                measure.Text = text;
                int end = measure.GetCharIndexFromPosition(new Point(0, box.Height.ConvertTwipsToPixels(MeasureDirection.y)));
                return text.Substring(0, end);
            }
        }
    }
}
