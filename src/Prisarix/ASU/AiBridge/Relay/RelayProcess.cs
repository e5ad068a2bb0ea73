/*
 * Starts the relay with `--http` through the shell. It can also tell whether a process id is still
 * alive and kill a relay by id. Every failure to look up or kill a process is swallowed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Prisarix.Utils;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// Starts and stops processes of the relay.
/// </summary>
[Component]
public sealed class RelayProcess : IRelayProcess
{
	private static readonly TimeSpan ExitTimeout = TimeSpan.FromSeconds(5);

	/// <inheritdoc/>
	public int? Start(string path)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		var info = new ProcessStartInfo(path, "--http")
		{
			WorkingDirectory = Path.GetDirectoryName(path) ?? string.Empty,
			UseShellExecute = true,
		};
		// `Process.Start` returns null when no new process was started, which gives a null id
		// here.
		using var process = Process.Start(info);
		return process?.Id;
	}

	/// <inheritdoc/>
	public bool IsAlive(int processId)
	{
		try
		{
			using var process = Process.GetProcessById(processId);
			return !process.HasExited;
		}
		catch (Exception error) when (error is ArgumentException or InvalidOperationException or Win32Exception)
		{
			// An unknown or exited id counts as not alive.
			return false;
		}
	}

	/// <inheritdoc/>
	public void Stop(int processId, string path)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		try
		{
			using var process = Process.GetProcessById(processId);
			// The executable path must match, so a reused id that belongs to another program is
			// left running.
			if (!string.Equals(process.MainModule?.FileName, path, StringComparison.OrdinalIgnoreCase))
				return;
			process.Kill();
			// The wait is bounded by `ExitTimeout`; the caller confirms the stop by watching the
			// event.
			process.WaitForExit((int)ExitTimeout.TotalMilliseconds);
		}
		catch (Exception error) when (error is ArgumentException or InvalidOperationException or Win32Exception)
		{
		}
	}
}
