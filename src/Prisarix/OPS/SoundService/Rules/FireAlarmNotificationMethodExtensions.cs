using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Module.SoundMap;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.SoundService.Rules;

/// <summary>
/// Проверяет область применения сигнала оповещения.
/// </summary>
public static class FireAlarmNotificationMethodExtensions
{
    /// <summary>
    /// Проверяет, подходит ли тип сигнала для указанного способа оповещения в контуре.
    /// </summary>
    public static bool Accepts(this FireAlarmNotificationMethod method, OpsNotifierTypeEnum notifierType)
    {
        // Only SoundAlarm and VoiceAlarm map to notifier types; any other method, including values
        // added later, rejects every notifier type.
        return method switch
        {
            FireAlarmNotificationMethod.SoundAlarm =>
                notifierType is OpsNotifierTypeEnum.SoundEvacuationAlarm or OpsNotifierTypeEnum.HighLevelSound,
            FireAlarmNotificationMethod.VoiceAlarm =>
                notifierType is OpsNotifierTypeEnum.VoiceWarning,
            _ => false
        };
    }

    /// <summary>
    /// Проверяет, может ли источник звука участвовать в указанном способе оповещения.
    /// </summary>
    public static bool Accepts(this FireAlarmNotificationMethod method, IOpsSoundEmitter soundEmitter)
    {
        // Null is rejected up front so the pattern switch below never has to treat a missing
        // emitter as "not accepted".
        Guard.ThrowIf.Argument.IsNull(soundEmitter);

        // Secondary emitters pass for every method; a notifier whose Db is null, or any other
        // emitter kind, is rejected.
        return soundEmitter switch
        {
            IOpsSecondarySoundEmitter => true,
            IOpsNotifier { Db: { } notifier } => method.Accepts(notifier.NotifierType),
            _ => false
        };
    }
}
