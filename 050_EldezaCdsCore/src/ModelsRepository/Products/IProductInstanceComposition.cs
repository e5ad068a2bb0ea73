using System.Collections.Generic;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A repository object that carries families: a product or a product instance.
/// </summary>
public interface IProductInstanceComposition
{
    /// <summary> The families attached to the object. </summary>
    IEnumerable<IFamily> Families { get; }
}
