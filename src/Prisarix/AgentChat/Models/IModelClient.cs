namespace Prisarix.AgentChat.Models;

using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Sends a request on a model and gives the events of the reply until it is complete.
/// </summary>
internal interface IModelClient
{
    /// <summary>
    /// Gives the asynchronous enumeration of the events of the request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <param name="cancellationToken">The signal canceling the request.</param>
    IAsyncEnumerable<ModelEvent> StreamAsync(ModelRequest request, CancellationToken cancellationToken);
}
