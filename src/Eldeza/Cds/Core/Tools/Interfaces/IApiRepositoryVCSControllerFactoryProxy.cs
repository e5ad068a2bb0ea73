/*
 * Factory contract that creates a VCS controller for a given concurrent repository.
 */
using Eldeza.Api.Repository.VCS;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Tools.Interfaces
{
    public interface IApiRepositoryVCSControllerFactoryProxy
    {
        IApiRepositoryVCSController CreateController(IConcurrentRepository repository);
    }
}
