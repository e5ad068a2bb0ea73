using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Common.Guard;
using Prisarix.Data;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>История команд проекта: журнал образов строк, записываемых через слой истории, шаги отмены
/// и повтора, откат неудачной попытки и сброс при изменении проекта в обход истории.</summary>
public sealed class ProjectHistory
{
    /// <summary>Наибольшее число хранимых шагов отмены.</summary>
    public const int MaxSteps = 100;

    private readonly IProjectStore _store;
    private readonly IDeferredActions _deferred;
    private readonly Dictionary<ProjectRowKey, RowImage?> _known = new();
    private readonly List<HistoryStep> _undo = new();
    private readonly List<HistoryStep> _redo = new();
    private HistoryStep? _step;
    private int _version;
    private int _depth;
    private int _held;

    /// <summary>История проекта с отложенным завершением шагов.</summary>
    /// <param name="store">Хранилище таблиц проекта.</param>
    /// <param name="deferred">Отложенный вызов завершения шага.</param>
    public ProjectHistory(IProjectStore store, IDeferredActions deferred)
    {
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
        Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
        _store = store;
        _deferred = deferred;
        // The version at creation is the baseline; any later store change made outside the
        // recording layer will differ from it and cause Sync to clear the history.
        _version = store.Version;
        Store = new RecordingProjectStore(store, this);
    }

    /// <summary>Записывающий слой для модели проекта: её чтения и записи проходят через историю.</summary>
    public IProjectStore Store { get; }

    /// <summary>Допускает отмену: открытый шаг пригоден к отмене, либо есть завершённые шаги.</summary>
    public bool CanUndo => IsCurrent && (_step?.Broken is not true && (_step is not null || _undo.Count > 0));

    /// <summary>Допускает повтор шага — после отмены, пока нет открытого шага.</summary>
    public bool CanRedo => IsCurrent && _step is null && _redo.Count > 0;

    /// <summary>Журнал согласован с проектом: идёт запись под историей или проект не менялся в обход неё.</summary>
    private bool IsCurrent => _depth > 0 || _store.Version == _version;

    /// <summary>Отменяет последний шаг истории. При отказе записи строки история очищается.</summary>
    public HistoryMove Undo()
    {
        // Sync runs first so that an outside change clears the steps before any of them is applied
        // to rows they no longer describe.
        Sync();
        // A step still open is closed first, so an undo removes the most recent command and does
        // not leave it half recorded.
        EndStep();
        if (_undo.Count == 0)
        {
            return HistoryMove.None;
        }
        var step = Pop(_undo);
        var move = Apply(step.Undoing());
        if (move.Refused)
        {
            // After a refusal some rows may already be written, so the step cannot be undone or
            // redone consistently and the whole history is dropped.
            Clear();
        }
        else
        {
            _redo.Add(step);
        }
        return move;
    }

    /// <summary>Повторяет последний отменённый шаг. При отказе записи строки история очищается.</summary>
    public HistoryMove Redo()
    {
        Sync();
        EndStep();
        if (_redo.Count == 0)
        {
            return HistoryMove.None;
        }
        var step = Pop(_redo);
        var move = Apply(step.Redoing());
        if (move.Refused)
        {
            Clear();
        }
        else
        {
            _undo.Add(step);
        }
        return move;
    }

