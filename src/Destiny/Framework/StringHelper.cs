using System;
namespace Destiny.Framework
{
    public static class StringHelper
    {
        /// <summary>
        /// Splits text at separator into trimmed parts (empty ones kept, so positions hold); null or
        /// empty text (a list saved empty) gives no parts.
        /// </summary>
        public static string[] SplitTrim(this string text, string separator)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new string[0];
            }
            return text.Split(new string[] { separator }, StringSplitOptions.TrimEntries);
        }

        /// <summary>
        /// The text as a number, or defaultValue when it is not one.
        /// </summary>
        public static int SafeToInt(this string text, int defaultValue = 0)
        {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
