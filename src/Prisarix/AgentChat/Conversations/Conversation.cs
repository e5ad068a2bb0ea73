using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// The journal of one conversation with a model. The application keeps nothing about a
/// conversation in memory outside of it: the journal is the single source of truth, and every
/// mutation is immediately appended to the file.
/// </summary>
/// <remarks>
/// A summary is appended as an ordinary entry; from the newest one on, the conversation is
/// shown as "the summary + the entries after it", and the entries
/// before it stay untouched in the journal.
/// </remarks>
internal sealed class Conversation
{
    private readonly IClock _clock;
    private readonly ModelTexts _texts;

    internal Conversation(Guid id, ProjectFolder folder, ImmutableArray<JournalEntry> entries, IClock clock, ModelTexts texts)
    {
        Guard.ThrowIf.Argument.IsNull(folder);
        Guard.ThrowIf.Argument.IsNull(clock);
        Guard.ThrowIf.Argument.IsNull(texts);

        Id = id;
        Folder = folder;
        Entries = entries;
        Journal = new ConversationJournal(folder.JournalFile);
        Memory = new ConversationMemory(new MemoryFile(folder.Product.InstructionsFile), new MemoryFile(folder.InstructionsFile));
        _clock = clock;
        _texts = texts;
    }

    /// <summary>Occurs after an entry has been appended and written to the journal.</summary>
    public event EventHandler<JournalEntryEventArgs>? EntryAppended;

    /// <summary>The identifier of the conversation.</summary>
    public Guid Id { get; }

    /// <summary>The project the conversation is about.</summary>
    public ChatProject Project => Folder.Project;

    /// <summary>Every entry of the journal, in the order they were appended.</summary>
    public ImmutableArray<JournalEntry> Entries { get; private set; }

    /// <summary>The number of the user's latest question, or 0 if there hasn't been one yet.</summary>
    public int LastAnswer => Entries.OfType<UserMessageEntry>().Select(static entry => entry.Answer).DefaultIfEmpty().Max();

    /// <summary>The model selected for the last reply, or null if there is no reply yet.</summary>
    internal ModelId? LastReplyModel
    {
        get
        {
            // The last reply's number bounds the model lookup, so a model selected for a later
            // question that has no reply yet is not reported.
            var reply = Entries.OfType<AssistantMessageEntry>().LastOrDefault();
            if (reply is null) return null;

            // Selections are recorded only on change, so the latest one at or before the reply's
            // number is the one in effect for it.
            return Entries.OfType<ModelSelectedEntry>()
                          .LastOrDefault(entry => entry.Answer <= reply.Answer)?.Model;
        }
    }

    internal ProjectFolder Folder { get; }

    internal ConversationJournal Journal { get; }

    internal ConversationMemory Memory { get; }

    internal SummaryEntry? LastSummary => Entries.OfType<SummaryEntry>().LastOrDefault();

    /// <summary>
    /// CoversThrough is an index into Entries; a summary covering through index 4 leaves the
    /// entries from index 5 on.
    /// </summary>
    internal IEnumerable<JournalEntry> EntriesAfterSummary => Entries.Skip(LastSummary is { } summary ? summary.CoversThrough + 1 : 0);

    private string ProductId => Folder.Product.ProductId;

    /// <summary>Appends an entry and writes it to the journal.</summary>
    internal async Task AppendAsync(JournalEntry entry)
    {
        Guard.ThrowIf.Argument.IsNull(entry);

        // The first append to an empty journal writes the ConversationStarted entry first, which
        // ConversationStore.Open requires at index 0.
        if (Entries.IsEmpty)
        {
            await WriteAsync(new ConversationStarted(Id, ProductId, Project.Key, _clock.Now)).ConfigureAwait(true);
        }

        await WriteAsync(entry).ConfigureAwait(true);
    }

    /// <summary>Writes a new question and returns its number.</summary>
    internal async Task<int> AppendQuestionAsync(Question question)
    {
        Guard.ThrowIf.Argument.IsNull(question);

        // Numbers follow the highest question number in the journal: with questions 1 and 2
        // recorded, the next one gets 3.
        var answer = LastAnswer + 1;
        await AppendMessageAsync(answer, question).ConfigureAwait(true);
        return answer;
    }

    /// <summary>Writes the message of the question with the given number.</summary>
    internal async Task AppendMessageAsync(int answer, Question message)
    {
        Guard.ThrowIf.Argument.IsNull(message);

        // A tool use without a result — typically left over from an interrupted answer — would
        // make the next request invalid.
        await AnswerUnansweredToolUsesAsync().ConfigureAwait(true);
        await AppendAsync(new UserMessageEntry(answer, message.Text, message.Attachments)).ConfigureAwait(true);
    }

    internal async Task AppendModelAsync(int answer, ModelId model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        // Only a change of model is recorded; asking again with the same model adds no entry.
        if (Entries.OfType<ModelSelectedEntry>().LastOrDefault()?.Model == model) return;

        await AppendAsync(new ModelSelectedEntry(answer, model)).ConfigureAwait(true);
    }

