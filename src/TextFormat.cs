using System.Windows.Forms;

namespace allaVio.net
{
    /// <summary>
    /// How an annexure's title or content is laid out: font, alignment and size in twips.
    /// </summary>
    public class TextFormat
    {
        public TextFont TextFont { get; set; }
        public int TextWidth { get; set; }
        public int TextHeight { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
    }
}
