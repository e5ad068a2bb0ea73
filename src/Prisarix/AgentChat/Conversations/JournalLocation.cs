namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The name and place a journal should be written to, decided when its first
/// entry is written (MemoryDesign.md §4.2).
/// </summary>
/// <remarks>
/// Both parts depend on the name's conversations already stored, which can
/// change while the conversation is being built; deciding them up front, once,
/// keeps the journal's name and folder from drifting apart, and keeps the
/// conversation away from the conversations saved since.
/// </remarks>
internal sealed record JournalLocation
{
    private readonly string _path;
    private readonly bool _isArchived;

    /// <summary>
    /// Initializes a location.
    /// </summary>
    /// <param name="path">
    /// The path of the <see cref="JournalConversation.Path">journal file</see>,
    /// relative to the folder of the conversations.
    /// </param>
    /// <param name="isArchived">
    /// <see langword="true"/> to write the journal to the archive, which keeps it
    /// out of the search and the folder of the active ones.
    /// </param>
    public JournalLocation(string path, bool isArchived)
    {
        // An empty path is allowed; only null is rejected.
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));

        _path = path;
        _isArchived = isArchived;
    }

    /// <summary>
    /// The path of the <see cref="JournalConversation.Path">journal file</see>,
    /// relative to the folder of the conversations.
    /// </summary>
    public string Path => _path;

    /// <summary>
    /// <see langword="true"/> to write the journal to the archive, which keeps
    /// it out of the search and the folder of the active ones.
    /// </summary>
    public bool IsArchived => _isArchived;
}
