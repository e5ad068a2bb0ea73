/*
 * Picks the types marked with IfcExportableObjectAttribute from the shared Prisarix type snapshot,
 * keeping the snapshot's order.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Providers;
using Prisarix.Utils;
    [Component]
    internal sealed class PrisarixIfcExportableObjectsCollector
{
    private readonly PrisarixTypesSnapshot _snapshot;
    public PrisarixIfcExportableObjectsCollector(PrisarixTypesSnapshot snapshot)
    {
        Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
        _snapshot = snapshot;
    }
    public ConstantList<Type> Collect()
    {
        var prisarixIfcExportableObjects = ConstantList.CreateBuilder<Type>();
        foreach (var type in _snapshot.Types)
        {
            // Because inherit is false, a subclass of a marked type is included only if it carries
            // the attribute itself.
            if (type.GetCustomAttributes(typeof(Prisarix.Acad.IfcExportableObjectAttribute), false).Length != 0)
            {
                prisarixIfcExportableObjects.Add(type);
            }
        }

        return prisarixIfcExportableObjects.MoveToConstant();
    }
}
}
