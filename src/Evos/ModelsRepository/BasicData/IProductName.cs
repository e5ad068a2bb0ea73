namespace Evos.ModelsRepository.BasicData;

/// <summary>
/// The predefined family of the name of a product.
/// </summary>
public interface IProductName
{
    string Name { get; }
}
