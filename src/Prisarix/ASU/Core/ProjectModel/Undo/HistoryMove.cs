using Prisarix.ASU.Core.ProjectModel.Store;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>Итог применения шага истории: ключи затронутых строк и признак отказа.</summary>
/// <param name="Rows">Ключи затронутых строк в порядке применения, без повторов.</param>
/// <param name="Refused">Признак, что строку записать не удалось и шаг прерван; часть изменений
/// могла быть уже применена.</param>
public readonly record struct HistoryMove(ImmutableArray<ProjectRowKey> Rows, bool Refused)
{
    /// <summary>Пустой итог: шага для применения нет.</summary>
    public static HistoryMove None { get; } = new(ImmutableArray<ProjectRowKey>.Empty, false);
}
