using Prisarix.CAE.Project.Ifc;

namespace Prisarix.IfcTools.TypesConfiguration;

/// <summary>
/// Makes the IFC description of a product class from its product info, type info and predefined type.
/// </summary>
internal interface IIfcProductDescriptionCreator
{
    /// <summary>
    /// A non-empty <paramref name="predefinedType"/> wins over <paramref name="productTypeInfo"/>.
    /// </summary>
    IfcProductDescription Create(IfcProductInfo productInfo, IfcProductTypeInfo productTypeInfo, string predefinedType);
}
