using System;
using System.Collections.Generic;
using Evos.ModelsRepository.BasicData;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.ObjectsProperties;
using Evos.ModelsRepository.Products;

namespace Evos.ModelsRepository.PredefinedFamilies;

/// <summary>
/// A predefined family attached to a product, read through its facade <typeparamref name="T"/>. The
/// default value stands for no family (<see cref="IsValid"/> is false).
/// </summary>
public readonly struct PredefinedFamily<T>
    where T : class
{
    private readonly Func<IFamily, T>? _facade;

    internal PredefinedFamily(IFamily family, Func<IFamily, T> facade)
    {
        Family = family;
        _facade = facade;
    }

    /// <summary> The family, or null for no family. </summary>
    public IFamily? Family { get; }

    /// <summary> True when there is a family. </summary>
    public bool IsValid => Family != null;

    /// <summary> The family's values as the facade, or null for no family. </summary>
    public T? Facade() => Family == null || _facade == null ? null : _facade(Family);
}

/// <summary>
/// The families every repository knows (a product's name ...), with the facades they are read by.
/// </summary>
public static class PredefinedFamilyDescriptions
{
    /// <summary> The field of a product's name. </summary>
    public static DataValueFieldId ProductNameField { get; } = new("Name");

    /// <summary> The family of a product's name. </summary>
    public static IFamilyDescription ProductName { get; } =
        new Description("Наименование продукта", new Property(ProductNameField, "Наименование"));

    /// <summary> All the predefined families. </summary>
    public static IReadOnlyList<IFamilyDescription> All { get; } = new[] { ProductName };

    /// <summary> The families of <paramref name="product"/> of the facade <typeparamref name="T"/>. </summary>
    public static IEnumerable<PredefinedFamily<T>> GetPredefinedFamilies<T>(this IReadOnlyProduct product)
        where T : class
    {
        if (product == null) throw new ArgumentNullException(nameof(product));
        if (typeof(T) != typeof(IProductName))
        {
            yield break;
        }

        foreach (IFamily family in product.Families)
        {
            if (ReferenceEquals(family.FamilyDescription, ProductName))
            {
                yield return new PredefinedFamily<T>(family, f => (T)(object)new ProductNameFacade(f));
            }
        }
    }

    private sealed class ProductNameFacade : IProductName
    {
        private readonly IFamily _family;

        public ProductNameFacade(IFamily family) => _family = family;

        public string Name => _family.GetValue(ProductNameField) as string ?? string.Empty;
    }

    private sealed class Description : IFamilyDescription
    {
        public Description(string name, params IPropertyDescription[] properties)
        {
            Name = name;
            Properties = properties;
        }

        public string Name { get; }

        public IEnumerable<IPropertyDescription> Properties { get; }

        public override string ToString() => Name;
    }

    private sealed class Property : IPropertyDescription
    {
        public Property(DataValueFieldId propertyId, string name)
        {
            PropertyId = propertyId;
            Name = name;
        }

        public DataValueFieldId PropertyId { get; }

        public string Name { get; }
    }
}
