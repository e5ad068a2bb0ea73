using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Адрес сигнала: узел (<see cref="NodeId"/>), единица (<see cref="UnitId"/>)
/// и ветвь (<see cref="TrainId"/>). <see cref="DbAsuSignalLink"/>,
/// <see cref="DbAsuSignalAction"/> и <see cref="DbAsuSignalText"/> несут его
/// как числа — ключ сопоставляет их одним сравнением. Узел без строки даёт 0.
/// </summary>
public readonly record struct SignalKey(int NodeId, int UnitId, int TrainId)
{
    /// <summary>
    /// A missing node becomes 0, so rows without a node share one key per unit and train, and can
    /// be grouped together.
    /// </summary>
    public static SignalKey Of(DbAsuSignalLink link)
    {
        Guard.ThrowIf.Argument.IsNull(link);
        return new SignalKey(link.Node?.DbId ?? 0, link.UnitId, link.TrainId);
    }

    public static SignalKey Of(DbAsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        return new SignalKey(text.Node?.DbId ?? 0, text.UnitId, text.TrainId);
    }

    public static SignalKey Of(DbAsuSignalAction action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        return new SignalKey(action.Node?.DbId ?? 0, action.UnitId, action.TrainId);
    }
}
