using System;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   How the Streamable HTTP relay is spoken of on disk and on the command line. <c>CwMcp</c> (the server) writes these
///   file while the AI assistant reads them: the Contract project is the only thing the two have in common.
/// </summary>
public static class HttpRelayFiles
{
	/// <summary>
	///   Another way to start the relay: <c>CwMcp &lt;folder&gt; --http</c> (no <c>--http</c>, the very same process ack as
	///   the pipe relay's).
	/// </summary>
	public const string Argument = "--http";

	/// <summary>
	///   What the state file is called, in a documents <c>AiBridge</c> folder.
	/// </summary>
	public const string StateFileName = "http-relay.json";

	/// <summary>
	///   Reads the HTTP relay of <paramref name="folder" /> alive, or <c>null</c> if none is or its state file is
	///   unreadable.
	/// </summary>
	public static HttpRelayState? ReadState(string folder)
	{
		Guard.ThrowIf.Argument.IsNull(folder);

		try
		{
			HttpRelayState? state = BridgeJson.Deserialize<HttpRelayState>(File.ReadAllText(Path.Combine(folder, StateFileName), Encoding.UTF8));

			// A file that parses but lacks a usable port (1 to 65535), key or server path counts
			// as no relay, same as a missing file.
			return state is { Port: > 0 and <= 65535, Key.Length: > 0, ServerPath.Length: > 0 } ? state : null;
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or JsonException)
		{
			return null;
		}
	}

	/// <summary>
	///   Writes <paramref name="state" /> in <paramref name="folder" />.
	/// </summary>
	public static void WriteState(string folder, HttpRelayState state)
	{
		Guard.ThrowIf.Argument.IsNull(folder);
		Guard.ThrowIf.Argument.IsNull(state);

		// Creates the folder first so the first write on a fresh machine does not fail.
		Directory.CreateDirectory(folder);
		// UTF-8 without a byte order mark; ReadState reads it back as UTF-8.
		File.WriteAllText(Path.Combine(folder, StateFileName), BridgeJson.Serialize(state), new UTF8Encoding(false));
	}

	/// <summary>
	///   Adds <paramref name="text" /> at the end of the stderr log <paramref name="path" />.
	/// </summary>
	public static void AppendError(string path, string text)
	{
		Guard.ThrowIf.Argument.IsNull(path);
		Guard.ThrowIf.Argument.IsNull(text);

		// Logging is best effort: a locked or forbidden log file is silently skipped rather than
		// breaking the caller.
		try
		{
			// A bare file name has no directory; CreateDirectory is skipped for it.
			string? directory = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(directory))
				Directory.CreateDirectory(directory);
			File.AppendAllText(path, $"{DateTimeOffset.Now:O} {text}{Environment.NewLine}", new UTF8Encoding(false));
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
		{
		}
	}
}
