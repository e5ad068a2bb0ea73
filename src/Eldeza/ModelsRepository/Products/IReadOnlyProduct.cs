using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A read-only view of a product.
/// </summary>
public interface IReadOnlyProduct : IReadOnlyProductInstanceComposition
{
    /// <summary> The product's model id. </summary>
    ModelId ProductId { get; }

    /// <summary> The product's families of the facade <paramref name="facadeId"/>. </summary>
    IEnumerable<IFamily> GetFamilies(FamilyFacadeId facadeId);
}
