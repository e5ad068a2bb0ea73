namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The predefined family of the name of a product or a product instance.
/// </summary>
public interface IProductName
{
    string Name { get; }
}
