using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The predefined family that links a product instance to the system product it belongs to.
/// </summary>
public interface ICurrentSystemSelection
{
    /// <summary> The system product, or <see cref="RepositoryObjectId.Empty"/>. </summary>
    RepositoryObjectId SystemId { get; }
}
