namespace Prisarix.Controls.UI
{
    /// <summary>
    /// Marks spans of formatted text with the tags of <see cref="FormatedTextTags"/>.
    /// </summary>
    public static class TextFormater
    {
        /// <summary>
        /// Wraps the text in the bold tags, e.g. "ВА47" gives "&lt;Bold&gt;ВА47&lt;/Bold&gt;".
        /// Null or empty text is returned as it is, with no empty bold span.
        /// </summary>
        public static string MakeTextBold(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return FormatedTextTags.BoldOpen + text + FormatedTextTags.BoldClose;
        }
    }
}
