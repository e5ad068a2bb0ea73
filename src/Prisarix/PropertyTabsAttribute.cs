using System;
using Prisarix.Platform.Localization;
using Prisarix.Studio;

namespace Prisarix
{
    /// <summary>
    /// The property's value is shown on a tab of its own in the tabbed property grid, named
    /// <see cref="TabName"/>. With <see cref="Application"/> the tab is shown only in those
    /// applications; with <see cref="ExceptApplication"/> it is hidden in those.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyTabsAttribute : Attribute
    {
        /// <summary>
        /// Name of the tab: a localization key or a text
        /// </summary>
        public object TabName { get; set; }

        /// <summary>
        /// Applications that show the tab; null – all
        /// </summary>
        public ApplicationTypeEnum[] Application { get; set; }

        /// <summary>
        /// Applications that do not show the tab; null – none
        /// </summary>
        public ApplicationTypeEnum[] ExceptApplication { get; set; }

        /// <summary>
        /// The localized name of the tab; the grid groups tabs by it.
        /// </summary>
        public override string ToString() => LocalizationManager.Localize(TabName);
    }

    /// <summary>
    /// The property is a collection of items, each shown on a tab named by its text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyTabsCollectionAttribute : PropertyTabsAttribute
    {
    }
}
