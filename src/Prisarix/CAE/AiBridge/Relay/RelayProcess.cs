using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Prisarix.Utils;

namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>Starts, inspects and stops the processes of the Relay Exe.</summary>
[Component]
public sealed class RelayProcess : IRelayProcess
{
  /// <summary>How long the Host waits for a Relay to vanish before it moves on without it.</summary>
  private static readonly TimeSpan ExitTimeout = TimeSpan.FromSeconds(5);

  public int? Start(string path, ImmutableArray<string> arguments)
  {
    Guard.ThrowIf.Argument.IsNull(path, nameof(path));

    /* The Relay is told to serve over HTTP, next to the arguments it is given. */
    ProcessStartInfo info = new ProcessStartInfo(path, RelayCommandLine.Arguments(arguments.Add("--http")))
    {
      // With shell execute on, no output is redirected and the process starts as from Explorer.
      UseShellExecute = true,
      WorkingDirectory = Path.GetDirectoryName(path) ?? string.Empty
    };

    using Process? process = Process.Start(info);

    // Null when Start reused a process or started none; the Process object is disposed but the
    // child keeps running.
    return process?.Id;
  }

  public bool IsAlive(int processId)
  {
    try
    {
      using Process process = Process.GetProcessById(processId);

      // An id no longer used throws ArgumentException, which counts as not alive.
      return process.HasExited is false;
    }
    catch (Exception ex) when (ex is ArgumentException or InvalidOperationException or Win32Exception)
    {
      return false;
    }
  }

  public void Stop(int processId, string path)
  {
    Guard.ThrowIf.Argument.IsNull(path, nameof(path));

    try
    {
      using Process process = Process.GetProcessById(processId);

      /* The id is reusable, so only a process still running the relay's own exe is stopped. */
      if (string.Equals(process.MainModule?.FileName, path, StringComparison.OrdinalIgnoreCase) is false)
        return;

      // Kill does not wait, so the wait after it lets a caller restart without finding the old
      // Relay still there.
      process.Kill();
      process.WaitForExit((int)ExitTimeout.TotalMilliseconds);
    }
    catch (Exception ex) when (ex is ArgumentException or InvalidOperationException or Win32Exception)
    {
      /* It is gone already, or it cannot be accessed. */
    }
  }
}
