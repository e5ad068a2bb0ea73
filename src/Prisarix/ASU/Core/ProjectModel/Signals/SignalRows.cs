using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.ASU.Db.Project;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Неизменяемый снимок строк разбора сигналов: ссылки
/// <see cref="DbAsuSignalLink"/> и действия <see cref="DbAsuSignalAction"/>.
/// Действия сгруппированы по <see cref="SignalKey"/>, каждая группа упорядочена
/// по <see cref="DbAsuSignalAction.SortOrder"/>, затем по идентификатору.
/// </summary>
public sealed class SignalRows
{
    private readonly ConstantDictionary<
        SignalKey, ImmutableArray<DbAsuSignalAction>> _actionsOf;

    public SignalRows(
        ImmutableArray<DbAsuSignalLink> links,
        ImmutableArray<DbAsuSignalAction> actions)
    {
        Links = links;

        // The keys coming from GroupBy are already unique, so TryAdd never skips a group.
        var builder = ConstantDictionary.CreateBuilder<
            SignalKey, ImmutableArray<DbAsuSignalAction>>(0);
        // Sorting comes before grouping: GroupBy keeps the order of its source, so each group is
        // already ordered by SortOrder and then by DbId. The id breaks ties between equal
        // SortOrder values, for example two actions with SortOrder 1.
        foreach (var group in actions
                     .OrderBy(action => action.SortOrder)
                     .ThenBy(action => action.DbId)
                     .GroupBy(SignalKey.Of))
            builder.TryAdd(group.Key, group.ToImmutableArray());

        _actionsOf = builder.MoveToConstant();
    }

    /// <summary>Строки разбора сигналов.</summary>
    public ImmutableArray<DbAsuSignalLink> Links { get; }

    /// <summary>
    /// Действия сигнала <paramref name="signal"/> по порядку; пусто, когда их нет.
    /// </summary>
    public ImmutableArray<DbAsuSignalAction> ActionsOf(SignalKey signal) =>
        _actionsOf.TryGetValue(signal, out var actions) ? actions : ImmutableArray<DbAsuSignalAction>.Empty;
}
