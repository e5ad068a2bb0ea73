using System.Collections.Generic;
using Eldeza.Api.Model.Models;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A linear product of the CDS model: a graphic product repeated along a length.
/// </summary>
public sealed class CdsLinearProduct : ICdsLinearProduct
{
    public CdsLinearProduct(ICdsProduct graphicProduct, CdsLength length, ICdsPropertyValues keyProperties,
        ICdsPropertyValues properties)
    {
        GraphicProduct = graphicProduct;
        Length = length;
        KeyProperties = keyProperties;
        Properties = properties;
    }

    public ICdsProduct GraphicProduct { get; }

    public CdsLength Length { get; }

    public ICdsPropertyValues KeyProperties { get; }

    public ICdsPropertyValues Properties { get; }

    public CdsModelId? ModelId { get; set; }

    public IReadOnlyList<ICdsProductInstance> ProductInstances { get; set; } = new List<ICdsProductInstance>();

    public IReadOnlyList<ICdsFamilyDescription> FamilyDescriptions { get; set; } = new List<ICdsFamilyDescription>();

    public IReadOnlyList<ICdsFamilyDescription> ExcludedFamilyDescriptions { get; set; } =
        new List<ICdsFamilyDescription>();
}
