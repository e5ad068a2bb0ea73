/*
 * Builds a publisher together with the scope that owns its dependencies, and returns both wrapped
 * in a lifetime object. Disposing that object releases the scope.
 */
using Evos.Api.Model.Output;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository;

namespace Eldeza.Cds.Core.Publisher.PublisherScope;

public sealed class PublisherFactory
{
    public IPublisherLifetime CreatePublisher(IConcurrentRepository repository, IResultOutput resultOutput)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        // The result output is not checked here. The scope's constructor rejects a null output.
        var publisherScope = new PublisherScope(resultOutput, repository);

        var publisher = publisherScope.Resolve<IPublisher>();

        return new PublisherLifetime(publisherScope, publisher);
    }
}
