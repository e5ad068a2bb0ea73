using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A family attached to a product instance.
/// </summary>
public readonly struct ProductInstanceFamily
{
    public ProductInstanceFamily(IFamily family)
    {
        Family = family ?? throw new ArgumentNullException(nameof(family));
    }

    public IFamily Family { get; }

    /// <summary> The family's property <paramref name="fieldId"/> of type <typeparamref name="T"/>. </summary>
    /// <exception cref="InvalidOperationException">The family has no such property of that type.</exception>
    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        foreach (IPropertyInstance property in Family.GetProperties())
        {
            if (Equals(property.FieldId.DataFieldId, fieldId) && property is IPropertyInstance<T> typed)
            {
                return typed;
            }
        }

        throw new InvalidOperationException($"The family '{Family.FamilyDescription.Name}' has no property '{fieldId}' of type '{typeof(T).Name}'.");
    }
}
