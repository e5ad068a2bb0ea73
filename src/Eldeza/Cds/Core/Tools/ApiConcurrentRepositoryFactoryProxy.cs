/*
 * Exposes the concrete concurrent repository factory through the
 * IApiConcurrentRepositoryFactoryProxy interface. Both open calls are passed straight to the
 * wrapped factory with the same project location.
 */
using Eldeza.Api.Repository;
using Eldeza.Cds.Core.Tools.Interfaces;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Core.Tools
{
    public sealed class ApiConcurrentRepositoryFactoryProxy
        : IApiConcurrentRepositoryFactoryProxy
    {
        private readonly ApiConcurrentRepositoryFactory _factory;
        public ApiConcurrentRepositoryFactoryProxy(
            ApiConcurrentRepositoryFactory factory)
        {
            // A null factory is rejected here, so the forwarding methods never need to check it.
            ThrowIf.Argument.IsNull(factory, nameof(factory));

            _factory = factory;
        }

        public IConcurrentRepository OpenRepository(IProjectLocation projectLocation)
        {
            return _factory.OpenRepository(projectLocation);
        }

        public IConcurrentRepository OpenNewRepository(IProjectLocation projectLocation)
        {
            return _factory.OpenNewRepository(projectLocation);
        }
    }
}
