using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;

namespace Prisarix.AgentChat.Conversations;

/// <summary>
/// Starts and stores conversations. The journal is the single store: there is no other place
/// where a conversation could be dropped out of sync.
/// </summary>
internal sealed class ConversationStore
{
    private readonly string _rootFolder;
    private readonly IClock _clock;
    private readonly ModelTexts _texts;

    /// <summary>Initializes the store; <paramref name="rootFolder"/> is the data folder.</summary>
    public ConversationStore(string rootFolder, IClock clock, ModelTexts texts)
    {
        Guard.ThrowIf.Argument.IsNull(rootFolder);
        Guard.ThrowIf.Argument.IsNull(clock);
        Guard.ThrowIf.Argument.IsNull(texts);

        _rootFolder = rootFolder;
        _clock = clock;
        _texts = texts;
    }

    /// <summary>Opens the project's conversation, or starts a new one if the journal is empty.</summary>
    /// <exception cref="InvalidDataException">The journal does not start with a conversation entry.</exception>
    public Conversation Open(string productId, ChatProject project)
    {
        Guard.ThrowIf.Argument.IsNull(productId);
        Guard.ThrowIf.Argument.IsNull(project);

        // The project folder fixes the journal path, so a project has one current journal per
        // product.
        var folder = new ProductFolder(_rootFolder, productId).Project(project);
        var filePath = folder.JournalFile;
        var entries = new ConversationJournal(filePath).Load();

        // An empty or missing journal starts a fresh identity; nothing is written until the first
        // append.
        if (entries.IsEmpty)
        {
            return new Conversation(Guid.NewGuid(), folder, entries, _clock, _texts);
        }

        if (entries[0] is not ConversationStarted started)
        {
            throw new InvalidDataException($"Conversation journal '{filePath}' does not start with a conversation entry.");
        }

        // Keys match case-insensitively; a journal copied from another project is rejected, not
        // adopted.
        if (!string.Equals(started.ProjectKey, project.Key, StringComparison.OrdinalIgnoreCase))
        {
            throw new InvalidDataException($"Conversation journal '{filePath}' belongs to project '{started.ProjectKey}'.");
        }

        return new Conversation(started.ConversationId, folder, entries, _clock, _texts);
    }

    /// <summary>Archives the current journal and starts a new conversation on the same path.</summary>
    public Conversation Clear(Conversation conversation)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);

        var folder = conversation.Folder;
        // The archived journal keeps its name from the folder's free archive slot; the new
        // conversation starts with no file.
        conversation.Journal.MoveTo(folder.FindFreeArchiveFile(_clock.Now));

        return new Conversation(Guid.NewGuid(), folder, ImmutableArray<JournalEntry>.Empty, _clock, _texts);
    }

    /// <summary>
    /// Moves an unreadable journal file aside so that a new conversation can start.
    /// Returns the path it was moved to.
    /// </summary>
    /// <remarks>
    /// The file is moved rather than read partially: a journal that can't be parsed is not
    /// a database that can be repaired. Its content stays where it was found, under a name
    /// that tells the user why the project has a fresh conversation.
    /// </remarks>
    public string MoveAside(string productId, ChatProject project)
    {
        Guard.ThrowIf.Argument.IsNull(productId);
        Guard.ThrowIf.Argument.IsNull(project);

        var folder = new ProductFolder(_rootFolder, productId).Project(project);
        // Second-precision stamp, for example 20240102T030405; File.Move throws if that name
        // already exists.
        var stamp = _clock.Now.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture);
        var path = Path.Combine(folder.Path, $"conversation-{stamp}.corrupt.jsonl");
        // Throws if there is no journal file to move.
        File.Move(folder.JournalFile, path);

        return path;
    }
}
