using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.Scaffolding;

using System;
using System.Threading;


namespace Prisarix.AgentChat.Sessions
{
    /// <summary>
    /// The activity of a conversation: at most one answer of a question and at most one summary. It is
    /// also the only object sealing the conversation of a product, because the answer and the summary run in the
    /// background, so the conversation may be deleted only when neither uses it any more. Owned by the
    /// control thread.
    /// </summary>
    internal sealed class ChatActivity
    {
        private Conversation? _answerConversation;
        private CancellationTokenSource? _answerStop;
        private Conversation? _compactionConversation;

        /// <summary>
        /// Raised on the control thread when <see cref="IsBusy"/> changes.
        /// </summary>
        public event EventHandler? BusyChanged;

        /// <summary>
        /// True when an answer is running.
        /// </summary>
        public bool IsAnswering => _answerConversation != null;

        /// <summary>
        /// True when an answer or a summary is running, so the conversation is used.
        /// </summary>
        public bool IsBusy => IsAnswering || _compactionConversation != null;

        /// <summary>
        /// Marks an answer of <paramref name="conversation"/> as running until the returned scope is disposed.
        /// <paramref name="stop"/> stops it.
        /// </summary>
        public IDisposable BeginAnswer(Conversation conversation, CancellationTokenSource stop)
        {
            Guard.ThrowIf.Argument.IsNull(conversation, nameof(conversation));
            Guard.ThrowIf.Argument.IsNull(stop, nameof(stop));

            // Only one answer may run, so a second call throws rather than losing the first stop
            // source.
            if (IsAnswering) throw new InvalidOperationException("An answer is already running.");

            // The state is read before the change so that BusyChanged is raised only on a real
            // change; a summary already running keeps IsBusy true and no event fires.
            var wasBusy = IsBusy;

            _answerConversation = conversation;
            _answerStop = stop;

            RaiseIfBusyChanged(wasBusy);

            return new Scope(EndAnswer);
        }

        /// <summary>
        /// Marks a summary of <paramref name="conversation"/> as running until the returned scope is disposed.
        /// </summary>
        public IDisposable BeginCompaction(Conversation conversation)
        {
            Guard.ThrowIf.Argument.IsNull(conversation, nameof(conversation));

            // Only one summary may run at a time, independent of whether an answer runs.
            if (_compactionConversation != null) throw new InvalidOperationException("A summary is already running.");

            var wasBusy = IsBusy;

            _compactionConversation = conversation;

            RaiseIfBusyChanged(wasBusy);

            return new Scope(EndCompaction);
        }

        /// <summary>
        /// Asks the running answer to stop; does nothing when there is none.
        /// </summary>
        public void StopAnswer()
        {
            // The stop source is kept only while the answer runs, so after the scope ends this
            // does nothing.
            _answerStop?.Cancel();
        }

        /// <summary>
        /// The running conversation of <paramref name="project"/> — an answer or a summary — or null when none runs.
        /// </summary>
        public Conversation? FindInUse(ChatProject project)
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));

            // The answer is preferred when both the answer and the summary belong to the project,
            // so callers keep using the conversation the answer writes into.
            return IsOf(_answerConversation, project) ? _answerConversation
                : IsOf(_compactionConversation, project) ? _compactionConversation
                : null;
        }

        private static bool IsOf(Conversation? conversation, ChatProject project)
        {
            // Project keys are compared ignoring case; the same rule is used when switching
            // projects, so the two must stay in step.
            return conversation != null
                && string.Equals(conversation.Project.Key, project.Key, StringComparison.OrdinalIgnoreCase);
        }

        private void EndAnswer()
        {
            // Ending the answer clears IsBusy only when no summary runs, so the event may not fire
            // here.
            var wasBusy = IsBusy;

            _answerConversation = null;
            _answerStop = null;

            RaiseIfBusyChanged(wasBusy);
        }

        private void EndCompaction()
        {
            var wasBusy = IsBusy;

            _compactionConversation = null;

            RaiseIfBusyChanged(wasBusy);
        }

        private void RaiseIfBusyChanged(bool wasBusy)
        {
            if (IsBusy != wasBusy) BusyChanged?.Invoke(this, EventArgs.Empty);
        }

        private sealed class Scope : Disposable
        {
            private readonly Action _end;

            public Scope(Action end)
            {
                Guard.ThrowIf.Argument.IsNull(end, nameof(end));

                _end = end;
            }

            /// <summary>
            /// The end action runs once, when the scope is disposed, which releases the
            /// conversation for clearing and deletion.
            /// </summary>
            protected override void FreeManagedResources() => _end();
        }
    }
}
