using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A read-only view of a repository object that carries families and nested instances: a product or
/// a product instance.
/// </summary>
public interface IReadOnlyProductInstanceComposition
{
    /// <summary> The instances placed inside the object, in the repository's order. </summary>
    IEnumerable<IReadOnlyProductInstanceComposition> NestedInstances { get; }

    /// <summary>
    /// The predefined family of the facade <typeparamref name="T"/> (a name, a level, a placement);
    /// false when the object has none.
    /// </summary>
    bool TryGetPredefinedFacade<T>([NotNullWhen(true)] out T? facade)
        where T : class;
}
