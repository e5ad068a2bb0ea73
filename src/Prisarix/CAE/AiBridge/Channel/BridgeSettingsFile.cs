using System.IO;
using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>Reads the journal size limit out of the settings file.</summary>
public static class BridgeSettingsFile
{
  /// <summary>JSON with comments and trailing commas allowed.</summary>
  private static readonly JsonDocumentOptions Options = new()
  {
    CommentHandling = JsonCommentHandling.Skip,
    AllowTrailingCommas = true
  };

  /// <summary>Gives the journal size limit, or nothing when the file leaves it to the default.</summary>
  /// <param name="json">The text of the settings file.</param>
  /// <param name="source">The path of the file, told in a failure.</param>
  /// <returns>The size in megabytes, or nothing.</returns>
  /// <exception cref="InvalidDataException">
  ///   The file is not JSON or carries a journal.maxMegabytes value the limit cannot be taken from.
  /// </exception>
  public static int? JournalMaxMegabytes(string json, string source)
  {
    Guard.ThrowIf.Argument.IsNull(json, nameof(json));
    Guard.ThrowIf.Argument.IsNull(source, nameof(source));

    using JsonDocument document = Parse(json, source);
    JsonElement root = document.RootElement;

    // An empty document is rejected by parsing first; an array or a value at the root is rejected
    // here.
    if (root.ValueKind is not JsonValueKind.Object)
      throw new InvalidDataException($"{source} holds no JSON object");

    /* Only the journal section of the file is read. */
    if (root.TryGetProperty("journal", out JsonElement journal) is false)
      return null;

    // A journal set to null counts as not an object and is rejected, unlike a missing section.
    if (journal.ValueKind is not JsonValueKind.Object)
      throw new InvalidDataException($"{source}: journal is not an object");

    /* A section holding no maxMegabytes leaves the limit to the default, exactly like no section at all. */
    if (journal.TryGetProperty("maxMegabytes", out JsonElement megabytes) is false)
      return null;

    // A fraction such as 1.5 or a number past Int32 fails TryGetInt32 and is rejected like 0 or a
    // negative one.
    if (megabytes.ValueKind is not JsonValueKind.Number || megabytes.TryGetInt32(out int value) is false || value <= 0)
      throw new InvalidDataException($"{source}: journal.maxMegabytes is not a positive whole number");

    return value;
  }

  /// <summary>Reads the settings file, told as not JSON when it is not one.</summary>
  private static JsonDocument Parse(string json, string source)
  {
    try
    {
      return JsonDocument.Parse(json, Options);
    }
    catch (JsonException ex)
    {
      // Keeps the parser's message, with its position, and the original as inner exception.
      throw new InvalidDataException($"{source} is not JSON: {ex.Message}", ex);
    }
  }
}
