using System;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;


namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// What a node's panels were mounted with. For a template node, the answer is the unit's
/// own kit; for a standalone node it is a row of its own, where one exists.
/// </summary>
public sealed class ProjectNodeParts
{
    private readonly IProjectStore _store;
    private readonly ProjectTreeCache _tree;

    /// <summary>
    /// Создание нового объекта.
    /// </summary>
    /// <param name="store"> Проект, в котором хранится состояние</param>
    /// <param name="tree">Кэш дерева проекта</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="store"/> равен <langword>null</langword>.</exception>
    /// <exception cref="System.ArgumentNullException"><paramref name="tree"/> равен <langword>null</langword>.</exception>
    internal ProjectNodeParts(IProjectStore store, ProjectTreeCache tree)
    {
        // Both dependencies are required; every lookup reads the current tree and every change
        // goes through the store.
        Guard.ThrowIf.Argument.IsNull(store, nameof(store));
        Guard.ThrowIf.Argument.IsNull(tree, nameof(tree));
        _store = store;
        _tree = tree;
    }

    /// <summary>
    /// What an element of <paramref name="node"/> is mounted with. <langword>null</langword>
    /// if it is not mounted with one, or the answer to that has not been given yet.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="node"/> or <paramref name="unit"/> is <langword>null</langword>.
    /// </exception>
    public IDbObject PartOf(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit, FieldDevicePartKind kind)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
        // Template nodes answer from the unit itself; a unit that is not a field device yields
        // null. Standalone nodes look up their own row by node and kind.
        return !node.IsStandalone
            ? (unit as DbAsuNodeTemplateFieldDevice)?.PartOf(kind)
            : RowOf(_tree.Current, node, kind)?.CatalogObject;
    }


/// <summary>
/// Says what the element of <paramref name="node"/> is mounted with.
/// </summary>
/// <param name="node">Узел, для которого указан тип панели или счетчика</param>
/// <param name="kind">Тип элемента узла</param>
/// <param name="part">Элемент щита или счетчика, который применен в узле</param>
/// <exception cref="ArgumentNullException"><paramref name="node"/> равен<langword>null</langword>.</exception>
/// <exception cref="ArgumentException">The node is a template node; the template keeps that.</exception>
    public void SetPart(DbAsuNodeInstance node, FieldDevicePartKind kind, IDbObject part)
    {
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        // Template nodes take their parts from the template, so setting one here is refused before
        // the store is touched.
        if (!node.IsStandalone)
        {
            throw new ArgumentException(
                "The template says what its field devices are mounted with",
                nameof(node));
        }

        // At most one row per node and kind is expected; RowOf returns the first match, so a
        // duplicate row would be left untouched here.
        DbAsuNodePart? row = RowOf(_tree.Current, node, kind);
        // A null part clears the answer: the row is removed, and clearing a node with no row does
        // nothing.
        if (part == null)
        {
            if (row != null)
            {
                _store.Remove(row);
            }

            return;
        }

        // The first answer for this node and kind adds a new row; later answers overwrite that
        // row's catalog object and save it, so no duplicate row is created.
        if (row == null)
        {
            _store.Add<DbAsuNodePart>(added =>
                                      {
                                          added.Node = node;
                                          added.Kind = kind;
                                          added.CatalogObject = part;
                                      });
        }
        else
        {
            row.CatalogObject = part;
            _store.Save(row);
        }
    }

    /// <summary>
    /// Rows match on the node's DbId, not on reference, so a row whose Node is null never matches.
    /// </summary>
    private static DbAsuNodePart? RowOf(
        ProjectTree       tree,
        IDbIdProvider     node,
        FieldDevicePartKind kind)
        => tree.NodeParts.FirstOrDefault(row => row.Node?.DbId == node.DbId && row.Kind == kind);
}
