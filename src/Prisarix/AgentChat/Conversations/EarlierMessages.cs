using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Selects how much of the messages that the projection excludes go into the
/// model input (MemoryDesign.md §5.5.2): a budget-bound suffix of the excluded
/// entries, the recent ones first.
/// </summary>
internal static class EarlierMessages
{
    /// <summary>
    /// Selects at most <paramref name="budget"/>'s length of the given excluded
    /// entries, keeping the most recent of them — the previous user messages
    /// with their text and file attachments.
    /// </summary>
    /// <remarks>
    /// Of a file that repeats in later messages, only the latest counts toward
    /// the budget (later versions won), though it is included where it last
    /// appeared.
    /// </remarks>
    /// <param name="covered">The excluded entries, in journal order.</param>
    public static ImmutableArray<EarlierMessage> Select(ImmutableArray<JournalEntry> covered, EarlierMessagesBudget budget)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(!covered.IsDefault, nameof(covered));
        Guard.ThrowIf.Argument.IsNull(budget, nameof(budget));

        // Only user messages carry text and attachments worth selecting; every other entry kind in
        // the covered range is ignored here.
        ImmutableArray<UserMessageEntry> messages = [.. covered.OfType<UserMessageEntry>()];
        // Deduplication runs before any budget is spent, so an earlier copy of a file never uses
        // room that its later copy needs.
        ImmutableArray<Attachment>[] attachments = FindLatestAttachments(messages);
        // The attachments land first, so the replies get what is left over and
        // the length of the selected text does not depend on where a reply
        // falls.
        int repliesBudget = (int)Math.Min(budget.RepliesReserve, messages.Sum(message => string.IsNullOrWhiteSpace(message.Text) ? 0L : message.Text.Length));
        // Never negative, because the budget keeps its reserve between 0 and the length.
        Room attachmentsRoom = new(budget.Length - repliesBudget);
        for (int index = messages.Length - 1; index >= 0; index--)
        {
            attachments[index] = attachmentsRoom.TakeFiles(attachments[index]);
        }
        // Room the files left unused passes on to the replies, so a short attachment list does not
        // waste the budget.
        Room repliesRoom = new(repliesBudget + attachmentsRoom.Remaining);
        List<EarlierMessage> selected = [];
        // Walking newest first means the most recent text is kept whole and older text is cut or
        // dropped once the room runs out.
        for (int index = messages.Length - 1; index >= 0; index--)
        {
            EarlierMessage message = repliesRoom.TakeReply(messages[index].Text, attachments[index]);
            // A message that ended up with nothing — or only an empty file —
            // takes no slot in the list.
            if (message.Text.Length == 0 && !message.Attachments.Any(attachment => attachment.Text.Length > 0))
            {
                continue;
            }
            // Inserting at the front gives back journal order even though the walk runs backwards.
            selected.Insert(0, message);
        }
        return [.. selected];
    }

    private static ImmutableArray<Attachment>[] FindLatestAttachments(ImmutableArray<UserMessageEntry> messages)
    {
        // Names are compared without case, so two names that differ only by letter case count as
        // the same file.
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
        ImmutableArray<Attachment>[] attachments = new ImmutableArray<Attachment>[messages.Length];
        for (int index = messages.Length - 1; index >= 0; index--)
        {
            ImmutableArray<Attachment> entries = messages[index].Attachments;
            ImmutableArray<Attachment>.Builder kept = ImmutableArray.CreateBuilder<Attachment>();
            for (int position = entries.Length - 1; position >= 0; position--)
            {
                // Walking back from the latest, the first occurrence of a name
                // wins, and earlier copies of the same file are dropped.
                // An occurrence without content is kept as it is and does not
                // claim the name.
                if (entries[position].Text.Length == 0 || seen.Add(entries[position].Name))
                {
                    kept.Insert(0, entries[position]);
                }
            }
            attachments[index] = kept.ToImmutable();
        }
        return attachments;
    }

    /// <summary>
    /// The remaining length available to a group of messages being selected.
    /// </summary>
    private sealed class Room(int length)
    {
        /// <summary>Gets the length still available.</summary>
        public int Remaining { get; private set; } = length;

        /// <summary>
        /// Selects a file's content for a message, in the attachment's order,
        /// cutting the content past the name that fits and dropping the rest.
        /// </summary>
        public ImmutableArray<Attachment> TakeFiles(ImmutableArray<Attachment> attachments)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));

            ImmutableArray<Attachment>.Builder taken = ImmutableArray.CreateBuilder<Attachment>();
            foreach (Attachment file in attachments)
            {
                // An occurrence whose content was never read has nothing to
                // select: its turn passes it by, without spending the budget.
                if (file.Text.Length == 0)
                {
                    taken.Add(file);
                    continue;
                }
                Attachment? selected = TakeFile(file);
                if (selected is not null)
                {
                    taken.Add(selected);
                }
            }
            return taken.ToImmutable();
        }

        /// <summary>Selects a message's text, whole or up to a limit.</summary>
        public EarlierMessage TakeReply(string text, ImmutableArray<Attachment> attachments)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));
            Guard.ThrowIf.Argument.IsStructNotInitialized(!attachments.IsDefault, nameof(attachments));

            if (string.IsNullOrWhiteSpace(text) || Remaining == 0)
            {
                return new EarlierMessage(string.Empty, 0, attachments);
            }
            Attachments.TextLimit limit = new(Remaining);
            limit.Append(text);
            // A cut text empties the room; a whole one takes only its own length.
            Remaining = limit.OmittedLength > 0 ? 0 : Remaining - text.Length;
            return limit.Text.Length == 0
                ? new EarlierMessage(string.Empty, 0, attachments)
                : new EarlierMessage(limit.Text, limit.OmittedLength, attachments);
        }

        /// <summary>
        /// Selects an occurrence's content: the file whole, or its name and a
        /// cut of the content; <c>null</c> when not even that fits.
        /// </summary>
        private Attachment? TakeFile(Attachment file)
        {
            int needed = file.Name.Length + file.Text.Length;
            if (needed <= Remaining)
            {
                Remaining -= needed;
                return file;
            }
            // Example: with 50 remaining and a 10-character name, 40 characters of content are
            // left for the cut.
            int namesAndContent = Remaining - file.Name.Length;
            // Once a file has to be cut, the room is used up, and every older file and reply gets
            // nothing.
            Remaining = 0;
            if (namesAndContent <= 0)
            {
                return null;
            }
            Attachment cut = file.CutTo(namesAndContent);
            return cut.Text.Length > 0 ? cut : null;
        }
    }
}
