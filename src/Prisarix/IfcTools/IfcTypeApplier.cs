/*
 * Forwards type work to helpers. Product-type registrations go to one IfcSpecialTypeRegistry owned
 * by this applier, so objects of the same type info share a type relation until Clear. Predefined
 * enum values go to IfcPredefinedEnumTypeHelper, whose result is returned.
 */
using Prisarix.CAE.Project.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.Common;

namespace Prisarix.IfcTools;

internal sealed class IfcTypeApplier
{
    private readonly IfcSpecialTypeRegistry _ifcSpecialTypeRegistry = new();

    public void ApplyProductTypeInfo(IIfcModelDecorator model, IfcProductTypeInfo specialProductType, IIfcObject ifcObject)
    {
        _ifcSpecialTypeRegistry.Register(model, specialProductType, ifcObject);
    }

    public bool TryApplyPredefinedEnumValue(IPersist ifcObject, IfcProductPredefinedEnumInfo productPredefined)
    {
        return IfcPredefinedEnumTypeHelper.TrySetValue(ifcObject, productPredefined.Value);
    }

    public void Clear()
    {
        _ifcSpecialTypeRegistry.Clear();
    }
}
