using System;
using System.IO;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Keeps the access of clients that have no UI, in a file.
/// </summary>
public sealed class AiAccessFileStore : IAiAccessStore
{
	private readonly string _path;
	private DateTime? _readWriteTime;
	private AiAccess _current = AiAccess.Cautious;

	/// <summary>
	/// Initializes a new instance of the <see cref="AiAccessFileStore"/> class.
	/// </summary>
	/// <param name="path">The file that keeps the access.</param>
	public AiAccessFileStore(string path)
	{
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));
		_path = path;
	}

	/// <inheritdoc/>
	public event EventHandler? Changed;

	/// <inheritdoc/>
	public AiAccess Current
	{
		get
		{
			var writeTime = WriteTime();
			// The cached value is used while the file's write time is unchanged. If the write time
			// cannot be read, the file is read again on every call.
			if (writeTime is not null && writeTime == _readWriteTime)
				return _current;

			var loaded = AiAccessFile.Read(_path);
			// An unreadable or missing file keeps the last known access, which starts as Cautious.
			if (loaded is null)
				return _current;
			_current = loaded;
			_readWriteTime = writeTime;
			return _current;
		}
	}

	/// <inheritdoc/>
	public void Save(AiAccess access)
	{
		Guard.ThrowIf.Argument.IsNull(access, nameof(access));

		// Current reloads the file first, so an unchanged access neither writes nor raises
		// Changed.
		if (access == Current)
			return;
		AiAccessFile.Write(_path, access);
		_current = access;
		// The write time is recorded after writing, so the store's own write is not read back as a
		// change.
		_readWriteTime = WriteTime();
		Changed?.Invoke(this, EventArgs.Empty);
	}

	private DateTime? WriteTime()
	{
		try
		{
			return File.GetLastWriteTimeUtc(_path);
		}
		catch (Exception error) when (error is IOException or UnauthorizedAccessException)
		{
			return null;
		}
	}
}