    /// <summary>Выполняет команду как одну попытку: успех становится шагом истории, неудача откатывается.</summary>
    public bool Attempt(Func<bool> command)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        // The previous step is closed first so the open step holds only this command's changes,
        // which Revert can then undo alone.
        EndStep();
        if (command.Invoke())
        {
            return true;
        }
        Revert();
        return false;
    }

    /// <summary>Выполняет действие над несколькими таблицами как один шаг истории без проверки успеха:
    /// шаг не завершается, пока действие выполняется.</summary>
    public void AsOneStep(Action command)
    {
        Guard.ThrowIf.Argument.IsNull(command, nameof(command));
        // The held count blocks the deferred EndStepUnlessHeld, so changes made across several
        // queued turns stay in one step. Nested calls count up and down.
        _held++;
        try
        {
            command();
        }
        finally
        {
            _held--;
            if (_held == 0 && _step is not null)
            {
                // A fresh post is needed because the one posted when the step opened may already
                // have run and been skipped while held.
                _deferred.Post(EndStepUnlessHeld);
            }
        }
    }

    /// <summary>Выполняет работу в проекте под записью историей.</summary>
    /// <param name="operation">Работа проекта.</param>
    /// <typeparam name="T">Результат.</typeparam>
    internal T Run<T>(Func<T> operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        // Sync runs only at the outermost call; inside nested calls the version moves with our own
        // writes.
        if (_depth == 0)
        {
            Sync();
        }
        _depth++;
        try
        {
            return operation();
        }
        catch
        {
            // An exception mid-operation can leave rows partly written, so the step is marked
            // unusable for undo instead of being dropped.
            Open().Break();
            throw;
        }
        finally
        {
            _depth--;
            if (_depth == 0)
            {
                // Once the outermost call finishes, the store's version after our own writes
                // becomes the new baseline, so these writes are not mistaken for outside changes.
                _version = _store.Version;
            }
        }
    }

    /// <summary>Выполняет работу без результата под записью историей.</summary>
    /// <param name="operation">Работа проекта.</param>
    internal void Run(Action operation)
    {
        Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));
        Run<bool>(() =>
        {
            operation();
            return true;
        });
    }

    /// <summary>Запоминает образы прочитанных строк, ещё не известных журналу, и возвращает строки.</summary>
    /// <param name="table">Таблица строк.</param>
    /// <param name="rows">Прочитанные строки таблицы.</param>
    /// <typeparam name="TRow">Тип строки.</typeparam>
    internal ImmutableArray<TRow> Seen<TRow>(IProjectTable table, ImmutableArray<TRow> rows)
        where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        foreach (var row in rows)
        {
            var key = table.KeyOf(row);
            // Only the first image read is kept, because it is the state a later save is compared
            // against. Rereading must not overwrite a pending before-image.
            if (!_known.ContainsKey(key))
            {
                _known.Add(key, ImageOf(table, row));
            }
        }
        return rows;
    }

    /// <summary>Записана новая строка: её образ запоминается, в шаг добавляется изменение.</summary>
    /// <param name="table">Таблица строки.</param>
    /// <param name="row">Записанная строка.</param>
    /// <typeparam name="TRow">Тип строки.</typeparam>
    internal TRow Added<TRow>(IProjectTable table, TRow row) where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        var image = ImageOf(table, row);
        _known[table.KeyOf(row)] = image;
        Open().Add(new ProjectChange(table, row.DbId, null, image));
        return row;
    }

    /// <summary>Сохранена строка: изменение пишется в шаг, если образ отличается от известного; неизвестная
    /// строка делает шаг непригодным к отмене.</summary>
    /// <param name="table">Таблица строки.</param>
    /// <param name="row">Сохранённая строка.</param>
    /// <typeparam name="TRow">Тип строки.</typeparam>
    internal void Saved<TRow>(IProjectTable table, TRow row) where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        var key = table.KeyOf(row);
        var image = ImageOf(table, row);
        if (_known.TryGetValue(key, out var known))
        {
            // known is never null here: _known gets only non-null images from these methods, and
            // Apply removes the key when After is null.
            if (!known!.Matches(image))
            {
                Open().Add(new ProjectChange(table, row.DbId, known, image));
            }
        }
        else
        {
            // With no known before-image the change cannot be reversed, so the step is broken; the
            // image is still stored so later saves compare against it.
            Open().Break();
        }
        _known[key] = image;
    }

    /// <summary>Удалена строка: изменение пишется в шаг только при подтверждённом удалении.</summary>
    /// <param name="table">Таблица строки.</param>
    /// <param name="row">Удаляемая строка.</param>
    /// <param name="removed">Результат операции удаления.</param>
    /// <typeparam name="TRow">Тип строки.</typeparam>
    internal bool Removed<TRow>(IProjectTable table, TRow row, bool removed) where TRow : class, IDbIdProvider
    {
        Guard.ThrowIf.Argument.IsNull(table, nameof(table));
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // A removal that did not happen records nothing, so undo will not resurrect a row that is
        // still there.
        if (!removed)
        {
            return false;
        }
        var key = table.KeyOf(row);
        RowImage? before;
        before = _known.TryGetValue(key, out var known)
            ? known
            : ImageOf(table, row);
        _known.Remove(key);
        Open().Add(new ProjectChange(table, row.DbId, before, null));
        return true;
    }

    /// <summary>Откатывает открытый шаг неудачной попытки; если откат невозможен, история очищается.</summary>
    private void Revert()
    {
        Sync();
        var step = _step;
        if (step is null)
        {
            return;
        }
        _step = null;
        // A broken step has no full before-images, and a refused undo leaves rows partly restored;
        // either way the journal no longer matches the project.
        if (step.Broken || Apply(step.Undoing()).Refused)
        {
            Clear();
        }
    }

    /// <summary>Очищает историю, если проект изменён в обход неё.</summary>
    private void Sync()
    {
        if (_depth > 0 || _store.Version == _version)
        {
            return;
        }
        Clear();
        _version = _store.Version;
    }

    /// <summary>Открытый шаг; новый шаг открывается с отложенным вызовом его завершения.</summary>
    private HistoryStep Open()
    {
        if (_step is null)
        {
            _step = new HistoryStep();
            // Posting the end at open time groups all writes made before the deferred call runs
            // into one step.
            _deferred.Post(EndStepUnlessHeld);
        }
        return _step;
    }

    /// <summary>Завершает открытый шаг, если не выполняется действие одним шагом.</summary>
    private void EndStepUnlessHeld()
    {
        if (_held == 0)
        {
            EndStep();
        }
    }

    /// <summary>Завершает открытый шаг: пригодный заносится в отмену, непригодный очищает историю.</summary>
    private void EndStep()
    {
        var step = _step;
        if (step is null)
        {
            return;
        }
        _step = null;
        if (step.Broken)
        {
            Clear();
            return;
        }
        _undo.Add(step);
        // A new command makes the undone steps unreachable, so redo is cleared.
        _redo.Clear();
        if (_undo.Count > MaxSteps)
        {
            // The oldest step is dropped so that at most MaxSteps, 100, remain.
            _undo.RemoveAt(0);
        }
    }

    /// <summary>Применяет изменения в указанном порядке без записи в журнал шагов и возвращает итог.</summary>
    private HistoryMove Apply(ImmutableArray<ProjectChange> changes)
    {
        // Raising the depth makes nested Sync calls no-ops and keeps Run from treating these
        // writes as outside changes.
        _depth++;
        try
        {
            var rows = ProjectRows.Of(_store);
            var touched = ImmutableArray.CreateBuilder<ProjectRowKey>();
            var seen = new HashSet<ProjectRowKey>();
            var refused = false;
            foreach (var change in changes)
            {
                if (!change.Table.Put(_store, change.Id, change.After, rows))
                {
                    refused = true;
                    // Application stops at the first refused row; earlier rows stay written and
                    // appear in the touched list.
                    break;
                }
                var key = change.Key;
                var after = change.After;
                if (after is not null)
                {
                    _known[key] = after;
                }
                else
                {
                    _known.Remove(key);
                }
                // A row changed several times is reported once, in the position of its first
                // change.
                if (seen.Add(key))
                {
                    touched.Add(key);
                }
            }
            return new HistoryMove(touched.ToImmutable(), refused);
        }
        catch
        {
            // An exception leaves the rows in an unknown state, so all images and steps are
            // discarded.
            Clear();
            throw;
        }
        finally
        {
            _depth--;
            if (_depth == 0)
            {
                _version = _store.Version;
            }
        }
    }

    /// <summary>Очищает журнал образов, шаги отмены и повтора и открытый шаг.</summary>
    private void Clear()
    {
        _known.Clear();
        _undo.Clear();
        _redo.Clear();
        _step = null;
    }

    /// <summary>Образ строки по полям схемы её таблицы.</summary>
    private RowImage ImageOf(IProjectTable table, object row) => RowImage.Of(_store.Schema.FieldsOf(table.Type), row);

    private static HistoryStep Pop(IList<HistoryStep> steps)
    {
        var step = steps[steps.Count - 1];
        steps.RemoveAt(steps.Count - 1);
        return step;
    }
}
