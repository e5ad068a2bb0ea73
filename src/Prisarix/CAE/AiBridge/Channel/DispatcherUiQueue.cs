using Prisarix.Utils;
using static Prisarix.Guard.ThrowIf;
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
/// The user interface queue over the dispatcher of evviVel.
/// </summary>
public sealed class DispatcherUiQueue
{
	private readonly Dispatcher _dispatcher;

	public DispatcherUiQueue(Dispatcher dispatcher)
	{
		Argument.IsNull(dispatcher);

		_dispatcher = dispatcher;
	}

	/// <summary>
	/// Performs <paramref name="work"/> on the user interface thread and returns its result.
	/// </summary>
	public Task<T> RunAsync<T>(Func<T> work)
	{
		Argument.IsNull(work);

		// Background priority runs the work after input and rendering, so the assistant does not
		// stall the host's interface. The task completes on the dispatcher's schedule, not the
		// caller's.
		return _dispatcher.InvokeAsync(work, DispatcherPriority.Background).Task;
	}
}
