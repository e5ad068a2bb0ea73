using System.Collections.Generic;
using System.Text;

namespace Prisarix.Utils.StringParsers
{
    /// <summary>
    /// Splits a search request typed by the user into the words to look for. Words are parted by
    /// white space; a phrase in double quotes is one word with its spaces kept. Empty words are
    /// dropped, so an empty or blank request gives no words.
    /// </summary>
    public sealed class SearchRequestParser
    {
        /// <summary>
        /// The words of <paramref name="request"/>, in the order they are written.
        /// </summary>
        public IReadOnlyList<string> Parse(string request)
        {
            var words = new List<string>();
            if (string.IsNullOrEmpty(request))
            {
                return words;
            }

            var word = new StringBuilder();
            var inQuotes = false;
            foreach (var c in request)
            {
                if (c == '"')
                {
                    // A quote closes the word before it and opens or closes a phrase.
                    AddWord(words, word);
                    inQuotes = !inQuotes;
                }
                else if (char.IsWhiteSpace(c) && !inQuotes)
                {
                    AddWord(words, word);
                }
                else
                {
                    word.Append(c);
                }
            }

            // A phrase left open runs to the end of the request.
            AddWord(words, word);
            return words;
        }

        private static void AddWord(List<string> words, StringBuilder word)
        {
            var text = word.ToString().Trim();
            if (text.Length > 0)
            {
                words.Add(text);
            }

            word.Clear();
        }
    }
}
