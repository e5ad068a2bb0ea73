using Prisarix.Guard;

namespace Prisarix.AgentChat.Presentation
{
    /// <summary>
    /// Provides view model with either a chat and its graph, or a problem description.
    /// </summary>
    internal sealed class PaletteViewModel : ViewModel
    {
        /// <summary>
        /// Set only by the chat constructor, so a view model built from a problem owns no graph and
        /// disposal does nothing.
        /// </summary>
        private readonly ChatGraph? _graph;

        /// <summary/>
        public PaletteViewModel(ChatViewModel chat, ChatGraph graph)
        {
            ThrowIf.Argument.IsNull(chat, nameof(chat));
            ThrowIf.Argument.IsNull(graph, nameof(graph));

            Chat = chat;
            _graph = graph;
        }

        /// <summary/>
        public PaletteViewModel(string problem)
        {
            ThrowIf.Argument.IsNull(problem, nameof(problem));
            Problem = problem;
        }

        /// <summary/>
        public ChatViewModel? Chat { get; }

        /// <summary/>
        public string? Problem { get; }

        /// <inheritdoc />
        protected override void FreeManagedResources()
        {
            // The graph is released together with this view model, so it must not be disposed
            // again or used after this.
            _graph?.Dispose();
        }
    }
}
