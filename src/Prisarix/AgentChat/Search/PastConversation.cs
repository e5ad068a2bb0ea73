using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Json;

namespace Prisarix.AgentChat.Search;

/// <summary>
/// A whole earlier conversation, as it can be shown back to the assistant, in full or from its
/// end. It holds its number, project, dates, whether it is archived and its messages, oldest first.
/// </summary>
internal sealed record PastConversation
{
    /// <summary>The form a date is shown in.</summary>
    private const string TimeFormat = "yyyy-MM-dd HH:mm";

    /// <param name="number">The conversation's 8-digit identifier; what names it to whoever asks.</param>
    /// <param name="project">The project's own name, without its folder or its extension.</param>
    /// <param name="started">When the conversation was started: its <see cref="ConversationStarted.Created"/>.</param>
    /// <param name="changed">When its journal last changed on disk.</param>
    /// <param name="isArchived">Whether it had been sent to the archive when the search looked at it.</param>
    /// <param name="messages">Every message it covers, oldest first.</param>
    public PastConversation(string number, string project, DateTimeOffset started, DateTimeOffset changed, bool isArchived, ImmutableArray<PastMessage> messages)
    {
        Guard.ThrowIf.Argument.IsNull(number);
        Guard.ThrowIf.Argument.IsNull(project);
        // A default array would throw on the first use of Messages, so it is refused here rather
        // than later.
        Guard.ThrowIf.Argument.IsStructNotInitialized(!messages.IsDefault, nameof(messages));
        Number = number;
        Project = project;
        Started = started;
        Changed = changed;
        IsArchived = isArchived;
        Messages = messages;
    }

    /// <summary>The conversation's 8-digit identifier; what names it to whoever asks.</summary>
    public string Number { get; }

    /// <summary>The project's own name, without its folder or its extension.</summary>
    public string Project { get; }

    /// <summary>When the conversation was started: its <see cref="ConversationStarted.Created"/>.</summary>
    public DateTimeOffset Started { get; }

    /// <summary>When its journal last changed on disk.</summary>
    public DateTimeOffset Changed { get; }

    /// <summary>Whether it had been sent to the archive when the search looked at it.</summary>
    public bool IsArchived { get; }

    /// <summary>Every message it covers, oldest first.</summary>
    public ImmutableArray<PastMessage> Messages { get; }

