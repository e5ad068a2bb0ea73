using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// The write access to an open models repository, given for the time of one write transaction.
/// The repository engine supplies the implementation.
/// </summary>
public abstract class RepositoryWriteAccess
{
    /// <summary> Reads the repository within the write transaction. </summary>
    public abstract IRepositoryReadAccess ReadAccess { get; }

    /// <summary> The products stored in the repository. </summary>
    public abstract IEnumerable<IProduct> GetProducts();

    /// <summary> The product with <paramref name="productId"/>. </summary>
    public abstract IProduct GetProduct(ModelId productId);

    /// <summary> Creates an empty product in the repository. </summary>
    public abstract IProduct NewProduct();

    /// <summary> Creates a product that repeats <paramref name="repeatedProduct"/> along <paramref name="length"/>. </summary>
    public abstract IProduct NewRepeater(IProduct repeatedProduct, Length length);

    /// <summary> Creates an empty custom family description named <paramref name="name"/>. </summary>
    public abstract ICustomFamilyDescription NewCustomFamilyDescription(string name, CustomOptionType optionType);
}
