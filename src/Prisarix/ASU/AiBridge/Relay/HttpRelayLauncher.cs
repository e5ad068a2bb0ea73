/*
 * Brings the relay up in a set order. The installed relay is copied into a per-version folder, and
 * a named event is checked to see whether a relay is already listening. A listening relay that
 * runs from the same copy is adopted; any other is stopped first and this copy is started. The
 * named event (`_setup.MarkerName`) and the state file in `_setup.Folder` are shared with the
 * relay process and are the only signals polled. Each failure is appended to `_setup.ErrorLog` and
 * reported as `RelayNotStarted`.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// Launches the relay used to reach external AI clients.
/// </summary>
[Component]
public sealed class HttpRelayLauncher : IHttpRelayLauncher
{
	private readonly IHttpRelaySetup _setup;
	private readonly IRelayProcess _process;

	/// <summary>
	/// Initializes a new instance of the <see cref="HttpRelayLauncher"/> class.
	/// </summary>
	public HttpRelayLauncher(IHttpRelaySetup setup, IRelayProcess process)
	{
		Guard.ThrowIf.Argument.IsNull(setup, nameof(setup));
		Guard.ThrowIf.Argument.IsNull(process, nameof(process));
		_setup = setup;
		_process = process;
	}

	/// <summary>
	/// Brings the relay up without prompting: copies this version next to other
	/// clients, adopts a relay that is already running, or stops one that is old
	/// and starts this copy in its place.
	/// </summary>
	public HttpRelayStart Start()
	{
		if (!File.Exists(_setup.Installed))
			return new RelayNotInstalled(_setup.NotInstalledMessage);

		string copy;
		HttpRelayState? before;
		try
		{
			copy = RelayCopies.CopyOf(_setup.Installed, _setup.Folder);
		}
		catch (Exception error) when (error is IOException or UnauthorizedAccessException)
		{
			return NotStarted($"Could not copy {_setup.Installed}: {error}");
		}
		before = HttpRelayFiles.ReadState(_setup.Folder);

		// A state file together with a signalled event means a relay is up; without both, a new
		// copy is started straight away.
		if (before is not null && MarkerNow() is Marker.Ready)
		{
			// Paths are compared ignoring case, as Windows paths are.
			if (string.Equals(before.ServerPath, copy, StringComparison.OrdinalIgnoreCase))
				return new RelayRunning(before, addressIsNew: false);
			_process.Stop(before.ProcessId, before.ServerPath);
			// If the old relay does not release the event within `StopTimeout`, it is still
			// reported as running, so a second relay is not started beside it.
			if (!WaitStopped())
				return new RelayRunning(before, addressIsNew: false);
		}
		return StartCopy(copy, before);
	}

	private HttpRelayStart StartCopy(string copy, HttpRelayState? before)
	{
		int? started;
		try { started = _process.Start(copy); }
		catch (System.ComponentModel.Win32Exception error)
		{ return NotStarted($"Windows did not start {copy}: {error.Message}"); }

		if (started is not { } processId)
			return NotStarted($"Windows started no process for {copy}");

		// The state is read again after the event is signalled, so the result carries what the new
		// process wrote.
		if (!WaitReady(processId) || HttpRelayFiles.ReadState(_setup.Folder) is not { } state)
			return NotStarted($"{copy} (process {processId}) did not start listening");
		// Other copies are deleted only once the new copy is listening.
		RelayCopies.RemoveOthers(_setup.Folder, copy);
		// The address counts as new when there was no earlier state or the port or key changed,
		// e.g. port 5000 before and 5001 now.
		return new RelayRunning(state, before is null || before.Port != state.Port || before.Key != state.Key);
	}

	private bool WaitReady(int processId)
	{
		var clock = Stopwatch.StartNew();
		while (clock.Elapsed < _setup.ReadyTimeout)
		{
			var marker = MarkerNow();
			if (marker is Marker.Ready)
				return true;
			// An absent event plus a dead process ends the wait early instead of running out
			// `ReadyTimeout`; while the event exists but is unset, waiting goes on.
			if (marker is Marker.Absent && !_process.IsAlive(processId))
				return false;
			Thread.Sleep(Poll);
		}
		return false;
	}

	private bool WaitStopped()
	{
		var clock = Stopwatch.StartNew();
		while (MarkerNow() is not Marker.Absent)
		{
			if (clock.Elapsed >= StopTimeout)
				return false;
			Thread.Sleep(Poll);
		}
		return true;
	}

	private Marker MarkerNow()
	{
		// No event means no relay; an unset event means starting; a set one means ready.
		if (!EventWaitHandle.TryOpenExisting(_setup.MarkerName, out var marker))
			return Marker.Absent;
		using (marker)
			return marker.WaitOne(0) ? Marker.Ready : Marker.Starting;
	}

	private RelayNotStarted NotStarted(string reason)
	{
		HttpRelayFiles.AppendError(_setup.ErrorLog, reason);
		return new RelayNotStarted(_setup.ErrorLog);
	}

	private static readonly TimeSpan Poll = TimeSpan.FromMilliseconds(100);
	private static readonly TimeSpan StopTimeout = TimeSpan.FromSeconds(5);

	private enum Marker { Absent, Starting, Ready }
}
