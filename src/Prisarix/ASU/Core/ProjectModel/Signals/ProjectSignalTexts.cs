using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;
using System;
using System.Linq;

namespace Prisarix.ASU.Core.ProjectModel.Signals;

/// <summary>
/// Обозначения сигналов проекта (<see cref="DbAsuSignalText"/>). Строки читаются
/// из текущего дерева проекта (<see cref="ProjectTreeCache.Current"/>), а
/// пишутся через хранилище проекта (<see cref="IProjectStore"/>).
/// </summary>
public sealed class ProjectSignalTexts
{
    private readonly IProjectStore _store;
    private readonly ProjectTreeCache _tree;

    internal ProjectSignalTexts(IProjectStore store, ProjectTreeCache tree)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(tree);
        _store = store;
        _tree = tree;
    }

    /// <summary>
    /// Обозначения сигнала: у сигнала узла с шаблоном — текст шаблона;
    /// у сигнала независимого узла — его строка обозначений (нет —
    /// <see cref="AsuSignalText.Empty"/>).
    /// </summary>
    public AsuSignalText TextOf(DeviceConnection signal)
    {
        // A template takes priority: a standalone row is read only when the node has no template.
        var template = signal.Node.Template;
        if (template is not null)
            return template.TextOf(signal.Unit, signal.Connection);

        var row = RowOf(_tree.Current, signal.Key);
        return row is null ? AsuSignalText.Empty : row.ToSignalText();
    }

    /// <summary>
    /// Ставит <paramref name="text"/> всем сигналам независимого узла
    /// <paramref name="node"/>. Узел с шаблоном не принимается: его сигналы
    /// подписывает шаблон.
    /// </summary>
    /// <param name="text">
    /// Пустое обозначение — строки обозначений удаляются.
    /// </param>
    public void SetText(DbAsuNodeInstance node, AsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(text);
        // The check runs before the loop, so a template node makes no changes at all.
        if (!node.IsStandalone)
            throw new ArgumentException(
                "The template names the signals of its nodes", nameof(node));

        // Every connection of the node goes through the single-signal overload, so each one is
        // added, updated or removed on its own terms.
        foreach (var connection in NodeConnections.Connections(node))
            SetText(connection, text);
    }

    /// <summary>
    /// Ставит <paramref name="text"/> одному сигналу оборудования.
    /// </summary>
    public void SetText(DeviceConnection signal, AsuSignalText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        if (!signal.Node.IsStandalone)
            throw new ArgumentException(
                "The template names the signals of its nodes", nameof(signal));

        // The row is looked up in the current tree before any change, so the decision to remove,
        // add or update depends on what that tree holds right now.
        var row = RowOf(_tree.Current, signal.Key);
        // An empty text means the signal has no designation row at all. Nothing is kept to hold an
        // empty value, and with no row this does nothing.
        if (text.IsEmpty)
        {
            if (row is not null)
                _store.Remove(row);
            return;
        }

        // The first non-empty text creates the row, filling in the three parts of the signal's key
        // so that RowOf finds it later.
        if (row is null)
            _store.Add<DbAsuSignalText>(added =>
            {
                added.Node = signal.Node;
                added.UnitId = signal.Unit.UnitId;
                added.TrainId = signal.Connection.TrainId;
                added.TakeText(text);
            });
        else
        {
            // An existing row is changed in place and then saved. No second row is added for the
            // same key.
            row.TakeText(text);
            _store.Save(row);
        }
    }

    /// <summary>
    /// Linear scan of every text row in the tree. A row matches only when its node, unit and train
    /// all equal the key. A row without a node never matches a real node id.
    /// </summary>
    private static DbAsuSignalText? RowOf(ProjectTree tree, SignalKey key) =>
        tree.SignalTexts.FirstOrDefault(row =>
            row.Node?.DbId == key.NodeId &&
            row.UnitId == key.UnitId &&
            row.TrainId == key.TrainId);
}
