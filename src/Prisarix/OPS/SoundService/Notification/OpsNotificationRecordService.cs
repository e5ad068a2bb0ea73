/*
 * Builds sorted notification record lists for a net. For one alarm method it gathers targets from
 * every injected target builder, sorts them with Compare and turns each target into a record
 * through the given factory. GetSoundRecords and GetVoiceRecords each pair a fixed method with its
 * factory and delegate to GetRecords. The output order depends only on Compare, not on the order
 * of the builders.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Prisarix.Utils;

namespace Prisarix.OPS.SoundService.Notification;

/// <summary>
/// Реализация составления записей оповещения.
/// </summary>
[Component]
public sealed class OpsNotificationRecordService : IOpsNotificationRecordService
{
    /// <summary>
    /// Builders are asked in this list's order on every call; their results are simply
    /// concatenated.
    /// </summary>
    private readonly IReadOnlyList<IOpsNotificationTargetBuilder> _targetBuilders;
    private readonly IOpsNotificationRecordFactory<OpsSoundNotificationRecord> _soundRecordFactory;
    private readonly IOpsNotificationRecordFactory<OpsVoiceNotificationRecord> _voiceRecordFactory;

    public OpsNotificationRecordService(
        IEnumerable<IOpsNotificationTargetBuilder> targetBuilders,
        IOpsNotificationRecordFactory<OpsSoundNotificationRecord> soundRecordFactory,
        IOpsNotificationRecordFactory<OpsVoiceNotificationRecord> voiceRecordFactory)
    {
        Guard.ThrowIf.Argument.IsNull(targetBuilders);
        Guard.ThrowIf.Argument.IsNull(soundRecordFactory);
        Guard.ThrowIf.Argument.IsNull(voiceRecordFactory);

        // ToList enumerates the injected sequence once, so later calls never re-enumerate it.
        _targetBuilders = targetBuilders.ToList();
        _soundRecordFactory = soundRecordFactory;
        _voiceRecordFactory = voiceRecordFactory;
    }

    /// <inheritdoc />
    public List<OpsSoundNotificationRecord> GetSoundRecords(IAcadNet net)
    {
        return GetRecords(
            net,
            FireAlarmNotificationMethod.SoundAlarm,
            _soundRecordFactory);
    }

    /// <inheritdoc />
    public List<OpsVoiceNotificationRecord> GetVoiceRecords(IAcadNet net)
    {
        return GetRecords(
            net,
            FireAlarmNotificationMethod.VoiceAlarm,
            _voiceRecordFactory);
    }

    /// <inheritdoc />
    public List<TRecord> GetRecords<TRecord>(
        IAcadNet net,
        FireAlarmNotificationMethod method,
        IOpsNotificationRecordFactory<TRecord> factory)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(factory);

        // Targets from all builders are merged as they are; the same object reported by two
        // builders appears twice.
        var targets = CollectTargets(net, method);
        // Sorting happens before records are created so that record order follows the sort keys.
        // List.Sort is unstable, so targets equal on all four keys may come out in either order.
        targets.Sort(Compare);

        // The capacity is preset because exactly one record is created per target.
        var result = new List<TRecord>(targets.Count);

        foreach (var target in targets)
        {
            result.Add(factory.Create(target));
        }

        return result;
    }

    private List<OpsNotificationTarget> CollectTargets(
        IAcadNet net,
        FireAlarmNotificationMethod method)
    {
        var targets = new List<OpsNotificationTarget>();

        foreach (var builder in _targetBuilders)
        {
            targets.AddRange(builder.CollectTargets(net, method));
        }

        return targets;
    }

    /// <summary>
    /// The keys are the numeric ContourKind value, then the undefined-location flag (false sorts
    /// before true, so defined locations come first), then LocationName, then ObjectName, the last
    /// two compared with StringNumberCompareHelper. Example: two rooms of the same kind where only
    /// one has HasUndefinedLocation true; the defined one sorts first regardless of the names.
    /// </summary>
    private static int Compare(
        OpsNotificationTarget x,
        OpsNotificationTarget y)
    {
        var result = ((int)x.ContourKind).CompareTo((int)y.ContourKind);
        if (result != 0)
        {
            return result;
        }

        result = x.HasUndefinedLocation.CompareTo(y.HasUndefinedLocation);
        if (result != 0)
        {
            return result;
        }

        result = StringNumberCompareHelper.Compare(
            x.LocationName,
            y.LocationName);

        return result != 0
            ? result
            : StringNumberCompareHelper.Compare(
                x.ObjectName,
                y.ObjectName);
    }
}
