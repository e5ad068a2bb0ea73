using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// A product (a model) stored in the models repository.
/// </summary>
public interface IProduct : IProductInstanceComposition
{
    /// <summary> The product's object id in the repository. </summary>
    InstanceId Id { get; }

    /// <summary> The product's model id. </summary>
    ModelId ProductId { get; }

    /// <summary> The instances placed inside the product. </summary>
    IEnumerable<IProductInstance> NestedInstances { get; }

    /// <summary> The product as a read-only view. </summary>
    IReadOnlyProduct AsReadOnly();

    /// <summary> Attaches a family of <paramref name="familyDescription"/>; false when it cannot be attached. </summary>
    bool TryAddFamily(IFamilyDescription familyDescription, [NotNullWhen(true)] out IFamily? family);

    /// <summary> The first family of the facade <paramref name="facadeId"/>, or null. </summary>
    ProductFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

    /// <summary> Detaches <paramref name="family"/>; false when it cannot be detached. </summary>
    bool TryRemoveFamily(ProductFamily family);

    /// <summary> Places a new instance of <paramref name="product"/> inside this product. </summary>
    IProductInstance NewProductInstance(IProduct product);

    /// <summary> Removes the nested instance <paramref name="instanceId"/> from this product. </summary>
    void RemoveProductInstance(DataObjectId instanceId);
}
