using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Reads and writes the tagged texts a table row keeps in its TextList, which is what
    /// LanguageManager translates.
    /// </summary>
    public static class TranslateHelper
    {
        /// <summary>
        /// The text under tag, or an empty string when the row has none.
        /// </summary>
        public static string LoadText(ILanguage source, string tag)
        {
            TagText text = source.TextList.Find(t => t.Tag == tag);
            return text == null ? string.Empty : text.Text;
        }

        /// <summary>
        /// Replaces the text under tag, adding the tag when the row has none.
        /// </summary>
        public static void SaveText(ILanguage source, string tag, string value)
        {
            TagText text = source.TextList.Find(t => t.Tag == tag);
            if (text == null)
            {
                source.TextList.Add(new TagText { Tag = tag, Text = value });
                return;
            }
            text.Text = value;
        }
    }
}
