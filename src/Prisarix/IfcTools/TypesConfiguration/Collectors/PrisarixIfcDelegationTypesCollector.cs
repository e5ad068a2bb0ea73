/*
 * Maps each Prisarix snapshot type that carries both UgoTypeAttribute and IfcTypeAttribute to the
 * delegate type named by its IfcTypeAttribute. Only attributes declared on the type itself count,
 * because inherit is false.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.IfcTools.TypesConfiguration.Providers;
using Prisarix.Utils;
    [Component]
    internal sealed class PrisarixIfcDelegationTypesCollector
{
    private readonly PrisarixTypesSnapshot _snapshot;
    public PrisarixIfcDelegationTypesCollector(PrisarixTypesSnapshot snapshot)
    {
        Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
        _snapshot = snapshot;
    }
    public ConstantDictionary<Type, Type> Collect()
    {
        var prisarixIfcDelegationTypes = ConstantDictionary.CreateBuilder<Type, Type>();
        foreach (var type in _snapshot.Types)
        {
            if (type.GetCustomAttributes(typeof(Prisarix.Acad.UgoTypeAttribute), false).Length == 0)
            {
                continue;
            }

            // Only the first IfcTypeAttribute is read. A type with UgoTypeAttribute but no
            // IfcTypeAttribute is left out of the map.
            var attribute = type.GetCustomAttributes(typeof(IfcTypeAttribute), false).FirstOrDefault() as IfcTypeAttribute;
            if (attribute is not null)
            {
                prisarixIfcDelegationTypes.Add(type, attribute.DelegateType);
            }
        }

        return prisarixIfcDelegationTypes.MoveToConstant();
    }
}
}
