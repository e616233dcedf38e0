using System.Drawing;

namespace allaVio.net.Properties
{
    /// <summary>
    /// The menu images, embedded in the assembly as PNG files (Properties\*.png). The art is
    /// missing, so each is a blank placeholder of its size.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap AlignTextLeft16 { get { return GetBitmap("AlignTextLeft16"); } }
        internal static Bitmap AlignTextCenter16 { get { return GetBitmap("AlignTextCenter16"); } }
        internal static Bitmap AlignTextRight16 { get { return GetBitmap("AlignTextRight16"); } }
        internal static Bitmap cut_clipboard_32 { get { return GetBitmap("cut_clipboard_32"); } }
        internal static Bitmap copy_clipboard_32 { get { return GetBitmap("copy_clipboard_32"); } }
        internal static Bitmap paste_clipboard_32 { get { return GetBitmap("paste_clipboard_32"); } }
        internal static Bitmap Bold16 { get { return GetBitmap("Bold16"); } }
        internal static Bitmap Italic16 { get { return GetBitmap("Italic16"); } }
        internal static Bitmap Underline16 { get { return GetBitmap("Underline16"); } }
        internal static Bitmap Strikethrough16 { get { return GetBitmap("Strikethrough16"); } }

        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("allaVio.net.Properties." + name + ".png"));
        }
    }
}
