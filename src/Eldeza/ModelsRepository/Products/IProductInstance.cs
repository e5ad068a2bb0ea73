using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// An instance of a product stored in the models repository.
/// </summary>
public interface IProductInstance : IProductInstanceComposition
{
    /// <summary> The product the instance is of. </summary>
    IProduct Product { get; }

    /// <summary> The instance's object id in the repository. </summary>
    InstanceId Id { get; }

    /// <summary> The first family of the facade <paramref name="facadeId"/>, or null. </summary>
    ProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);
}
