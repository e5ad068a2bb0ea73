using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>Шаг истории: изменения одной команды проекта по порядку совершения.</summary>
internal sealed class HistoryStep
{
    /// <summary>
    /// Changes are kept in the order they were made; undo replays them in reverse so that later
    /// edits are unwound before the ones they depend on.
    /// </summary>
    private readonly List<ProjectChange> _changes = new();

    /// <summary>Шаг непригоден к отмене.</summary>
    public bool Broken { get; private set; }

    /// <summary>Добавляет изменение.</summary>
    /// <param name="change">Изменение строки.</param>
    public void Add(ProjectChange change) => _changes.Add(change);

    /// <summary>Помечает шаг непригодным к отмене.</summary>
    public void Break() => Broken = true;

    /// <summary>Изменения в обратном порядке с заменой образов — шаг отмены.</summary>
    public ImmutableArray<ProjectChange> Undoing()
    {
        var builder = ImmutableArray.CreateBuilder<ProjectChange>(_changes.Count);
        // Each change is walked from last to first and its before and after images are swapped.
        // For example, an add then an edit of row 5 become an edit back, then a removal.
        for (int i = _changes.Count - 1; i >= 0; i--)
        {
            builder.Add(_changes[i].Reversed);
        }
        return builder.MoveToImmutable();
    }

    /// <summary>Изменения в прямом порядке — шаг повтора.</summary>
    public ImmutableArray<ProjectChange> Redoing() => ImmutableArray.ToImmutableArray(_changes);
}
