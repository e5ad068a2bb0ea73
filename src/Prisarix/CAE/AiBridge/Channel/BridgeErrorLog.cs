using System;
using System.IO;
using System.Text;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Writes a failed command processing into an error log.</summary>
public sealed class BridgeErrorLog
{
  private readonly string _path;

  private readonly object _gate = new();

  /// <summary>Initializes the log over its file.</summary>
  /// <param name="path">The full path of the error log file.</param>
  public BridgeErrorLog(string path)
  {
    Guard.ThrowIf.Argument.IsNull(path, nameof(path));

    _path = path;
  }

  /// <summary>Writes one failure into the log, one line of its own and nothing when not possible.</summary>
  /// <param name="exception">The failure to write.</param>
  /// <remarks>
  ///   Writing the log must never fail a command processing that already failed by itself,
  ///   so a log that cannot be written drops the entry.
  /// </remarks>
  public void Write(Exception exception)
  {
    Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));

    // Local time with offset in round-trip form, and the full exception text with its stack on the
    // same entry.
    string entry = $"{DateTimeOffset.Now:O} {exception}{Environment.NewLine}";

    // The lock keeps entries from two threads from interleaving or failing on a shared file.
    lock (_gate)
    {
      try
      {
        // UTF-8 without BOM, so appending to an existing file writes no marker mid-file.
        File.AppendAllText(_path, entry, new UTF8Encoding(false));
      }
      catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
      {
      }
    }
  }
}
