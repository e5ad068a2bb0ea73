using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Utils;
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Records every call the handler of the channel has run against the project it hit.</summary>
/// <remarks>
///   One JSON object per call, in the ai-bridge file of the project folder, so a change made
///   to the project by the AI is explained there.
/// </remarks>
[Component]
public sealed class BridgeJournal : IBridgeJournal
{
  /// <summary>The name of the ai-bridge file under the project folder.</summary>
  public const string FileName = "ai-bridge.log";

  /// <summary>The name of the file the ai-bridge file is moved to when it grew past its maximal size.</summary>
  public const string OldFileName = "ai-bridge.old.log";

  private readonly IBridgeSettings _settings;

  /// <summary>Initializes the journal over the program settings.</summary>
  /// <param name="settings">The program settings the journal keeps its maximal size in.</param>
  public BridgeJournal(IBridgeSettings settings)
  {
    Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

    _settings = settings;
  }

  public void Write(string projectFolder, BridgeRequest request, BridgeResponse response)
  {
    Guard.ThrowIf.Argument.IsNull(projectFolder, nameof(projectFolder));
    Guard.ThrowIf.Argument.IsNull(request, nameof(request));
    Guard.ThrowIf.Argument.IsNull(response, nameof(response));

    /* Read first, so a failing setting changes no file. */
    long maxLength = _settings.JournalMaxLength;

    /* Serialized before anything is moved, so a call that cannot be serialized changes no file. */
    string entry = BridgeJson.Serialize(new
    {
      at = DateTimeOffset.Now,
      id = request.Id,
      tool = request.Tool,
      args = request.Args,
      ok = response.Ok,
      result = response.Result,
      error = response.Error
    });

    // No directory is created, so a missing project folder makes the append throw.
    string path = Path.Combine(projectFolder, FileName);

    /* A failed move still lets the entry be written. */
    Exception? rename = TryMoveAside(path, Path.Combine(projectFolder, OldFileName), maxLength);

    // An append failure throws here and leaves any earlier move in place.
    File.AppendAllText(path, $"{entry}{Environment.NewLine}", new UTF8Encoding(false));

    /* The failed move is thrown once the entry is written. */
    if (rename is not null)
      ExceptionDispatchInfo.Capture(rename).Throw();
  }

  /// <summary>
  ///   Moves the file aside to the old file name when it reached the maximal size, so a busy
  ///   designer cannot let the ai-bridge file grow to a full disc.
  /// </summary>
  /// <param name="path">The ai-bridge file of the project folder.</param>
  /// <param name="oldPath">The file the ai-bridge file moves to, which one older move replaces.</param>
  /// <param name="maxLength">The size the ai-bridge file has to reach before moving.</param>
  /// <returns>The rename, which failed, or nothing if it did not.</returns>
  private static Exception? TryMoveAside(string path, string oldPath, long maxLength)
  {
    try
    {
      // With a limit of 0 or below, every write moves the file aside first.
      if (File.Exists(path) && new FileInfo(path).Length >= maxLength)
        File.Move(path, oldPath, overwrite: true);

      return null;
    }
    catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
    {
      return ex;
    }
  }
}
