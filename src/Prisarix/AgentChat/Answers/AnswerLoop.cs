using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Prisarix.AgentChat.Compaction;
using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Models;
using Prisarix.AgentChat.Products;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers
{
    /// <summary>Runs one answer: the model alternates with tool rounds until it stops asking for tools or the answer is stopped.</summary>
    internal sealed class AnswerLoop
    {
        private readonly IModelClient _model;
        private readonly ToolRunner _tools;
        private readonly IContextCompactor _compactor;
        private readonly IAnswerQuestions _questions;
        private readonly ModelId _modelId;
        private readonly AnswerLimits _limits;
        private readonly bool _seesImages;
        private readonly ImageBudget _images;
        private readonly CompactionBudget _budget;

        /// <param name="images">How an image outside the window is kept, from the provider's <c>RequestImages</c> setting.</param>
        /// <param name="budget">The limits a request is measured against, from the loaded settings.</param>
        /// <exception cref="ArgumentNullException">A parameter is null.</exception>
        public AnswerLoop(
            IModelClient model,
            ToolRunner tools,
            IContextCompactor compactor,
            IAnswerQuestions questions,
            ModelId modelId,
            AnswerLimits limits,
            bool seesImages,
            ImageBudget images,
            CompactionBudget budget)
        {
            ThrowIf.Argument.IsNull(model);
            ThrowIf.Argument.IsNull(tools);
            ThrowIf.Argument.IsNull(compactor);
            ThrowIf.Argument.IsNull(questions);
            ThrowIf.Argument.IsNull(modelId);
            ThrowIf.Argument.IsNull(limits);
            ThrowIf.Argument.IsNull(images);
            ThrowIf.Argument.IsNull(budget);
            this._model = model;
            this._tools = tools;
            this._compactor = compactor;
            this._questions = questions;
            this._modelId = modelId;
            this._limits = limits;
            this._seesImages = seesImages;
            this._images = images;
            this._budget = budget;
        }

        /// <summary>
        /// Runs one answer, recording each step on <paramref name="conversation"/>.
        /// A stop or a model that cannot be reached ends the answer with a note; nothing before it is lost.
        /// </summary>
        public async Task RunAsync(
            Conversation conversation,
            ModelInstructions instructions,
            ImmutableArray<ToolDescription> tools,
            Question question,
            IAnswerObserver observer,
            CancellationToken stop)
        {
            ThrowIf.Argument.IsNull(conversation);
            ThrowIf.Argument.IsNull(instructions);
            ThrowIf.Argument.IsStructNotInitialized(!tools.IsDefault);
            ThrowIf.Argument.IsNull(question);
            ThrowIf.Argument.IsNull(observer);
            // The question is appended before the try, so a stop or a failure note always has an
            // answer number to attach to.
            int answer = await conversation.AppendQuestionAsync(question).ConfigureAwait(true);
            try
            {
                // The instructions note and the model entry are written inside the try, so a stop
                // during them is still recorded as a stop.
                await AppendInstructionsChangeAsync(conversation, answer, instructions).ConfigureAwait(true);
                await conversation.AppendModelAsync(answer, this._modelId).ConfigureAwait(true);
                await AnswerAsync(conversation, answer, instructions, tools, observer, stop).ConfigureAwait(true);
            }
            catch (OperationCanceledException) when (stop.IsCancellationRequested)
            {
                await conversation.AppendStoppedAsync(answer).ConfigureAwait(true);
            }
            catch (Exception ex) when (ex is ModelProviderException or InstructionsUnreadableException)
            {
                await conversation.AppendFailedAsync(answer, ex.Message).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Shows a note when the model's instructions changed since the remembered snapshot, then takes the snapshot over.
        /// </summary>
        private static async Task AppendInstructionsChangeAsync(
            Conversation conversation, int answer, ModelInstructions instructions)
        {
            // The snapshot is renewed from the latest summary and the entries after it before
            // comparing, so a change is looked for against the current state.
            conversation.Memory.RenewSnapshot(conversation.LastSummary, conversation.EntriesAfterSummary);
            DesignerChange? change = conversation.Memory.FindChange();
            if (change is not null)
            {
                await conversation.AppendAsync(new NoticeEntry(
                    answer, NoticeKind.InstructionsChanged, instructions.DescribeChange(change))).ConfigureAwait(true);
                // Learning the change after the note is written keeps the same change from being
                // announced again on the next question.
                conversation.Memory.Learn(change);
            }
        }

        /// <summary>Lets the model answer once, runs the tools it asks for, and asks it again until an answer comes without tools.</summary>
        private async Task AnswerAsync(Conversation conversation, int answer, ModelInstructions instructions,
            ImmutableArray<ToolDescription> tools, IAnswerObserver observer, CancellationToken stop)
        {
            int emptyReplies = 0;
            while (true)
            {
                // Checked at the top of every round, so a stop between rounds ends the answer
                // before another request is sent.
                stop.ThrowIfCancellationRequested();
                // Messages that arrived since the last round are appended before compaction, so
                // they are counted when the context is measured.
                await AppendMessagesAsync(conversation, answer, this._questions.TakeWaitingMessages(), stop).ConfigureAwait(true);
                await this._compactor.BeforeRequestAsync(conversation, instructions.ForRequest(conversation), tools, this._budget, stop).ConfigureAwait(true);
                // The text is built again after compaction, because compaction can change what the
                // instructions include.
                string instructionsText = instructions.ForRequest(conversation);
                // The ETA stops running once the request is sent: the reveal after it is real words in hand.
                observer.OnRequestStarted();
                // The images are measured the same way the sender measures them, so the provider trims only from its oldest.
                int instructionsLength = ContextMeter.FixedLength(instructionsText, tools);
                EarlierMessagesBudget early = ContextMeter.FindEarlierMessagesBudget(conversation, instructionsLength, this._budget);
                ModelRequest request = new(instructionsText, tools, conversation.BuildProjection(this._seesImages, this._images, early)) { Conversation = conversation.Id };
                ModelReply reply = await RequestAsync(request, observer, stop).ConfigureAwait(true);
                var replyEntry = new AssistantMessageEntry(answer, reply.Turn.WithToolTitles(tools));
                await conversation.AppendAsync(replyEntry).ConfigureAwait(true);
                await conversation.AppendAsync(new UsageEntry(answer, reply.Turn.Model, reply.Usage)).ConfigureAwait(true);
                if (reply.Notice is { } noticeKind)
                {
                    await conversation.AppendAsync(new NoticeEntry(answer, noticeKind)).ConfigureAwait(true);
                }
                if (reply.IsEmpty)
                {
                    // The counter rises on every empty reply. With a limit of 2, the first two
                    // empty replies are retried and the third writes the note.
                    if (emptyReplies++ < this._limits.EmptyReplyRetries)
                    {
                        // The empty reply and its usage are already recorded, so a retry keeps
                        // them in the conversation.
                        continue;
                    }
                    await conversation.AppendAsync(new NoticeEntry(answer, NoticeKind.EmptyReply)).ConfigureAwait(true);
                    return;
                }
                // Only consecutive empty replies count, so a reply with content resets the
                // counter.
                emptyReplies = 0;
                if (!reply.RequestsTools)
                {
                    // A reply that ended with a notice, or one that comes after a stop, finishes
                    // the answer without picking up waiting messages.
                    if (reply.Notice is not null || stop.IsCancellationRequested)
                    {
                        return;
                    }
                    // A message that arrived while the model was writing rides this reply; the model reads it before saying anything.
                    ImmutableArray<Question> waiting = this._questions.TakeWaitingMessages();
                    if (waiting.IsEmpty)
                    {
                        return;
                    }
                    await AppendMessagesAsync(conversation, answer, waiting, stop).ConfigureAwait(true);
                    // The model is asked again with the new messages instead of ending the answer.
                    continue;
                }
                // The tool runner decides whether to stop. Leaving the loop this way still reaches
                // the cancellation check below.
                if (await this._tools.RunAsync(conversation, replyEntry, stop).ConfigureAwait(true) == ToolRunOutcome.Stopped)
                {
                    break;
                }
            }
            // A tool round that stopped because of cancellation ends up in the caller's stopped
            // handling instead of returning quietly.
            stop.ThrowIfCancellationRequested();
        }

        private static async Task AppendMessagesAsync(Conversation conversation, int answer, ImmutableArray<Question> messages, CancellationToken stop)
        {
            foreach (Question message in messages)
            {
                // The check runs before each append, so a stop partway through leaves only the
                // earlier messages appended.
                stop.ThrowIfCancellationRequested();
                await conversation.AppendMessageAsync(answer, message).ConfigureAwait(true);
            }
        }

        private async Task<ModelReply> RequestAsync(ModelRequest request, IAnswerObserver observer, CancellationToken stop)
        {
            var sink = new ReplySink(observer);
            await foreach (ModelEvent modelEvent in this._model.StreamAsync(request, stop).ConfigureAwait(true))
            {
                modelEvent.ApplyTo(sink);
            }
            // A stream that ends without a reply event counts as a provider failure, which the
            // answer records as a failure note.
            return sink.Reply ?? throw new ModelProviderException("The model stream ended without a reply.");
        }

        /// <summary>Shows one stream on the observer and keeps the reply the stream ended with.</summary>
        private sealed class ReplySink : IModelEventSink
        {
            private readonly IAnswerObserver _observer;

            /// <exception cref="ArgumentNullException"><paramref name="observer"/> is null.</exception>
            public ReplySink(IAnswerObserver observer)
            {
                ThrowIf.Argument.IsNull(observer);
                this._observer = observer;
            }

            /// <summary>The reply the stream ended with, null while it is going.</summary>
            public ModelReply? Reply { get; private set; }

            public void OnTextDelta(string text)
            {
                ThrowIf.Argument.IsNull(text);
                this._observer.OnTextDelta(text);
            }

            public void OnThinkingDelta(string text)
            {
                ThrowIf.Argument.IsNull(text);
                this._observer.OnThinkingDelta(text);
            }

            public void OnReply(ModelReply reply)
            {
                ThrowIf.Argument.IsNull(reply);
                // If a stream reports more than one reply, the last one is kept.
                this.Reply = reply;
            }

            /// <param name="attempt">The attempt that just failed, one or more.</param>
            /// <param name="attempts">How many times the request is tried at most.</param>
            public void OnRetry(int attempt, int attempts) => this._observer.OnRequestRetry(attempt, attempts);
        }
    }
}
