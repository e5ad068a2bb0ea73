namespace Prisarix.AgentChat.Attachments;

/// <summary>
/// Checks file name extensions
/// </summary>
internal static class FileExtension
{
    /// <summary>
    /// Checks whether an extension starts with a dot and has at least one more character
    /// </summary>
    /// <param name="extension">The file name extension with its dot</param>
    public static bool IsValid(string? extension) => extension is { Length:>1 } && extension[0] is '.';
}
