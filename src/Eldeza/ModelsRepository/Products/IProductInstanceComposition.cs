using System.Collections.Generic;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A repository object that carries families: a product or a product instance.
/// </summary>
public interface IProductInstanceComposition
{
    /// <summary> The families attached to the object. </summary>
    IEnumerable<IFamily> Families { get; }

    /// <summary>
    /// The predefined family of the facade <typeparamref name="T"/>; when the object has none, one is
    /// attached for the time of the transaction.
    /// </summary>
    PredefinedFamily<T> GetOrAttachTransientFamily<T>()
        where T : class;

    /// <summary> The predefined family of the facade <typeparamref name="T"/>. </summary>
    /// <exception cref="System.InvalidOperationException">The object has no such family.</exception>
    PredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
        where T : class;
}
