using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Hosting;

/// <summary>
/// The time of the program.
/// </summary>
internal interface IClock
{
    /// <summary>
    /// The time now.
    /// </summary>
    DateTimeOffset Now { get; }

    /// <summary>
    /// A task that completes after the given time or earlier when the signal stops it.
    /// </summary>
    /// <param name="delay">The time to wait.</param>
    /// <param name="cancellationToken">The signal that stops the wait.</param>
    /// <returns>The task of the wait.</returns>
    Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken);
}
