using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Attachments;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Search;
using Prisarix.AgentChat.Sessions;
using Prisarix.AgentChat.Settings;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers
{
    /// <summary>The window's single reply machine; asking again replaces an answer that is still showing.</summary>
    internal sealed class AnswerRunner
    {
        private readonly IChatProduct _product;
        private readonly ProductToolsetCache _toolsets;
        private readonly ChatConfiguration _configuration;
        private readonly ConversationCompaction _compaction;
        private readonly ChatActivity _activity;
        private readonly ChatHost _host;

        /// <exception cref="ArgumentNullException">A parameter is null.</exception>
        public AnswerRunner(
            IChatProduct product,
            ProductToolsetCache toolsets,
            ChatConfiguration configuration,
            ConversationCompaction compaction,
            ChatActivity activity,
            ChatHost host)
        {
            ThrowIf.Argument.IsNull(product);
            ThrowIf.Argument.IsNull(toolsets);
            ThrowIf.Argument.IsNull(configuration);
            ThrowIf.Argument.IsNull(compaction);
            ThrowIf.Argument.IsNull(activity);
            ThrowIf.Argument.IsNull(host);
            this._product = product;
            this._toolsets = toolsets;
            this._configuration = configuration;
            this._compaction = compaction;
            this._activity = activity;
            this._host = host;
        }

        /// <summary>
        /// Answers a question with the conversation's instructions and the selected model.
        /// The conversation is marked as answering until the answer ends; the answer stops with <paramref name="stop"/> or when the host shuts down.
        /// </summary>
        /// <exception cref="ArgumentNullException">A parameter is null.</exception>
        public async Task AskAsync(Conversation conversation, Question question, IAnswerObserver observer, IAnswerQuestions questions, CancellationToken stop)
        {
            ThrowIf.Argument.IsNull(conversation);
            ThrowIf.Argument.IsNull(question);
            ThrowIf.Argument.IsNull(observer);
            ThrowIf.Argument.IsNull(questions);
            using CancellationTokenSource answerStop = CancellationTokenSource.CreateLinkedTokenSource(stop, this._host.Shutdown);
            // The activity is disposed when this method ends, so the conversation stops being
            // marked as answering even if the answer throws.
            using var activity = this._activity.BeginAnswer(conversation, answerStop);
            await AnswerAsync(conversation, question, observer, questions, answerStop.Token).ConfigureAwait(true);
        }

        /// <summary>
        /// How full a conversation's request is right now, estimated from what would be sent: the instructions, the memory, the tools description and the exchanges.
        /// Synchronous and free — it calls no provider. Null when no model is selected to measure by.
        /// </summary>
        public ContextFill? MeasureContext(Conversation conversation)
        {
            ThrowIf.Argument.IsNull(conversation);
            ChatSettings settings = this._configuration.Current;
            ModelSettings? model = settings.FindModel(settings.SelectedModel);
            if (model is null)
            {
                // With no model selected there is no context window to measure against, so there
                // is no fill to report.
                return null;
            }
            // With no cached toolset, an empty one with an empty description stands in, and no
            // attachments are passed, so the estimate needs no product call.
            Toolbox toolbox = CreateToolbox(settings,
                this._toolsets.Current ?? new ProductToolset("", ImmutableArray<ToolDescription>.Empty), conversation, ImmutableArray<Attachment>.Empty);
            int fixedLength = ContextMeter.FixedLength(CreateInstructions(settings, toolbox).Compose(conversation.Memory), toolbox.Tools);
            return new ContextFill(ContextMeter.EstimateFill(conversation, fixedLength, new CompactionBudget(settings.Compaction, model.ContextWindow)), model.ContextWindow);
        }

        /// <summary>Whether the selected model takes images, which decides whether the attachment tool is offered.</summary>
        private static bool SeesImages(ChatSettings settings) =>
            settings.FindModel(settings.SelectedModel)?.Images == true;

        /// <summary>The compaction budget of the selected model, from the loaded settings.</summary>
        /// <exception cref="ModelProviderException">No settings for the selected model.</exception>
        private static CompactionBudget CreateBudget(ChatSettings settings)
        {
            int contextWindow = (settings.FindModel(settings.SelectedModel)
                ?? throw ModelProviderException.NotConfigured(settings.SelectedModel)).ContextWindow;
            return new CompactionBudget(settings.Compaction, contextWindow);
        }

        /// <summary>Describes the product, then works on the question with the product's tools.</summary>
        private async Task AnswerAsync(Conversation conversation, Question question, IAnswerObserver observer, IAnswerQuestions questions, CancellationToken stop)
        {
            ChatSettings settings = this._configuration.Current;
            ProductToolset toolset;
            try
            {
                toolset = await this._toolsets.GetAsync().ConfigureAwait(true);
            }
            catch (Exception ex) when (!(ex is OperationCanceledException && this._host.Shutdown.IsCancellationRequested))
            {
                this._host.Log.Write($"Describing the product tools failed: {ex}");
                await conversation.FailQuestionAsync(question, settings.Texts.ProductError).ConfigureAwait(true);
                return;
            }
            // A toolset that loads but has problems still fails the question, with the problems
            // joined by spaces in the message.
            ImmutableArray<string> problems = toolset.FindProblems();
            if (!problems.IsEmpty)
            {
                await conversation.FailQuestionAsync(question,
                    TextTemplate.Fill(settings.Texts.ToolsetInvalid, "problems", string.Join(" ", problems))).ConfigureAwait(true);
                return;
            }
            Toolbox toolbox = CreateToolbox(settings, toolset, conversation, question.Attachments);
            AnswerLoop loop;
            try
            {
                // Building the loop throws a provider exception when the selected model has no
                // settings; that becomes a failure on the question, not on an answer.
                loop = CreateAnswerLoop(settings, toolbox, questions);
            }
            catch (ModelProviderException ex)
            {
                await conversation.FailQuestionAsync(question, ex.Message).ConfigureAwait(true);
                return;
            }
            await loop.RunAsync(conversation, CreateInstructions(settings, toolbox), toolbox.Tools, question, observer, stop).ConfigureAwait(true);
        }

        /// <summary>Assembles the instructions sent to the model from the settings' texts, the toolbox and the memory limit.</summary>
        private static ModelInstructions CreateInstructions(ChatSettings settings, Toolbox toolbox) => new(
            settings.Texts.Instructions, toolbox.Instructions, settings.Texts.Memory, settings.Memory.MaxCharacters);

        /// <summary>Assembles the tools of one answer: the product's tools, the attachment view, the memory and the search of the past.</summary>
        private Toolbox CreateToolbox(ChatSettings settings, ProductToolset toolset, Conversation conversation, ImmutableArray<Attachment> questionAttachments)
        {
            ImmutableArray<IToolSource> sources = ImmutableArray.Create<IToolSource>(new ProductToolSource(
                this._product, toolset, this._toolsets.GetAsync, this._toolsets.Calls, settings.Texts, this._host));
            // The image tool is offered only when the model takes images and there are images in
            // the conversation or on this question.
            if (SeesImages(settings) && AttachedImageTool.HasImages(conversation, questionAttachments))
            {
                sources = sources.Add(new AttachedImageTool(conversation,
                    new ImagePreparation(this._host.ImageCodec, settings.Attachments), settings.Texts.AttachedImages, this._host.Log));
            }
            sources = sources.Add(new MemoryTools(conversation.Memory, settings.Texts.Memory, settings.Memory.MaxCharacters, this._host.Log));
            sources = sources.Add(new SearchTools(new ConversationSearch(conversation, settings.Search, this._host.Log),
                settings.Texts.Search, settings.Search.OpenCharacters));
            return new Toolbox(sources, this._host.Log);
        }

        /// <summary>Assembles one answer loop from the loaded settings and the selected model.</summary>
        private AnswerLoop CreateAnswerLoop(ChatSettings settings, Toolbox toolbox, IAnswerQuestions questions)
        {
            // Each answer wraps a new client from the selected model in the retry limits from the
            // settings.
            var client = new RetryingModelClient(
                this._configuration.Clients.Create(settings.SelectedModel), settings.Limits.RequestRetry, this._host.Clock, this._host.Log);
            CompactionBudget budget = CreateBudget(settings);
            var callTools = new CheckedToolCaller(toolbox, settings.Limits, settings.Texts, this._host);
            var truncator = new ResultTruncator(settings.Limits.ResultTruncationLength, settings.Texts.ResultTruncated);
            ImageBudget images = settings.Attachments.RequestImagesFor(settings.FindProvider(settings.SelectedModel.Provider));
            // The same selected model that picked the client is passed as the loop's model id, so
            // the model entries name the model that answered.
            return new AnswerLoop(client, new ToolRunner(callTools, questions, truncator, settings.Texts),
                this._compaction, questions, settings.SelectedModel, settings.Limits, SeesImages(settings), images, budget);
        }
    }
}
