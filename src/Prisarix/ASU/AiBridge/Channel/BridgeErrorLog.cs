using System;
using System.IO;
using System.Text;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Where the bridge writes what it could not report to the client.
/// </summary>
public sealed class BridgeErrorLog
{
	private readonly string _path;
	private readonly object _gate = new();

	/// <summary>
	/// Initializes a new instance of the <see cref="BridgeErrorLog"/> class.
	/// </summary>
	/// <param name="path">The file.</param>
	public BridgeErrorLog(string path)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));
		_path = path;
	}

	/// <summary>
	/// Writes an exception that had to be dropped. When the file cannot be
	/// written either, the exception is lost.
	/// </summary>
	public void Write(Exception exception)
	{
		Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));

		// The round-trip "O" format keeps the full timestamp with its offset. Each entry ends with
		// a newline.
		var text = $"{DateTimeOffset.Now:O} {exception}{Environment.NewLine}";
		// The lock keeps concurrent writes through this instance from interleaving. It does not
		// cover other instances or processes.
		lock (_gate)
		{
			try
			{
				// Writing without a byte order mark keeps the file plain UTF-8.
				File.AppendAllText(_path, text, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
			}
			catch (Exception error) when (error is IOException or UnauthorizedAccessException)
			{
			}
		}
	}
}
