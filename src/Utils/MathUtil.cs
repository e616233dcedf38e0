using System;
using System.Drawing;

namespace allavio_Utils
{
    /// <summary>
    /// Conversions between twips (1440 an inch), pixels at the screen's resolution and points.
    /// </summary>
    public static class MathUtil
    {
        private const double TwipsPerInch = 1440;
        private const int TwipsPerPoint = 20;

        /// <summary>
        /// Horizontal pixels.
        /// </summary>
        public static double FromTwips(int twips)
        {
            return TwipsToPixels(twips, MeasureDirection.x);
        }

        public static int ToTwips(double value, MeasurementUnits unit, MeasureDirection direction)
        {
            if (unit == MeasurementUnits.pt)
            {
                // Points do not depend on the screen: 12 pt gives 240 twips.
                return (int)Math.Round(value * TwipsPerPoint);
            }
            // Any other unit is taken as pixels: 96 at 96 dpi gives 1440 twips.
            return (int)Math.Round(value * TwipsPerInch / ScreenDpi(direction));
        }

        internal static double TwipsToPixels(int twips, MeasureDirection direction)
        {
            return twips * ScreenDpi(direction) / TwipsPerInch;
        }

        /// <summary>
        /// Reads the screen's resolution on every call.
        /// </summary>
        internal static float ScreenDpi(MeasureDirection direction)
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return direction == MeasureDirection.x ? g.DpiX : g.DpiY;
            }
        }
    }
}
