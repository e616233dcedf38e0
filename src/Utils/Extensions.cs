using System;
using Amyuni.PDFCreator;

namespace allavio_Utils
{
    public static class Extensions
    {
        /// <summary>
        /// A value whose text is empty counts as missing, the same as null.
        /// </summary>
        public static bool IsNullOrEmpty(this IacAttribute attribute)
        {
            return attribute == null || attribute.Value == null || attribute.Value.ToString() == "";
        }

        public static object GetAttributeOrDefault(this IacAttribute attribute, object defaultValue)
        {
            // A null attribute is allowed here, because IsNullOrEmpty is an extension method that
            // checks for it.
            return attribute.IsNullOrEmpty() ? defaultValue : attribute.Value;
        }

        /// <summary>
        /// The attribute's value; an object without it gets it, set to the default.
        /// </summary>
        public static object GetAttributeSetDefault(this IacObject obj, string name, IacAttributeType type, object defaultValue)
        {
            IacAttribute attribute = obj.Attribute(name);
            // Only a null value counts as missing, and an empty one is kept. attribute must not be
            // null.
            if (attribute.Value == null)
            {
                obj.SetAttribute(name, type, defaultValue);
                return defaultValue;
            }
            return attribute.Value;
        }

        /// <summary>
        /// Rounds to the nearest pixel. At 96 dpi, 1440 twips gives 96 and 15 twips gives 1.
        /// </summary>
        public static int ConvertTwipsToPixels(this int twips, MeasureDirection direction)
        {
            return (int)Math.Round(MathUtil.TwipsToPixels(twips, direction));
        }
    }
}
