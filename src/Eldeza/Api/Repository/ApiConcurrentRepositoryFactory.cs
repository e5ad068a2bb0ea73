using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;

namespace Eldeza.Api.Repository;

/// <summary>
/// Opens the concurrent repositories of projects. The repository engine supplies the implementation.
/// </summary>
public abstract class ApiConcurrentRepositoryFactory
{
    /// <summary> Opens the existing repository at <paramref name="projectLocation"/>. </summary>
    public abstract IConcurrentRepository OpenRepository(IProjectLocation projectLocation);

    /// <summary> Creates an empty repository at <paramref name="projectLocation"/> and opens it. </summary>
    public abstract IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation);
}
