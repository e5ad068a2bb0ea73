/*
 * Supplies IClock with the current UTC time and a cancellable wait based on Task.Delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prisarix.AgentChat.Hosting;

internal sealed class SystemClock : IClock
{
	public DateTimeOffset Now => DateTimeOffset.UtcNow;
	public Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken) => Task.Delay(delay, cancellationToken);
}
