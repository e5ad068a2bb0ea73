namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// An instance of a product stored in the models repository.
/// </summary>
public interface IProductInstance : IProductInstanceComposition
{
    /// <summary> The product the instance is of. </summary>
    IProduct Product { get; }
}
