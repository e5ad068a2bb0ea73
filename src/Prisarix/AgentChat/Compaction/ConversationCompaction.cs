/*
 * Compacts a conversation on demand or ahead of a model request. CompactAsync opens a progress
 * scope, looks up the selected model in the current configuration, and builds a budget from the
 * compaction settings and that model's context window. BeforeRequestAsync hands its arguments
 * straight to the same compactor. The compactor gets CreateSummarizer as a factory. Disposing this
 * object disposes the compactor.
 */
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Answers;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using Prisarix.Scaffolding;

namespace Prisarix.AgentChat.Compaction;

/// <summary>
/// Compacts one conversation.
/// </summary>
internal sealed class ConversationCompaction : Disposable, IContextCompactor
{
    private readonly ChatConfiguration _configuration;
    private readonly ChatActivity _activity;
    private readonly ChatHost _host;
    private readonly Compactor _compactor;

    /// <summary>
    /// Initializes a new compaction.
    /// </summary>
    /// <param name="configuration">The configuration whose compaction settings are used.</param>
    /// <param name="activity">The place that shows the compaction in progress.</param>
    /// <param name="host">The facets of the application.</param>
    public ConversationCompaction(ChatConfiguration configuration, ChatActivity activity, ChatHost host)
    {
        Guard.ThrowIf.Argument.IsNull(configuration);
        Guard.ThrowIf.Argument.IsNull(activity);
        Guard.ThrowIf.Argument.IsNull(host);

        _configuration = configuration;
        _activity = activity;
        _host = host;
        // CreateSummarizer reads the configuration each time it is called, so a summarizer uses
        // the settings current at that call, not those at construction.
        _compactor = new Compactor(CreateSummarizer, host.Log);
    }

    /// <inheritdoc />
    public async Task CompactAsync(Conversation conversation, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);

        // The scope is disposed on every exit, including the early return and a thrown failure, so
        // the progress display always ends.
        using (_activity.BeginCompaction(conversation))
        {
            // Current is read once, so the model lookup and the budget come from the same
            // configuration value.
            var current = _configuration.Current;
            var model = current.FindModel(current.SelectedModel);
            if (model == null)
            {
                // A missing model is not thrown. The full problem goes to the log, and only its
                // message is appended to the conversation as a SummaryFailed notice.
                var problem = ModelProviderException.NotConfigured(current.SelectedModel);
                _host.Log.Write($"The summary failed: {problem}");
                await conversation.AppendAsync(new NoticeEntry(
                    conversation.LastAnswer,
                    NoticeKind.SummaryFailed,
                    "",
                    problem.Message)).ConfigureAwait(true);
                return;
            }

            await _compactor.CompactNowAsync(conversation, new CompactionBudget(current.Compaction, model.ContextWindow), cancellationToken)
                .ConfigureAwait(true);
        }
    }

    /// <inheritdoc />
    public Task BeforeRequestAsync(
        Conversation conversation,
        string system,
        ImmutableArray<ToolDescription> tools,
        CompactionBudget budget,
        CancellationToken stop)
    {
        Guard.ThrowIf.Argument.IsNull(conversation);
        Guard.ThrowIf.Argument.IsNull(system);
        Guard.ThrowIf.Argument.IsNull(budget);

        return _compactor.BeforeRequestAsync(conversation, system, tools, budget, stop);
    }

    /// <inheritdoc />
    protected override void FreeManagedResources() => _compactor.Dispose();

    private Summarizer CreateSummarizer(Conversation conversation)
    {
        var current = _configuration.Current;
        // The model of the last reply is kept only while it is still configured. If it was
        // removed, or there is no reply yet, the selected model summarizes.
        var model = conversation.LastReplyModel != null && current.FindModel(conversation.LastReplyModel) != null
            ? conversation.LastReplyModel
            : current.SelectedModel;
        return new Summarizer(
            new RetryingModelClient(_configuration.Clients.Create(model), current.Limits.RequestRetry, _host.Clock, _host.Log),
            model,
            current.Texts.SummaryInstructions);
    }
}
