/*
 * Splits a mask into literal parts and value parts marked by a prefix and suffix, in order of
 * appearance. Tag lets callers attach data to a part.
 */
using System.Collections.Generic;

namespace Prisarix.Studio.Utils
{
    public sealed class MaskPart
    {
        private MaskPart(string part, bool isValue)
        {
            Part = part;
            IsValue = isValue;
        }

        public string Part { get; }

        public bool IsValue { get; }

        public object Tag { get; set; }

        public static List<MaskPart> ParseMask(string mask, string prefix, string suffix)
        {
            List<MaskPart> maskParts = new List<MaskPart>();
            var curMask = mask;

            while (!string.IsNullOrEmpty(curMask))
            {
                int pos = curMask.IndexOf(prefix);

                if (pos == -1)
                {
                    maskParts.Add(new MaskPart(curMask, false)); break;
                }

                if (pos != 0)
                    maskParts.Add(new MaskPart(curMask.Substring(0, pos), false));

                if (pos + 1 >= curMask.Length)
                    return maskParts;

                // Only one character is skipped after each delimiter. Example with '{' and '}':
                // "ab{x}c{y}" gives "ab", value "x", "c", value "y".
                curMask = curMask.Substring(pos + 1, curMask.Length - pos - 1);

                pos = curMask.IndexOf(suffix);

                // An unclosed value ends the parse and drops the rest; an empty value "{}" adds no
                // part.
                if (pos == -1)
                    return maskParts;

                if (pos != 0)
                    maskParts.Add(new MaskPart(curMask.Substring(0, pos), true));

                curMask = curMask.Substring(pos + 1, curMask.Length - pos - 1);
            }

            return maskParts;
        }
    }
}
