using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Connection;

/// <summary>
/// A read connection to an open models repository; dispose it to release the repository.
/// </summary>
public interface IRepositoryReadConnection : IRepositoryReadAccess, IDisposable
{
    /// <summary> The products (models) stored in the repository, as read-only views. </summary>
    IReadOnlyList<IReadOnlyProduct> GetProducts(ObjectAccessStrategy strategy);
}
