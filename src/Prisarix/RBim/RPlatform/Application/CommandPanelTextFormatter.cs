/*
 * String extensions that split command text on spaces into panel lines. Words shorter than
 * MinimalLineLength stay attached to a long word instead of taking a line of their own: the first
 * method joins them forward, the second backward.
 */
using System;

namespace Prisarix.RBim.RPlatform.Application {
    public static class CommandPanelTextFormatter {
        private const int MinimalLineLength = 4;

        /// <summary>
        /// Example: "Load new family" becomes "Load", then "new family" on the next line; trailing
        /// spaces and newline characters are trimmed at the end.
        /// </summary>
        public static string FormatTextForPanel(this string commandText) {
            string[] words = commandText.Split(new[] {' '});
            string result = String.Empty;
            string current = String.Empty;

            foreach (string word in words) {
                if (word.Length < MinimalLineLength) {
                    current += word + " ";
                } else {
                    result += current + word + Environment.NewLine;
                    current = String.Empty;
                }
            }

            result += current;
            result = result.TrimEnd(' ').TrimEnd(Environment.NewLine.ToCharArray());

            return result;
        }

        /// <summary>
        /// Example: "Load to family" becomes "Load to", then "family"; each short word carries the
        /// newline that follows it.
        /// </summary>
        public static string FormatTextWithPreposition(this string commandText) {
            string[] words = commandText.Split(new[] {' '});
            string result = String.Empty;
            string current = String.Empty;

            foreach (string word in words) {
                if (word.Length >= MinimalLineLength) {
                    result += current + word;
                    current = String.Empty;
                } else {
                    current += " " + word + Environment.NewLine;
                }
            }

            result += current;
            result = result.TrimEnd(' ').TrimEnd(Environment.NewLine.ToCharArray());

            return result;
        }
    }
}
