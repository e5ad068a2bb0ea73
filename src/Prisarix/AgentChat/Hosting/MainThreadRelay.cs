/*
 * Captures the creating thread and its synchronization context. Raise runs the action inline on
 * that thread and posts it to the context from any other thread. With no context, it runs the
 * action on the caller's thread and logs that. Disposal stops later runs, including posts already
 * queued.
 */
using System;
using System.Threading;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Hosting;

internal sealed class MainThreadRelay : Disposable
{
	private readonly Action _action;
	private readonly string _eventName;
	private readonly IChatLog _log;
	/// <summary>
	/// Both are captured at construction, so the relay must be built on the thread the action
	/// belongs to.
	/// </summary>
	private readonly int _threadId = Environment.CurrentManagedThreadId;
	private readonly SynchronizationContext? _context = SynchronizationContext.Current;
	private bool _isFreed;

	public MainThreadRelay(Action action, string eventName, IChatLog log)
	{
		Guard.ThrowIf.Argument.IsNull(action);
		Guard.ThrowIf.Argument.IsNull(eventName);
		Guard.ThrowIf.Argument.IsNull(log);

		_action = action;
		_eventName = eventName;
		_log = log;
	}

	public void Raise()
	{
		if (_isFreed)
		{
			return;
		}

		if (Environment.CurrentManagedThreadId == _threadId)
		{
			_action();
			return;
		}

		// No context was captured, so the action runs on whichever thread raised it.
		if (_context is null)
		{
			ReportOtherThread();
			_action();
			return;
		}

		// Post returns at once; the action runs later on the captured context.
		_context.Post(_ =>
		{
			RaiseFromOtherThread();
		}, null);
	}

	protected override void FreeManagedResources()
	{
		_isFreed = true;
	}

	private void RaiseFromOtherThread()
	{
		// Disposal may land between the post and its run; this check drops the late call.
		if (_isFreed)
		{
			return;
		}
		ReportOtherThread();
		_action();
	}

	private void ReportOtherThread()
	{
		_log.Write($"The product raised {_eventName} off the UI thread.");
	}
}
