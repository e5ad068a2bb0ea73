using Evos.ModelsRepository.Connection;

namespace Evos.ModelsRepository;

/// <summary>
/// A models repository that several writers may open at once.
/// </summary>
public interface IConcurrentRepository
{
    /// <summary>
    /// Opens a read connection. With <paramref name="includeHidden"/> the objects the repository
    /// hides from users are read too.
    /// </summary>
    IRepositoryReadConnection ReadConnection(bool includeHidden = false);
}
