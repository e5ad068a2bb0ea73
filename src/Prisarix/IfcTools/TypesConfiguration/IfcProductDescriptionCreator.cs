/*
 * Builds an IfcProductDescription from a product info, an optional type object and an optional
 * predefined enum name. A non-empty predefined name takes precedence: the type object is dropped
 * and the name is turned into enum info through IfcProductPredefinedEnumInfo.TryCreate. With a
 * null or empty name the type object is kept and no enum info is set.
 */
using Prisarix.CAE.Project.Ifc;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcProductDescriptionCreator : IIfcProductDescriptionCreator
{
    public IfcProductDescription Create(
        IfcProductInfo productInfo,
        IfcProductTypeInfo productTypeInfo,
        string predefinedType)
    {
        Guard.ThrowIf.Argument.IsNull(productInfo, nameof(productInfo));

        NormalizeTypeObjectAndPredefined(ref productTypeInfo, predefinedType);

        return CreateDescription(productInfo, productTypeInfo, predefinedType);
    }

    private static void NormalizeTypeObjectAndPredefined(ref IfcProductTypeInfo productTypeInfo, string predefinedType)
    {
        if (productTypeInfo != null && !string.IsNullOrEmpty(predefinedType))
        {
            productTypeInfo = null;
        }
    }

    private static IfcProductDescription CreateDescription(
        IfcProductInfo product,
        IfcProductTypeInfo productTypeObject,
        string predefined)
    {
        IfcProductPredefinedEnumInfo productPredefined = null;

        if (!string.IsNullOrEmpty(predefined))
        {
            // The description is built with whatever TryCreate writes to its out parameter.
            IfcProductPredefinedEnumInfo.TryCreate(product, predefined, out productPredefined);
        }

        return new IfcProductDescription(product, productTypeObject, productPredefined);
    }
}
