/*
 * Builds a voice-notification row from a target, rejecting a null target with the shared guard
 * before calling the record's constructor.
 */
using Prisarix.OPS.SoundService.Notification;
using Prisarix.Utils;

namespace Prisarix.OPS.SoundService.Notification
{
    [Component]
    public sealed class OpsVoiceNotificationRecordFactory : IOpsNotificationRecordFactory<OpsVoiceNotificationRecord>
    {
        public OpsVoiceNotificationRecord Create(OpsNotificationTarget target)
        {
            Guard.ThrowIf.Argument.IsNull(target, nameof(target));
            return new(target);
        }
    }
}
