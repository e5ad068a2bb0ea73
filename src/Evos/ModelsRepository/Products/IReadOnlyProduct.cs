using System.Collections.Generic;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;

namespace Evos.ModelsRepository.Products;

/// <summary>
/// A product (a model) of the repository, read only.
/// </summary>
public interface IReadOnlyProduct
{
    ModelId ModelId { get; }

    /// <summary> The families attached to the product. </summary>
    IEnumerable<IFamily> Families { get; }
}

/// <summary>
/// An instance placed inside a product, read only.
/// </summary>
public interface IReadOnlyProductInstance
{
    RepositoryObjectId Id { get; }

    /// <summary> The product that holds the instance. </summary>
    IReadOnlyProduct Owner { get; }
}
