namespace Prisarix.AgentChat.Presentation;

/// <summary>
/// Shows a file with the program that the operating system uses for the file type
/// </summary>
internal interface IFileViewer
{
    /// <summary>
    /// Opens the file in the program that is assigned to it.
    /// </summary>
    /// <exception cref="Exception">
    /// The file could not be opened.
    /// </exception>
    void Open(string path);
}
