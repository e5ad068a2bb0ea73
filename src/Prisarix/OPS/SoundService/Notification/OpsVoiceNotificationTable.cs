/*
 * Table metadata for voice-notification rows. The table attribute ties the table to its own empty
 * pattern-item type, and the field attribute marks the properties that become table fields.
 */
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.SoundService.Notification
{
    [ItemSerializable]
    public sealed class OpsVoiceNotificationPatternTableItem : PatternTableItem
    {
    }

    public sealed class OpsVoiceNotificationTableAttribute : DocSchemaTableAttribute
    {
        public OpsVoiceNotificationTableAttribute() : base()
        {
            PatternTableItemType = typeof(OpsVoiceNotificationPatternTableItem);
        }
    }

    public sealed class OpsVoiceNotificationTableFieldAttribute : ItemAttribute
    {
    }
}
