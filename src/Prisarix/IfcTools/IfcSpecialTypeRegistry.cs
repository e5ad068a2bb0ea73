/*
 * Keeps one element-type instance and one IfcRelDefinesByType per IfcProductTypeInfo. The first
 * Register for a type info creates both. Later calls for the same key only add the object to the
 * stored relation. Clear drops the cache but leaves created instances in the model.
 */
using System.Collections.Generic;
using Prisarix.CAE.Project.Ifc;
using Xbim.Ifc4.Interfaces;
using Guard;

namespace Prisarix.IfcTools;

internal sealed class IfcSpecialTypeRegistry
{
    private readonly Dictionary<IfcProductTypeInfo, IIfcRelDefinesByType> _entries = new();

    public void Register(IIfcModelDecorator model, IfcProductTypeInfo productTypeInfo, IIfcObject ifcObject)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(productTypeInfo, nameof(productTypeInfo));
        Guard.ThrowIf.Argument.IsNull(ifcObject, nameof(ifcObject));
        // A stored null relation makes repeat calls for that key return without doing anything,
        // through the null-conditional chain.
        if (_entries.TryGetValue(productTypeInfo, out var value))
        {
            value?.RelatedObjects?.Add(ifcObject);
            return;
        }

        var ifcExternallyDefinedType = model.NewInstance<IIfcElementType>(productTypeInfo.Type);
        // Nothing is stored here, so the next call with this key tries to create the type again.
        if (ifcExternallyDefinedType == null)
        {
            return;
        }

        var ifcRelDefinesByType = model.InstanceFactory?.RelDefinesByType(_ => { });
        if (ifcRelDefinesByType != null)
        {
            ifcRelDefinesByType.RelatingType = ifcExternallyDefinedType;
            ifcRelDefinesByType.RelatedObjects?.Add(ifcObject);
        }

        // The relation is stored even when the factory returned null.
        _entries[productTypeInfo] = ifcRelDefinesByType;
    }

    public void Clear()
    {
        _entries.Clear();
    }
}
