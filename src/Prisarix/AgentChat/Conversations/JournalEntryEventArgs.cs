using System;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The arguments the <see cref="JournalConversation.EntryAppended">conversation's
/// entry appended</see> event carries to its subscribers.
/// </summary>
internal sealed class JournalEntryEventArgs : EventArgs
{
    /// <summary>
    /// Initializes the arguments out of the <paramref name="entry"/> that was just appended.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="entry"/> is <see langword="null"/>.</exception>
    public JournalEntryEventArgs(JournalEntry entry)
    {
        // Subscribers can read Entry without checking it for null.
        Guard.ThrowIf.Argument.IsNull(entry, nameof(entry));

        Entry = entry;
    }

    /// <summary>
    /// Gets the entry that was just appended.
    /// </summary>
    public JournalEntry Entry { get; }
}
