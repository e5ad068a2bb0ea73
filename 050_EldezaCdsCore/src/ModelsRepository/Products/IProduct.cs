using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A product (a model) stored in the models repository.
/// </summary>
public interface IProduct : IProductInstanceComposition
{
    /// <summary> The product's model id. </summary>
    ModelId ProductId { get; }

    /// <summary> The instances placed inside the product. </summary>
    IEnumerable<IProductInstance> NestedInstances { get; }
}
