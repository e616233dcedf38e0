/*
 * Holds a font description as a name, a size, a weight and style flags, and converts it to and
 * from a comma-separated string and a System.Drawing Font. The properties are the only lasting
 * state. Reading FontString or WinFont rebuilds that form from the current properties. Setting
 * FontString parses the string into the properties. Setting WinFont only stores the Font, so
 * BreakFont must run afterwards to copy it into the properties, as the Font constructor does.
 */
using System;
using System.Drawing;
using System.Globalization;
using allavio_Utils;

namespace allaVio.net
{
    public class TextFont
    {
        private string _fontString;
        private Font _winFont;

        #region Properties
        public string FontString
        {
            get {
                MakeStringExtended();
                return _fontString; }
            set { _fontString = value; BreakString(); }
        }
        public Font WinFont
        {
            get
            {
                FontStyle fStyle = FontStyle.Regular;
                if (IsBold)
                    fStyle = fStyle | FontStyle.Bold;
                if (IsItalic)
                    fStyle = fStyle | FontStyle.Italic;
                if (IsUnderline)
                    fStyle = fStyle | FontStyle.Underline;
                if(IsStrikeThrough)
                    fStyle = fStyle | FontStyle.Strikeout;

                // A new Font is built on every read, so property changes show up on the next read.
                _winFont = new Font(Name, (float)Size, fStyle);
                return _winFont;
            }
            set
            {
                _winFont = value;
            }
        }
        public string Name { get; set; }
        public decimal Size { get; set; }
        /// <summary>
        /// "weight=normal" means weight =400 else weight =700. "100" to "900" are used usually. See http://www.w3.org/TR/1998/REC-CSS2-19980512/fonts.html#propdef-font-weight
        /// </summary>
        public int Weight { get; set; }
        /// <summary>
        /// A weight of 400 reads as not bold, while 600 and 700 read as bold.
        /// </summary>
        public bool IsBold
        {
            get
            {
                return Weight > 500;
            }
        }
        public bool IsItalic { get; set; }
        public bool IsUnderline { get; set; }
        public bool IsDunno { get; set; }
        public bool IsStrikeThrough { get; set; }
        #endregion

        public TextFont(string fontString)
        {
            // A null or empty string is rejected here, and other malformed strings fail inside
            // BreakString.
            if (string.IsNullOrEmpty(fontString))
                throw new ArgumentException("Invalid font string passed");
            FontString = fontString;
        }

        public TextFont(Font winFont)
        {
            WinFont = winFont;
            BreakFont();
        }

        public void ToggleItalic()
        {
            IsItalic = !IsItalic;
        }

        public void ToggleUnderLine()
        {
            IsUnderline = !IsUnderline;
        }

        /// <summary>
        /// Any bold weight toggles to 400 and any other weight to 700, so a weight of 600 becomes
        /// 400 rather than coming back later.
        /// </summary>
        public void ToggleBold()
        {
            if (IsBold)
                Weight = 400;
            else
                Weight = 700;
        }

        public void ToggleIsStrikeThrough()
        {
            IsStrikeThrough = !IsStrikeThrough;
        }

        /// <summary>
        /// font to fontstring format is font_name,decimal,weight(400 is equal to normal, 700 is equal to bold),italic,underline
        /// </summary>
        private void BreakString()
        {
            // The string needs at least five fields, and a comma inside the name would shift every
            // later field.
            string[] strArr = _fontString.Split(',');
            Name = strArr[0];
            // The size is read and written with a '.' decimal separator whatever the culture, as a
            // comma would split it in two.
            Size = decimal.Parse(strArr[1], CultureInfo.InvariantCulture);
            Weight = int.Parse(strArr[2]);
            // Only "1" counts as set, so "0", "true" or any other text gives false.
            IsItalic = strArr[3] == "1";
            IsUnderline = strArr[4] == "1";
            // Fields six and seven are optional and default to false, so a five-field string also
            // parses.
            IsDunno = strArr.Length > 5 ? strArr[5] == "1" : false;
            IsStrikeThrough = strArr.Length > 6 ? strArr[6] == "1" : false;
        }

        private void MakeString()
        {
            _fontString = Name + "," + Size.ToString(CultureInfo.InvariantCulture) + "," + Weight.ToString() + "," + (IsItalic ? "1" : "0") + "," + (IsUnderline ? "1" : "0");
        }

        private void BreakFont()
        {
            Name = _winFont.Name;
            Size = (decimal)_winFont.Size;
            // Only the Bold flag is read, so every weight maps to exactly 400 or 700.
            Weight = _winFont.Bold ? 700 : 400;
            IsItalic = _winFont.Italic;
            IsUnderline = _winFont.Underline;
            IsStrikeThrough = _winFont.Strikeout;
            IsDunno = false;
        }

        private void MakeStringExtended()
        {
            // All seven fields are written, so setting FontString to the result restores every
            // flag. For example, Arial at 10.5 with bold and italic gives
            // "Arial,10.5,700,1,0,0,0".
            _fontString = Name + "," + Size.ToString(CultureInfo.InvariantCulture) + "," + Weight.ToString() + "," + (IsItalic ? "1" : "0") + "," + (IsUnderline ? "1" : "0") + "," + (IsDunno ? "1" : "0") + "," + (IsStrikeThrough ? "1" : "0");
        }

    }
}
