using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Repository;

/// <summary>
/// Creates repeaters: products that repeat a graphic product along a length.
/// </summary>
public sealed class ApiRepeaterFactory
{
    /// <summary>
    /// Creates, through <paramref name="access"/>, a product that repeats <paramref name="repeatedProduct"/>
    /// along <paramref name="length"/>.
    /// </summary>
    public IProduct CreateRepeater(RepositoryWriteAccess access, IProduct repeatedProduct, Length length)
    {
        if (access == null) throw new System.ArgumentNullException(nameof(access));
        if (repeatedProduct == null) throw new System.ArgumentNullException(nameof(repeatedProduct));
        if (length == null) throw new System.ArgumentNullException(nameof(length));

        return access.NewRepeater(repeatedProduct, length);
    }
}