    /// <summary>
    /// The conversation as far as its last compaction covers: its header and the <see cref="PastMessage"/>
    /// form of every entry up to and including the one its last <b>summary</b> covers.
    /// </summary>
    /// <param name="conversation">The conversation whose journal this is; not <c>null</c>.</param>
    /// <param name="changed">When its journal last changed on disk.</param>
    /// <returns>The conversation, or <c>null</c> when it has no summary or no first entry.</returns>
    public static PastConversation? Of(Conversation conversation, DateTimeOffset changed)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);

        // Only a compacted conversation is shown this way; without a summary there is nothing to
        // bound the messages by.
        SummaryEntry? lastSummary = conversation.LastSummary;
        if (lastSummary is null)
        {
            return null;
        }
        if (conversation.Entries.OfType<ConversationStarted>().FirstOrDefault() is not { } started)
        {
            return null;
        }

        // CoversThrough is an index into Entries, so one more is taken to include the entry it
        // names; entries that are not messages drop out after the Take, so fewer messages than
        // entries may remain.
        ImmutableArray<PastMessage> messages = conversation.Entries
            .Take(lastSummary.CoversThrough + 1)
            .Select(entry => entry.ToPastMessage())
            .OfType<PastMessage>()
            .ToImmutableArray();
        // Such a conversation is always reported as not archived.
        return From(started, changed, false, messages);
    }

    /// <summary>
    /// An earlier conversation from its header — what its file's first entry, and its last write, say about it.
    /// </summary>
    /// <param name="started">The conversation's first entry; not <c>null</c>.</param>
    /// <param name="changed">What <see cref="Changed"/> is, which only the caller can know.</param>
    /// <param name="isArchived">Whether it had been sent to the archive.</param>
    /// <param name="messages">What <see cref="Messages"/> are; not default.</param>
    /// <returns>The conversation.</returns>
    public static PastConversation From(ConversationStarted started, DateTimeOffset changed, bool isArchived, ImmutableArray<PastMessage> messages)
    {
        Guard.ThrowIf.Argument.IsNull(started);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!messages.IsDefault, nameof(messages));

        // A key without a file name, such as one ending in a separator, yields an empty name, and
        // then the whole key is shown instead.
        string projectName = Path.GetFileNameWithoutExtension(started.ProjectKey);
        return new PastConversation(NumberOf(started.ConversationId), projectName.Length == 0 ? started.ProjectKey : projectName, started.Created, changed, isArchived, messages);
    }

    /// <summary>The first eight hex digits of <paramref name="conversationId"/>.</summary>
    private static string NumberOf(Guid conversationId)
    {
        // "N" gives 32 hex digits without hyphens; the number is their first eight, so two
        // conversations may share one.
        return conversationId.ToString("N").Substring(0, 8);
    }

    /// <summary>
    /// Writes the conversation's identifying fields — its number, its project, its dates and whether it is
    /// archived — as the next properties of the object <paramref name="writer"/> is writing, so they read
    /// the same whether the conversation is being opened or found.
    /// </summary>
    /// <param name="writer">An object a property can be written into; not <c>null</c>.</param>
    public void WriteHeaderTo(Utf8JsonWriter writer)
    {
        Guard.ThrowIf.Argument.IsNull(writer);

        writer.WriteString("conversation", Number);
        writer.WriteString("project", Project);
        // Both dates are shown in the machine's local time, to the minute, and with invariant
        // digits so the text does not change with the culture.
        writer.WriteString("started", Started.ToLocalTime().ToString(TimeFormat, CultureInfo.InvariantCulture));
        writer.WriteString("changed", Changed.ToLocalTime().ToString(TimeFormat, CultureInfo.InvariantCulture));
        writer.WriteBoolean("archived", IsArchived);
    }

    /// <summary>
    /// The conversation as text to give the assistant, from where it ended: its header, its summary, and as
    /// many of the other messages as still fit, starting over from the end so that whatever fits is the newest.
    /// </summary>
    /// <param name="maxCharacters">How long the text may be at the most.</param>
    /// <returns>The text; longer than <paramref name="maxCharacters"/> only when even the header does not fit.</returns>
    public string Open(int maxCharacters)
    {
        // A zero limit would leave room for nothing but a header that already overshoots it.
        Guard.ThrowIf.Argument.NegativeOrZero(maxCharacters);

        // Whatever the text overshoots by is taken off the next allowance, until it fits or nothing is left.
        int target = maxCharacters;
        while (true)
        {
            string text = Write(target);
            // The budget only counts message text, not the JSON around it, so a first try can
            // overshoot; when the allowance reaches zero, the header alone is returned even if it
            // is too long.
            if (text.Length <= maxCharacters || target == 0)
            {
                return text;
            }
            // Each pass lowers the allowance by the last overshoot, e.g. a limit of 1000 giving
            // 1300 characters tries again with 700; the loop ends because the target only falls
            // until it reaches zero.
            target = System.Math.Max(0, target - (text.Length - maxCharacters));
        }
    }

    /// <inheritdoc />
    public bool Equals(PastConversation? other)
    {
        return other is not null
            && string.Equals(Number, other.Number, StringComparison.Ordinal)
            && string.Equals(Project, other.Project, StringComparison.Ordinal)
            && Started == other.Started
            && Changed == other.Changed
            && IsArchived == other.IsArchived
            && Messages.SequenceEqual(other.Messages);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Only the count of messages is hashed, which is consistent with Equals since equal
        // sequences have equal lengths.
        return HashCode.Combine(Number, Project, Started, Changed, IsArchived, Messages.Length);
    }

    /// <summary>
    /// One attempt at <see cref="Open"/>: the header, then the summary and as many of the other messages
    /// as the <paramref name="textCharacters"/> of text they add up to allow, each one shortened if it is
    /// what overflows the allowance. Starting over from the end, so that whatever fits is the newest.
    /// </summary>
    /// <param name="textCharacters">What the messages' text may add up to at the most.</param>
    /// <returns>The conversation as text.</returns>
    private string Write(int textCharacters)
    {
        CharacterBudget budget = new(textCharacters);
        // The summary is budgeted first, so it is kept before any other message and may use up the
        // whole allowance.
        PastMessage? summary = Messages.LastOrDefault(message => message.IsSummary);
        string? summaryText = summary is null ? null : budget.Take(summary.Text);
        List<(PastMessage Message, string Shown)> shown = new();
        // Messages are taken newest first so the budget keeps the latest ones; the list is
        // reversed afterwards to write them oldest first.
        foreach (PastMessage message in Messages.Where(message => !message.IsSummary).Reverse())
        {
            // Once the budget is spent nothing more is added, but the message that spent it was
            // already added shortened.
            if (budget.IsSpent)
            {
                break;
            }
            shown.Add((message, budget.Take(message.Text)));
        }
        shown.Reverse();

        return JsonText.Write(writer =>
        {
            writer.WriteStartObject();
            WriteHeaderTo(writer);
            if (summaryText is not null)
            {
                writer.WriteString("summary", summaryText);
            }
            writer.WriteStartArray("messages");
            foreach ((PastMessage message, string shownText) in shown)
            {
                writer.WriteStartObject();
                message.WriteTo(writer, shownText);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        });
    }

    /// <summary>
    /// How much text is left for <see cref="Open"/>'s messages: what the message texts — the summary
    /// plus the newer messages — may add up to all together, not what each is given on its own.
    /// </summary>
    private sealed class CharacterBudget
    {
        /// <inheritdoc cref="CharacterBudget" />
        /// <param name="characters">What is given out in all, at the most; not negative.</param>
        public CharacterBudget(int characters)
        {
            _left = characters;
        }

        /// <summary>Whether nothing is left to give out.</summary>
        public bool IsSpent => _left == 0;

        /// <summary>The text given out for <paramref name="text"/>, however much of it there was room for.</summary>
        /// <param name="text">The text to give out a part of; not <c>null</c>.</param>
        /// <returns><paramref name="text"/> itself, or its beginning followed by an ellipsis if there was no room for all of it.</returns>
        public string Take(string text)
        {
            Guard.ThrowIf.Argument.IsNull(text);

            if (text.Length <= _left)
            {
                _left -= text.Length;
                return text;
            }

            // The cut is moved back one so that a pair is never split, leaving a lone high
            // surrogate out of the text.
            int cut = _left > 0 && char.IsHighSurrogate(text[_left - 1]) ? _left - 1 : _left;
            _left = 0;
            // The ellipsis is not charged to the budget, so the text can exceed the allowance by
            // one character per cut.
            return text[..cut] + "…";
        }

        /// <summary>What is left to give out, at the most.</summary>
        private int _left;
    }
}
