using Prisarix.OPS.OpsContours;
using Prisarix.OPS.SoundService.Rules;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The noise-level rules of the fire alarm's notification that the notifier checks and the rooms' default sound level
    /// excess rest on: from 65 dBA of noise a room is noisy, which widens the spacing of notifiers, limits voice
    /// notification to 8 m from the listener and takes back the reduced 10 dBA excess of a voice message.
    /// </summary>
    public sealed class NotificationRulesTests
    {
        [Fact]
        public void From_65_dBA_of_noise_the_notifier_spacing_widens_voice_is_limited_to_8_m_and_needs_the_full_excess()
        {
            const FireAlarmNotificationMethod voice = FireAlarmNotificationMethod.VoiceAlarm;
            const FireAlarmNotificationMethod sound = FireAlarmNotificationMethod.SoundAlarm;

            Assert.Equal(10, OpsNotificationRules.GetDefaultSoundLevelExcessDba(voice, 64.9));
            Assert.Equal(15, OpsNotificationRules.GetDefaultSoundLevelExcessDba(voice, 65));
            Assert.Equal(15, OpsNotificationRules.GetDefaultSoundLevelExcessDba(sound, 40));
            Assert.Equal(15, OpsNotificationRules.GetDefaultSoundLevelExcessDba(null, 40));

            Assert.Equal(6000, OpsNotificationRules.GetMaxAdjacentNotifierDistanceMm(64.9));
            Assert.Equal(16000, OpsNotificationRules.GetMaxAdjacentNotifierDistanceMm(65));

            Assert.Equal(8000, OpsNotificationRules.GetMaxListenerDistanceMm(voice, 65));
            Assert.Equal(double.PositiveInfinity, OpsNotificationRules.GetMaxListenerDistanceMm(voice, 64.9));
            Assert.Equal(double.PositiveInfinity, OpsNotificationRules.GetMaxListenerDistanceMm(sound, 80));

            Assert.False(OpsNotificationRules.IsSoundLevelSufficient(0, 0));
            Assert.True(OpsNotificationRules.IsSoundLevelSufficient(75, 75));
        }
    }
}
