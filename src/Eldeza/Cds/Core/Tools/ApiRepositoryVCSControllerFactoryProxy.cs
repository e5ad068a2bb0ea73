/*
 * Creates VCS controllers through an interface by calling the static
 * ApiRepositoryVCSControllerFactory. This lets callers swap or mock controller creation.
 */
using Eldeza.Api.Repository.VCS;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.ModelsRepository;
using Prisarix.Common.Guard;
using ApiRepositoryVCSControllerFactory = Eldeza.Api.Repository.ApiRepositoryVCSControllerFactory;

namespace Eldeza.Cds.Core.Tools
{
    public sealed class ApiRepositoryVCSControllerFactoryProxy
        : IApiRepositoryVCSControllerFactoryProxy
    {
        public IApiRepositoryVCSController CreateController(IConcurrentRepository repository)
        {
            // A null repository is rejected before it can reach the static factory.
            ThrowIf.Argument.IsNull(repository, nameof(repository));

            return ApiRepositoryVCSControllerFactory.CreateVCSController(repository);
        }
    }
}
