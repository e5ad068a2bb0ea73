using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Nodes;

/// <summary>
/// Свойства экземпляра прибора проекта, выводимые из его клеммных подсхем.
/// </summary>
public static class NodeInstanceExtensions
{
    /// <summary>
    /// Клеммные подсхемы прибора проекта: подсхемы его шаблона, а без шаблона — собственная
    /// подсхема прибора, ссылающегося на каталог.
    /// </summary>
    public static ImmutableArray<DbAsuNodeTemplateUnit> Units(this DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // A template's units are used even when empty. Without a template, a node that refers to
        // the catalog yields its single own unit, and any other node yields none.
        return node.Template?.Units
            ?? (node.RefersToCatalog() ? [node.OwnUnit] : []);
    }

    /// <summary>
    /// Справочный прибор, которым исполнена подсхема. Автономный прибор исполнен своим
    /// каталожным объектом.
    /// </summary>
    public static IDbObject? DeviceOf(this DbAsuNodeInstance node, DbAsuNodeTemplateUnit unit)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(unit);
        // For a standalone node the unit's CatalogDevice is ignored, so every unit maps to the
        // same catalog object.
        return node.IsStandalone ? node.CatalogObject : unit.CatalogDevice;
    }

    /// <summary>
    /// Приносит ли прибор контроллеры с собой — постоянные подсхемы своего шаблона.
    /// </summary>
    public static bool BringsControllers(this DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // Returns false both when there is no template and when the template has no standing
        // units.
        return node.Template?.StandingUnits.Any() == true;
    }

    /// <summary>
    /// Справочный прибор каждой подсхемы приборов — без исключения из спецификации.
    /// </summary>
    public static ImmutableArray<IDbObject> Devices(this IEnumerable<DbAsuNodeInstance> nodes)
    {
        Guard.ThrowIf.Argument.IsNull(nodes);
        // The predicate always accepts, so units excluded from the specification are counted too.
        return nodes.Devices((_, _) => true);
    }

    /// <summary>
    /// Справочный прибор каждой подсхемы приборов, включённой в спецификацию.
    /// </summary>
    public static ImmutableArray<IDbObject> Devices(
        this IEnumerable<DbAsuNodeInstance> nodes,
        Func<DbAsuNodeInstance, DbAsuNodeTemplateUnit, bool> taken)
    {
        Guard.ThrowIf.Argument.IsNull(nodes);
        Guard.ThrowIf.Argument.IsNull(taken);
        // There is one entry per taken unit; for example, a node with three units yields up to
        // three devices. Nulls from DeviceOf are dropped by OfType. Repeats are kept so
        // DeviceCount can count them.
        return nodes
            .SelectMany(node => node.Units()
                .Where(unit => taken(node, unit))
                .Select(unit => node.DeviceOf(unit)))
            .OfType<IDbObject>()
            .ToImmutableArray();
    }
}
