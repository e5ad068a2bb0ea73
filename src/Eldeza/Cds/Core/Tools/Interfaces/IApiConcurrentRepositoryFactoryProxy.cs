/*
 * Factory contract that opens an existing concurrent repository, or a new one, for a project
 * location.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IApiConcurrentRepositoryFactoryProxy
    {
        IConcurrentRepository OpenRepository(IProjectLocation projectLocation);
        IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation);
    }
}
