namespace Prisarix.AgentChat.Hosting;

/// <summary>
/// The place notes of the program go to.
/// </summary>
internal interface IChatLog
{
    /// <summary>
    /// Writes a note of the program.
    /// </summary>
    /// <param name="message">The note.</param>
    void Write(string message);
}
