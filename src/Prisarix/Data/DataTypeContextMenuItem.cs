/*
 * Holds one context menu entry for a data type: its automation id, text, click handler, optional
 * image enum and an enabled flag that defaults to true.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Data
{
    public sealed class DataTypeContextMenuItem
    {
        public DataTypeContextMenuItem(string name, string text, DataTypeContextMenuItemDelegate click)
        {
            // Name, text and click handler must not be null; Image and Enabled can only be set
            // through initializers.
            ThrowIf.Argument.IsNull(name, nameof(name));
            ThrowIf.Argument.IsNull(text, nameof(text));
            ThrowIf.Argument.IsNull(click, nameof(click));
            AutomationId = name;
            Text = text;
            Click = click;
        }

        public string AutomationId { get; }
        public string Text { get; }
        [CanBeNull]
        public System.Enum Image { get; init; }
        public DataTypeContextMenuItemDelegate Click { get; init; }
        public bool Enabled { get; init; } = true;
    }
}
