/*
 * Turns text into named values: GetLines splits it into lines, and GetLineValues reads name=value
 * pairs from one line, using a factory to pick each value's type.
 */
using System.Collections.Generic;

namespace Prisarix.Studio.Utils
{
    public class ValueConverter
    {
        public static List<PrsValue> GetLineValues(IValueFactory factory, string sourceStr)
        {
            var result = new List<PrsValue>();
            var set = sourceStr.Split('/');

            if (set.Length == 0)
                return result;

            foreach (var curStr in set)
            {
                // Pieces without '=' or with a blank name are skipped, and the text after the
                // first '=' is kept whole. Example: "a = 1/b=x=y/c" gives a="1" and b="x=y".
                var pos = curStr.IndexOf('=');

                if (pos == -1)
                    continue;

                var name = curStr.Substring(0, pos);
                var valueText = curStr.Substring(pos + 1, curStr.Length - (pos + 1));

                name = name.Trim();
                valueText = valueText.Trim();

                if (string.IsNullOrEmpty(name))
                    continue;

                var val = factory.CreateValue(name);

                // Names the factory does not know, signalled by null, are skipped.
                if (val == null)
                    continue;

                val.SetValue(valueText);
                result.Add(val);
            }

            return result;
        }

        public static List<string> GetLines(string str)
        {
            var texts = str.Split('\n');

            for (int i = 0; i < texts.Length; i++)
            {
                // Removing every carriage return handles CRLF text; a trailing newline still
                // yields a final empty line.
                texts[i] = texts[i].Replace("\r", string.Empty);
            }

            return new List<string>(texts);
        }
    }
}
