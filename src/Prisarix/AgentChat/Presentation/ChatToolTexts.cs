using System;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    // Every tool's UI display title and run condition, looked
    // up in one place.
    internal static class ChatToolTexts
    {
        /// <summary>
        /// Each title is a function, so the resource text is read at each lookup rather than fixed
        /// once when the class loads.
        /// </summary>
        private static readonly ConstantDictionary<string, Func<string>> Titles =
            new[]
            {
                ("view_attached_image",  (Func<string>)(() => Strings.AttachedImageToolTitle)),
                ("remember",             () => Strings.RememberToolTitle),
                ("forget",               () => Strings.ForgetToolTitle),
                ("search_conversations", () => Strings.SearchConversationsToolTitle),
                ("open_conversation",    () => Strings.OpenConversationToolTitle)
            }.ToConstantDictionary(tool => tool.Item1, tool => tool.Item2);

        // The display title of one of the chat's own tools, or null for a tool of the product,
        // which is shown by its own name.
        public static string? FindTitle(string name)
        {
            ThrowIf.Argument.IsNull(name, nameof(name));

            return Titles.TryGetValue(name, out Func<string> title) ? title() : null;
        }

        // The sentence under the title, or null for a tool that
        // needs no condition and is stated by its title alone.
        public static string? FindCondition(string name)
        {
            ThrowIf.Argument.IsNull(name, nameof(name));

            // The comparison is ordinal and case-sensitive. Any name that differs from
            // "view_attached_image", even only in case, gets null.
            return string.Equals(name, "view_attached_image", StringComparison.Ordinal)
                ? Strings.AttachedImageToolCondition
                : null;
        }
    }
}
