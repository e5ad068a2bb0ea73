/*
 * Records whether a node's terminal subscheme and controller go into the simplified specification.
 * A standalone node keeps this flag on itself. Any other node keeps it per template unit, in a
 * DbAsuNodeDevice row that the tree finds by node key and unit id, and a missing row counts as
 * included. Includes reads this rule and Set writes it, so the two must change together.
 */
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// Спецификация прибора: вхождение клеммной подсхемы и контроллера в упрощённую спецификацию.
/// </summary>
internal sealed class NodeDeviceSpecification
{
    private readonly IProjectStore _store;
    private readonly ProjectTree _tree;

    internal NodeDeviceSpecification(IProjectStore store, ProjectTree tree)
    {
        Guard.ThrowIf.Argument.IsNull(store);
        Guard.ThrowIf.Argument.IsNull(tree);
        _store = store;
        _tree = tree;
    }

    public bool Includes(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        if (node.IsStandalone)
        {
            return !node.ExcludedFromSpecification;
        }

        DbAsuNodeDevice? own = _tree.NodeDeviceOf(node.DbId, unit.UnitId);
        return own is null || !own.ExcludedFromSpecification;
    }

    public void Set(DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit, bool included)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        if (node.IsStandalone)
        {
            SpecificationFlags.SetInSpecification(_store, node, included);
            return;
        }

        DbAsuNodeDevice? own = _tree.NodeDeviceOf(node.DbId, unit.UnitId);
        // Inclusion is stored as the absence of a row, so the row is deleted rather than having
        // its flag cleared, and Includes then returns true.
        if (included)
        {
            if (own is not null)
            {
                _store.Remove(own);
            }

            return;
        }

        if (own is not null)
        {
            SpecificationFlags.SetInSpecification(_store, own, false);
        }
        else
        {
            // The first exclusion of this unit creates its row already flagged as excluded.
            _store.Add<DbAsuNodeDevice>(added =>
            {
                added.Node = node;
                added.UnitId = unit.UnitId;
                added.ExcludedFromSpecification = true;
            });
        }
    }
}
