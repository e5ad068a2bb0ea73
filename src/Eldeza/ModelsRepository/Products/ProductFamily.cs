using System;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A family attached to a product.
/// </summary>
public readonly struct ProductFamily
{
    public ProductFamily(IFamily family)
    {
        Family = family ?? throw new ArgumentNullException(nameof(family));
    }

    public IFamily Family { get; }
}
