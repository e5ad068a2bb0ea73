/*
 * Wraps another IAsuProjectStore and sends every table read, add, save and remove through
 * ProjectHistory, together with the matching ProjectTables descriptor and the affected rows. Each
 * of these calls runs inside one _history.Run call. The inner store does the actual work first,
 * and history is then told about the result within the same Run. The Changed event, Version and
 * TableTitleOf go straight to the inner store and never involve history.
 */
using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

internal sealed class RecordingAsuProjectStore : IAsuProjectStore
{
    /// <summary>
    /// The store that holds and changes the data; this wrapper adds only history reporting on top
    /// of it.
    /// </summary>
    private readonly IAsuProjectStore _store;
    /// <summary>
    /// Receives every table operation; the constructor rejects null for both this and the inner
    /// store.
    /// </summary>
    private readonly ProjectHistory _history;

    public RecordingAsuProjectStore(IAsuProjectStore store, ProjectHistory history)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(history);

        _store = store;
        _history = history;
    }

    /// <summary>
    /// Handlers are attached to the inner store itself, so this wrapper raises no event of its own.
    /// </summary>
    public event EventHandler? Changed
    {
        add => _store.Changed += value;
        remove => _store.Changed -= value;
    }

    /// <summary>
    /// Every get fetches the rows from the inner store again and passes them through history before
    /// returning them.
    /// </summary>
    public ImmutableArray<DbAsuSystemElement> Elements => Read(ProjectTables.Elements);
    public ImmutableArray<DbAsuCabinet> Cabinets => Read(ProjectTables.Cabinets);
    public ImmutableArray<DbAsuNodeInstance> Nodes => Read(ProjectTables.Nodes);
    public ImmutableArray<DbAsuCabinetDevice> Devices => Read(ProjectTables.Devices);
    public ImmutableArray<DbAsuSignalLink> SignalLinks => Read(ProjectTables.SignalLinks);
    public ImmutableArray<DbAsuSignalText> SignalTexts => Read(ProjectTables.SignalTexts);
    public ImmutableArray<DbAsuCabinetPlacement> Placements => Read(ProjectTables.Placements);

    /// <summary>
    /// Passed through without being reported to history.
    /// </summary>
    public int Version => _store.Version;

    /// <summary>
    /// fill is checked here before the inner store sees it. Running the add inside Add lets history
    /// receive the newly returned row.
    /// </summary>
    public DbAsuSystemElement AddElement(Action<DbAsuSystemElement> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.Elements, () => _store.AddElement(fill));
    }

    public DbAsuCabinet AddCabinet(Action<DbAsuCabinet> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.Cabinets, () => _store.AddCabinet(fill));
    }

    public DbAsuNodeInstance AddNode(Action<DbAsuNodeInstance> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.Nodes, () => _store.AddNode(fill));
    }

    public DbAsuCabinetDevice AddDevice(Action<DbAsuCabinetDevice> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.Devices, () => _store.AddDevice(fill));
    }

    public DbAsuSignalLink AddSignalLink(Action<DbAsuSignalLink> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.SignalLinks, () => _store.AddSignalLink(fill));
    }

    public DbAsuSignalText AddSignalText(Action<DbAsuSignalText> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.SignalTexts, () => _store.AddSignalText(fill));
    }

    public DbAsuCabinetPlacement AddPlacement(Action<DbAsuCabinetPlacement> fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);
        return Add(ProjectTables.Placements, () => _store.AddPlacement(fill));
    }

    /// <summary>
    /// Each Save overload rejects null and then defers to the generic Save below with its table
    /// descriptor.
    /// </summary>
    public void Save(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        Save(ProjectTables.Elements, element, () => _store.Save(element));
    }

    public void Save(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);
        Save(ProjectTables.Cabinets, cabinet, () => _store.Save(cabinet));
    }

    public void Save(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Save(ProjectTables.Nodes, node, () => _store.Save(node));
    }

    public void Save(DbAsuCabinetDevice controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        Save(ProjectTables.Devices, controller, () => _store.Save(controller));
    }

    public void Save(DbAsuSignalLink link)
    {
        Guard.ThrowIf.Argument.IsNull(link);
        Save(ProjectTables.SignalLinks, link, () => _store.Save(link));
    }

    public void Save(DbAsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        Save(ProjectTables.SignalTexts, text, () => _store.Save(text));
    }

    public void Save(DbAsuCabinetPlacement placement)
    {
        Guard.ThrowIf.Argument.IsNull(placement);
        Save(ProjectTables.Placements, placement, () => _store.Save(placement));
    }

    /// <summary>
    /// The bool returned is whatever history's Removed gives back; the inner store's result is
    /// passed to it as an argument.
    /// </summary>
    public bool Remove(DbAsuSystemElement element)
    {
        Guard.ThrowIf.Argument.IsNull(element);
        return Remove(ProjectTables.Elements, element, () => _store.Remove(element));
    }

    public bool Remove(DbAsuCabinet cabinet)
    {
        Guard.ThrowIf.Argument.IsNull(cabinet);
        return Remove(ProjectTables.Cabinets, cabinet, () => _store.Remove(cabinet));
    }

    public bool Remove(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        return Remove(ProjectTables.Nodes, node, () => _store.Remove(node));
    }

    public bool Remove(DbAsuCabinetDevice controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        return Remove(ProjectTables.Devices, controller, () => _store.Remove(controller));
    }

    public bool Remove(DbAsuSignalLink link)
    {
        Guard.ThrowIf.Argument.IsNull(link);
        return Remove(ProjectTables.SignalLinks, link, () => _store.Remove(link));
    }

    public bool Remove(DbAsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        return Remove(ProjectTables.SignalTexts, text, () => _store.Remove(text));
    }

    public bool Remove(DbAsuCabinetPlacement placement)
    {
        Guard.ThrowIf.Argument.IsNull(placement);
        return Remove(ProjectTables.Placements, placement, () => _store.Remove(placement));
    }

    /// <summary>
    /// Not routed through history, since it only reads a title.
    /// </summary>
    public string TableTitleOf(IDbObject row)
    {
        Guard.ThrowIf.Argument.IsNull(row);
        return _store.TableTitleOf(row);
    }

    /// <summary>
    /// Callers receive the array that Seen returns, not the inner store's array directly, so
    /// history decides what the reader gets.
    /// </summary>
    private ImmutableArray<TRow> Read<TRow>(ProjectTable<TRow> table) where TRow : class, IDbIdProvider =>
        _history.Run(() => _history.Seen(table, table.RowsOf(_store)));

    /// <summary>
    /// add() runs inside the Run lambda. If the inner add throws, Added is never called and nothing
    /// about the row reaches history.
    /// </summary>
    private TRow Add<TRow>(ProjectTable<TRow> table, Func<TRow> add) where TRow : class, IDbIdProvider =>
        _history.Run(() => _history.Added(table, add()));

    /// <summary>
    /// The inner save runs before history is told. A save that throws therefore leaves no Saved
    /// record for the row.
    /// </summary>
    private void Save<TRow>(ProjectTable<TRow> table, TRow row, Action save) where TRow : class, IDbIdProvider =>
        _history.Run(() =>
        {
            save();
            _history.Saved(table, row);
        });

    /// <summary>
    /// remove() is evaluated as an argument before Removed is called. History thus learns both the
    /// row and whether the inner store actually removed it, for example false when the row was not
    /// there.
    /// </summary>
    private bool Remove<TRow>(ProjectTable<TRow> table, TRow row, Func<bool> remove) where TRow : class, IDbIdProvider =>
        _history.Run(() => _history.Removed(table, row, remove()));
}
