using System;
using System.IO;

namespace Prisarix.CAE.AiBridge.Relay;

/// <summary>Lays the copies of the Relay Exe into a folder, each one of its own path, and clears the old ones.</summary>
/// <remarks>
///   An Exe cannot be replaced while a process runs it, so a copy is never overwritten:
///   a rebuilt Relay Exe gets a path of its own, and the caller clears the others.
/// </remarks>
public static class RelayCopies
{
  /// <summary>Copies the Relay Exe into the folder under a path of its own and gives the path back.</summary>
  /// <param name="source">The Relay Exe the Extension ships.</param>
  /// <param name="folder">The folder that holds its copies.</param>
  /// <returns>The path of the copy, to start this time and to keep while its process runs.</returns>
  /// <remarks>
  ///   The path tells a copy apart: the name of its directory holds the last write time of the source
  ///   and the length of the Exe, so a copy already at hand is used and a rebuilt one gets a path of
  ///   its own, next to the copy that still runs.
  /// </remarks>
  public static string CopyOf(string source, string folder)
  {
    Guard.ThrowIf.Argument.IsNull(source, nameof(source));
    Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));

    FileInfo info = new FileInfo(source);
    // Ticks and length in hex, e.g. 0x8dc...-1a2b, so a rebuilt Exe of equal length still differs
    // by its write time.
    string directory = Path.Combine(folder, $"{info.LastWriteTimeUtc.Ticks:x}-{info.Length:x}", info.Name);

    // A copy at this path is taken as complete, since it only appears through the move of a
    // finished part file.
    if (File.Exists(directory))
      return directory;

    /* Written under a name of its own first, so a crash in the middle leaves no copy to start. */
    string part = $"{directory}.part";
    Directory.CreateDirectory(Path.GetDirectoryName(directory) ?? folder);
    // A part file left by an earlier crash is overwritten rather than failing the copy.
    File.Copy(source, part, overwrite: true);
    // The move is the last step, so the final path only ever names a fully written copy.
    File.Move(part, directory, overwrite: true);

    return directory;
  }

  /// <summary>Deletes every copy in the folder bar the one directory holding the copy of this process.</summary>
  /// <param name="folder">The folder that holds the copies of the Relay Exe.</param>
  /// <param name="copy">The copy this process runs of, whose directory is not deleted.</param>
  /// <remarks>
  ///   A directory that cannot be deleted, such as one whose Exe is still in use, is left to the next clear.
  /// </remarks>
  public static void RemoveOthers(string folder, string copy)
  {
    Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));
    Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

    if (Directory.Exists(folder) is false)
      return;

    // Full paths on both sides, so a relative or differently cased copy path still spares its own
    // directory.
    string? own = Path.GetDirectoryName(Path.GetFullPath(copy));

    foreach (string directory in Directory.GetDirectories(folder))
    {
      // Only directories are cleared; loose files in the folder stay untouched.
      if (string.Equals(Path.GetFullPath(directory), own, StringComparison.OrdinalIgnoreCase))
        continue;

      try
      {
        // Deleting a directory whose Exe still runs throws, which is how a running copy survives.
        Directory.Delete(directory, recursive: true);
      }
      catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
      {
      }
    }
  }
}
