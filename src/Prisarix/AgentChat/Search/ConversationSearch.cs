using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;


namespace Prisarix.AgentChat.Search
{
    /// <summary>
    /// Searches the conversations of a product: the current one and the ones ended before.
    /// </summary>
    internal sealed class ConversationSearch
    {
        private const int NumberLength = 8;

        private readonly Conversation _current;
        private readonly SearchOptions _options;
        private readonly PastJournalReader _reader;

        /// <summary>
        /// Creates a search over the product that owns <paramref name="current"/>.
        /// </summary>
        public ConversationSearch(Conversation current, SearchOptions options, IChatLog log)
        {
            Guard.ThrowIf.Argument.IsNull(current, nameof(current));
            Guard.ThrowIf.Argument.IsNull(options, nameof(options));
            Guard.ThrowIf.Argument.IsNull(log, nameof(log));

            _current = current;
            _options = options;
            _reader = new PastJournalReader(log);
        }

        /// <summary>
        /// Runs the search on a background thread and returns the best hits. The open conversation is read on the
        /// calling thread first, so search does not race the writing of it.
        /// </summary>
        public Task<ImmutableArray<SearchHit>> SearchAsync(SearchQuery query, CancellationToken stop)
        {
            Guard.ThrowIf.Argument.IsNull(query, nameof(query));

            // The journal's write time and the current messages are taken here, before the
            // background thread starts.
            var current = TakeCurrent();

            // Cancelling stop both skips starting the task and ends the reading between journals.
            return Task.Run(() => Search(ReadAll(current, stop), query), stop);
        }

        /// <summary>
        /// Opens the conversation of a number on a background thread: the newest conversation of the product
        /// carrying it. Null when there is none. Dashes in <paramref name="number"/> are ignored and it is cut to
        /// its first eight characters.
        /// </summary>
        public Task<PastConversation?> OpenAsync(string number, CancellationToken stop)
        {
            Guard.ThrowIf.Argument.IsNull(number, nameof(number));

            // For example "1a2b-3c4d-99" becomes "1a2b3c4d99" and then "1a2b3c4d".
            var wanted = number.Trim().Replace("-", "");

            wanted = wanted.Length > NumberLength ? wanted[..NumberLength] : wanted;

            var current = TakeCurrent();

            // When several conversations share the number, the one changed most recently wins; no
            // match gives null.
            return Task.Run(() => ReadAll(current, stop)
                .Where(conversation => string.Equals(conversation.Number, wanted, StringComparison.OrdinalIgnoreCase))
                .MaxBy(conversation => conversation.Changed), stop);
        }

        private CurrentPart TakeCurrent()
        {
            var journal = _current.Folder.JournalFile;

            // The local last-write time of the journal stands for the change time of the open
            // conversation.
            return new CurrentPart(journal, PastConversation.Of(_current, new DateTimeOffset(File.GetLastWriteTime(journal))));
        }

        private ImmutableArray<PastConversation> ReadAll(CurrentPart current, CancellationToken stop)
        {
            var builder = ImmutableArray.CreateBuilder<PastConversation>();

            // The current conversation comes from memory, not its journal file, so the newest
            // unsaved state is searched.
            if (current.Conversation != null) builder.Add(current.Conversation);

            foreach (var location in _current.Folder.Product.FindJournals())
            {
                stop.ThrowIfCancellationRequested();

                // The current journal is skipped so the open conversation is not counted twice;
                // paths are compared ignoring case.
                if (string.Equals(location.Path, current.Journal, StringComparison.OrdinalIgnoreCase)) continue;

                // Unreadable journals come back as null and are left out, so one bad file does not
                // end the search.
                var conversation = _reader.Read(location, stop);

                if (conversation != null) builder.Add(conversation);
            }

            return builder.ToImmutable();
        }

        private ImmutableArray<SearchHit> Search(ImmutableArray<PastConversation> conversations, SearchQuery query)
        {
            var candidates = conversations.SelectMany(conversation =>
                conversation.Messages.Select((message, position) => (conversation, message, position, matches: query.CountWords(message))));

            // Hits rank by the number of matching words, then by the newer conversation, then by
            // the later message in it.
            var best = candidates.Where(candidate => candidate.matches > 0)
                .OrderByDescending(candidate => candidate.matches)
                .ThenByDescending(candidate => candidate.conversation.Changed)
                .ThenByDescending(candidate => candidate.position)
                .Take(_options.MaxResults);

            return ImmutableArray.ToImmutableArray(best.Select(candidate => new SearchHit(
                candidate.conversation,
                candidate.position,
                candidate.matches,
                query.Snippet(candidate.message.Text, _options.SnippetCharacters))));
        }

        private sealed record CurrentPart(string Journal, PastConversation? Conversation);
    }
}
