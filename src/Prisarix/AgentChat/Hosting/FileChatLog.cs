/*
 * Appends one timestamped line per message to a single file. On construction it creates the folder
 * and moves the previous session's log aside. IO and access errors are swallowed, so logging never
 * fails on them.
 */
using System;
using System.Globalization;
using System.IO;

namespace Prisarix.AgentChat.Hosting;

internal sealed class FileChatLog : IChatLog
{
	private readonly IClock _clock;
	private readonly string _path;
	/// <summary>
	/// Serializes appends from several threads through this instance.
	/// </summary>
	private readonly object _gate = new object();

	public FileChatLog(string path, IClock clock)
	{
		Guard.ThrowIf.Argument.IsNull(path);
		Guard.ThrowIf.Argument.IsNull(clock);

		_path = path;
		_clock = clock;
		IgnoreFileProblems(StartSession);
	}

	public void Write(string message)
	{
		Guard.ThrowIf.Argument.IsNull(message);

		// The invariant culture keeps digits and separators fixed whatever the user's locale; the
		// time comes from the injected clock.
		var line = $"{_clock.Now.ToString("yyyy-MM-dd HH:mm:ss.fff zzz", CultureInfo.InvariantCulture)} {message}{Environment.NewLine}";
		lock (_gate)
		{
			IgnoreFileProblems(() => File.AppendAllText(_path, line));
		}
	}

	/// <summary>
	/// Only IO and access errors are swallowed; any other exception still propagates.
	/// </summary>
	private static void IgnoreFileProblems(Action action)
	{
		try
		{
			action();
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
		{
		}
	}

	private void StartSession()
	{
		string? folder = Path.GetDirectoryName(_path);
		// A bare file name has an empty folder, so nothing is created.
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		if (File.Exists(_path))
		{
			// Example: "AgentChat.log" becomes "AgentChat.previous.log"; overwrite keeps just one
			// earlier session.
			File.Move(_path, Path.ChangeExtension(_path, ".previous" + Path.GetExtension(_path)), overwrite: true);
		}
	}
}