    internal Task AppendStoppedAsync(int answer) => AppendAsync(new NoticeEntry(
        answer, NoticeKind.AnswerStopped, _texts.AnswerStopped, ""));

    internal Task AppendFailedAsync(int answer, string error)
    {
        Guard.ThrowIf.Argument.IsNull(error);
        return AppendAsync(new NoticeEntry(
            answer, NoticeKind.AnswerFailed, TextTemplate.Fill(_texts.AnswerFailed, "error", error), error));
    }

    /// <summary>Writes a question and records that the answer failed.</summary>
    internal async Task FailQuestionAsync(Question question, string error)
    {
        Guard.ThrowIf.Argument.IsNull(question);
        Guard.ThrowIf.Argument.IsNull(error);

        var answer = await AppendQuestionAsync(question).ConfigureAwait(true);
        await AppendFailedAsync(answer, error).ConfigureAwait(true);
    }

    /// <summary>The earlier messages that the budget shows again with this conversation.</summary>
    internal ImmutableArray<EarlierMessage> SelectEarlierMessages(EarlierMessagesBudget budget)
    {
        Guard.ThrowIf.Argument.IsNull(budget);

        var summary = LastSummary;
        return summary is null
            ? ImmutableArray<EarlierMessage>.Empty
            : EarlierMessages.Select(Entries.Take(summary.CoversThrough + 1).ToImmutableArray(), budget);
    }

    /// <summary>Builds what the model is sent: "earlier messages" + "summary" + "entries after it".</summary>
    /// <param name="seesImages">Whether the current model receives the images; the history is never changed for it.</param>
    /// <param name="images">Decides which of the images are sent.</param>
    /// <param name="earlierMessages">Decides which earlier messages are shown again.</param>
    internal ImmutableArray<ChatMessage> BuildProjection(bool seesImages, ImageBudget images, EarlierMessagesBudget earlierMessages)
    {
        Guard.ThrowIf.Argument.IsNull(images);
        Guard.ThrowIf.Argument.IsNull(earlierMessages);

        var summary = LastSummary;
        // Same cut as EntriesAfterSummary; with no summary every entry is projected.
        var entries = Entries.Skip(summary is null ? 0 : summary.CoversThrough + 1).ToImmutableArray();

        // Only images in the entries after the summary compete for the image budget.
        var builder = new ProjectionBuilder(_texts, seesImages, images.FirstSent(entries.SelectMany(entry => entry.ModelImages).ToImmutableArray()));

        if (summary is not null)
        {
            // Earlier messages come before the summary frame and exist only when a summary does.
            AddEarlierMessages(builder, earlierMessages);
            builder.AddUserText(TextTemplate.Fill(_texts.SummaryFrame, "summary", summary.Text));
        }

        foreach (var entry in entries)
        {
            entry.AddTo(builder);
        }

        return builder.Build();
    }

    /// <remarks>
    /// Adds the earlier messages the budget selects, introduced by their heading text.
    /// </remarks>
    private void AddEarlierMessages(ProjectionBuilder builder, EarlierMessagesBudget budget)
    {
        var earlierMessages = SelectEarlierMessages(budget);
        if (earlierMessages.IsEmpty) return;

        builder.AddUserText(_texts.EarlierMessages);

        foreach (var earlierMessage in earlierMessages)
        {
            builder.AddEarlierQuestion(earlierMessage);
        }
    }

    /// <summary>Adds an error result to every tool use that has none, in the last reply.</summary>
    private async Task AnswerUnansweredToolUsesAsync()
    {
        var reply = Entries.OfType<AssistantMessageEntry>().LastOrDefault();
        if (reply is null) return;

        // Only results written after the last reply count as answers to its tool uses; ids are
        // compared case-sensitively.
        var answered = Entries.Skip(Entries.LastIndexOf(reply) + 1).OfType<ToolResultEntry>()
                              .Select(static result => result.ToolUseId).ToHashSet(StringComparer.Ordinal);

        foreach (var toolUse in reply.Turn.ToolUses.Where(toolUse => !answered.Contains(toolUse.Id)))
        {
            // Each unanswered tool use gets an error result under the reply's number, so the next
            // request pairs every use with a result.
            await AppendAsync(new ToolResultEntry(
                reply.Answer, toolUse.Id, toolUse.Name, true, _texts.AnswerInterrupted, _texts.AnswerInterrupted)).ConfigureAwait(true);
        }
    }

    private async Task WriteAsync(JournalEntry entry)
    {
        // The file is written before Entries changes, so a failed write leaves memory matching the
        // file and raises no event.
        await Journal.AppendAsync(entry).ConfigureAwait(true);
        Entries = Entries.Add(entry);
        EntryAppended?.Invoke(this, new JournalEntryEventArgs(entry));
    }
}
