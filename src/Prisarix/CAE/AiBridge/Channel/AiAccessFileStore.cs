using System;
using System.IO;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Keeps the AI access in the ai-access file of the folder of its settings.</summary>
public sealed class AiAccessFileStore : IAiAccessStore
{
  private readonly string _path;

  /// <summary>The access kept last, read again only when the file changed.</summary>
  private AiAccess _current = AiAccess.Cautious;

  /// <summary>The time the file had when Current last read it.</summary>
  private DateTime? _readWriteTime;

  /// <summary>Initializes the store over the ai-access file.</summary>
  /// <param name="path">The path of the ai-access file, which Save creates.</param>
  public AiAccessFileStore(string path)
  {
    Guard.ThrowIf.Argument.IsNull(path, nameof(path));

    _path = path;
  }

  public event EventHandler? Changed;

  /// <summary>
  ///   Reads the file when its write time changed since the last reading, so the check at
  ///   every call re-reads nothing while the file lies unchanged.
  /// </summary>
  public AiAccess Current
  {
    get
    {
      DateTime? readWriteTime = WriteTime();

      // A file whose time cannot be read is re-read on every call rather than trusted from memory.
      if (readWriteTime is not null && readWriteTime == _readWriteTime)
        return _current;

      /* A file that cannot be read keeps the access read last. */
      AiAccess? access = AiAccessFile.Read(_path);

      // A missing or broken file leaves Cautious in place until a good read, and the time stays
      // unchanged so the next call tries again.
      if (access is null)
        return _current;

      _current = access;
      _readWriteTime = readWriteTime;

      return _current;
    }
  }

  public void Save(AiAccess access)
  {
    Guard.ThrowIf.Argument.IsNull(access, nameof(access));

    /* Nothing is written and no signal fires when the access is unchanged. */
    if (access == Current)
      return;

    AiAccessFile.Write(_path, access);
    _current = access;
    // Taken after writing, so the file just saved is not read back at the next Current.
    _readWriteTime = WriteTime();

    // Fires after the state is updated, so a handler reading Current sees the new access.
    Changed?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>Gives the time the file was last written, or none when it cannot be read.</summary>
  private DateTime? WriteTime()
  {
    try
    {
      return File.GetLastWriteTimeUtc(_path);
    }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
    {
      return null;
    }
  }
}
