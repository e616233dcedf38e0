/*
 * Maps left, centre and right one to one in each direction, with anything else falling back to
 * left, so the three Windows values survive a round trip and other PDF alignments come back as
 * iacLeftAlign.
 */
using System.Windows.Forms;
using Amyuni.PDFCreator;

namespace allavio_Utils
{
    /// <summary>
    /// Between the alignment of a Windows text box and the "HorzAlign" of a PDF object.
    /// </summary>
    public static class AlignConverter
    {
        public static IacHorzAlign FromWindowsAlign(HorizontalAlignment align)
        {
            switch (align)
            {
                case HorizontalAlignment.Center:
                    return IacHorzAlign.iacCenter;
                case HorizontalAlignment.Right:
                    return IacHorzAlign.iacRightAlign;
                default:
                    return IacHorzAlign.iacLeftAlign;
            }
        }

        public static HorizontalAlignment ToWindowsAlign(IacHorzAlign align)
        {
            switch (align)
            {
                case IacHorzAlign.iacCenter:
                    return HorizontalAlignment.Center;
                case IacHorzAlign.iacRightAlign:
                    return HorizontalAlignment.Right;
                // Any PDF alignment other than centre and right, including left, comes back as
                // Left.
                default:
                    return HorizontalAlignment.Left;
            }
        }
    }
}
