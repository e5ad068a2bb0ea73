/*
 * Declares how notification records are produced: a builder collects targets from a net for one
 * notification method, a factory turns a target into a record, and a service returns sound, voice
 * or generic record lists.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.OpsContours;

namespace Prisarix.OPS.SoundService.Notification;

public enum ContourKind
{
    Zone,
    Room,
}

public interface IOpsNotificationTargetBuilder
{
    IReadOnlyList<OpsNotificationTarget> CollectTargets(IAcadNet net, FireAlarmNotificationMethod method);
}

/// <summary>
/// TRecord is covariant (out), so a factory of a derived record type can stand where a factory of
/// its base type is expected.
/// </summary>
public interface IOpsNotificationRecordFactory<out TRecord>
{
    TRecord Create(OpsNotificationTarget target);
}

public interface IOpsNotificationRecordService
{
    List<OpsSoundNotificationRecord> GetSoundRecords(IAcadNet net);
    List<OpsVoiceNotificationRecord> GetVoiceRecords(IAcadNet net);
    List<TRecord> GetRecords<TRecord>(IAcadNet net, FireAlarmNotificationMethod method,
        IOpsNotificationRecordFactory<TRecord> factory);
}
