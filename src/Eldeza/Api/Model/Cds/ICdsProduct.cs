using System.Collections.Generic;
using Eldeza.Api.Model.Models;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A catalogue product to publish, with its instances and its families.
/// </summary>
public interface ICdsProduct : IPropertyContainer
{
    /// <summary> The repository model the product was published as before, or null. </summary>
    CdsModelId? ModelId { get; }

    IReadOnlyList<ICdsProductInstance> ProductInstances { get; }

    /// <summary> The families the product has. </summary>
    IReadOnlyList<ICdsFamilyDescription> FamilyDescriptions { get; }

    /// <summary> The families the product must not have. </summary>
    IReadOnlyList<ICdsFamilyDescription> ExcludedFamilyDescriptions { get; }
}
