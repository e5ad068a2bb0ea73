using System;
using System.IO;

namespace Prisarix.ASU.AiBridge.Relay;

/// <summary>
/// The copies of the relay that each client keeps for itself.
/// </summary>
public static class RelayCopies
{
	/// <summary>
	/// Copies the relay to its own place in the folder, unless an identical copy
	/// is already there.
	/// </summary>
	/// <param name="source">The file to copy; it can sit somewhere else.</param>
	/// <param name="folder">The root of the relay folder.</param>
	/// <returns>The copy that was made, or that was already there.</returns>
	public static string CopyOf(string source, string folder)
	{
		Guard.ThrowIf.Argument.IsNull(source, nameof(source));
		Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));

		var info = new FileInfo(source);
		// The folder name is built from the source's write time in ticks and its length, both in
		// hex. A length of 4096 gives "1000". A rebuilt relay therefore gets its own folder.
		var directory = Path.Combine(folder, $"{info.LastWriteTimeUtc.Ticks:x}-{info.Length:x}");
		var copy = Path.Combine(directory, info.Name);
		if (File.Exists(copy))
			return copy;

		// The copy is written under a temporary name and then moved. An interrupted copy never
		// leaves a file that the File.Exists check above would accept.
		var partial = copy + ".part";
		Directory.CreateDirectory(Path.GetDirectoryName(copy) ?? folder);
		File.Copy(source, partial, overwrite: true);
		File.Move(partial, copy, overwrite: true);
		return copy;
	}

	/// <summary>
	/// Removes every copy of the relay in the folder, save the one in use.
	/// </summary>
	public static void RemoveOthers(string folder, string copy)
	{
		Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));
		Guard.ThrowIf.Argument.IsNull(copy, nameof(copy));

		if (!Directory.Exists(folder))
			return;
		var keep = Path.GetDirectoryName(Path.GetFullPath(copy));
		foreach (var directory in Directory.GetDirectories(folder))
		{
			if (string.Equals(Path.GetFullPath(directory), keep, StringComparison.OrdinalIgnoreCase))
				continue;
			try
			{
				// A folder that cannot be deleted, for example one with a relay still running from
				// it, is skipped silently.
				Directory.Delete(directory, recursive: true);
			}
			catch (Exception error) when (error is IOException or UnauthorizedAccessException)
			{
			}
		}
	}
}
