namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// Writes text to the clipboard
/// </summary>
internal interface IClipboardWriter
{
    /// <summary>
    /// Sets the clipboard contents to the text.
    /// </summary>
    /// <exception cref="Exception">
    /// The clipboard could not be written.
    /// </exception>
    void WriteText(string text);
}
