/*
 * Contract for a disposable object that exposes an IPublisher instance.
 */
using System;

namespace Eldeza.Cds.Core.Publisher.PublisherScope
{

    public interface IPublisherLifetime : IDisposable
    {
        IPublisher Publisher { get; }
    }
}
