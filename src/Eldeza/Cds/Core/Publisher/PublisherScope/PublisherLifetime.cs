/*
 * Keeps a resolved publisher usable for as long as its dependency scope is alive. Disposing this
 * object disposes that scope.
 */
using Prisarix.Common.Guard;
using System;

namespace Eldeza.Cds.Core.Publisher.PublisherScope;

public sealed class PublisherLifetime : IPublisherLifetime, IDisposable
{
    private readonly PublisherScope _publisherScope;

    public PublisherLifetime(PublisherScope publisherScope, IPublisher publisher)
    {
        Guard.ThrowIf.Argument.IsNull(publisher, nameof(publisher));
        Guard.ThrowIf.Argument.IsNull(publisherScope, nameof(publisherScope));

        _publisherScope = publisherScope;
        Publisher = publisher;
    }

    public IPublisher Publisher { get; }

    public void Dispose()
    {
        // Disposes only the scope. The publisher is not disposed separately, and any service
        // resolved from the scope may no longer work afterwards.
        _publisherScope.Dispose();
    }
}
