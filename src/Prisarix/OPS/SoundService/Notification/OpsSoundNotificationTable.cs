/*
 * Table metadata for sound-notification rows. The table attribute points the table at its own
 * empty pattern-item type, and the field attribute marks each property that becomes a table field.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.SoundService.Notification
{
    [ItemSerializable]
    public sealed class OpsSoundNotificationPatternTableItem : PatternTableItem
    {
    }

    public sealed class OpsSoundNotificationTableAttribute : DocSchemaTableAttribute
    {
        public OpsSoundNotificationTableAttribute() : base()
        {
            PatternTableItemType = typeof(OpsSoundNotificationPatternTableItem);
        }
    }

    public sealed class OpsSoundNotificationTableFieldAttribute : ItemAttribute
    {
    }
}
