using Prisarix.AgentChat.Conversations;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Settings;
using Prisarix.Scaffolding;

using System;
using System.IO;


namespace Prisarix.AgentChat.Sessions
{
    /// <summary>
    /// The open conversation of the current project, switching it when the project changes. A store is created
    /// from <see cref="ChatHost.DataFolder"/> for each use.
    /// </summary>
    internal sealed class ProjectConversation : Disposable
    {
        private readonly IChatProduct _product;
        private readonly ChatConfiguration _configuration;
        private readonly ChatActivity _activity;
        private readonly ChatHost _host;
        private readonly MainThreadRelay _projectChanged;

        /// <summary>
        /// Creates the switch and takes the conversation of the current <paramref name="product"/>'s project.
        /// </summary>
        public ProjectConversation(IChatProduct product, ChatConfiguration configuration, ChatActivity activity, ChatHost host)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(configuration, nameof(configuration));
            Guard.ThrowIf.Argument.IsNull(activity, nameof(activity));
            Guard.ThrowIf.Argument.IsNull(host, nameof(host));

            _product = product;
            _configuration = configuration;
            _activity = activity;
            _host = host;

            // Project changes may arrive on any thread; the relay moves them to the control
            // thread, where the switch and the Changed event run.
            _projectChanged = new MainThreadRelay(SwitchToCurrentProject, nameof(product.ProjectChanged), host.Log);

            (Conversation, IsFailed) = OpenCurrentProject();

            // The handler is attached after the first conversation is taken, so a change during
            // construction cannot switch a half-built object.
            _product.ProjectChanged += OnProjectChanged;
        }

        /// <summary>
        /// Raised on the control thread when <see cref="Conversation"/> or <see cref="IsFailed"/> changes.
        /// </summary>
        public event EventHandler? Changed;

        /// <summary>
        /// The open conversation, or null when the current project has none or it could not be read.
        /// </summary>
        public Conversation? Conversation { get; private set; }

        /// <summary>
        /// True when the conversation of the current project could not be read, so the empty conversation on
        /// display is not the real one — writing into it would overwrite the damaged file. Cleared when
        /// re-reading succeeds.
        /// </summary>
        public bool IsFailed { get; private set; }

        /// <summary>
        /// Discards the open conversation of the current project and takes the one the store returns in its place.
        /// Throws when no conversation is open or when an answer or a summary is running.
        /// </summary>
        public void Clear()
        {
            var conversation = Conversation ?? throw new InvalidOperationException("No conversation is open.");

            // The store replaces the conversation, so clearing it while a background answer or
            // summary writes into it is refused.
            if (_activity.IsBusy) throw new InvalidOperationException("The conversation cannot be cleared while an answer or a summary is running.");

            SetConversation(CreateStore().Clear(conversation), isFailed: false);
        }

        /// <inheritdoc/>
        protected override void FreeManagedResources()
        {
            _product.ProjectChanged -= OnProjectChanged;
            _projectChanged.Dispose();
        }

        private static bool IsSameProject(Conversation conversation, ChatProject project)
        {
            return string.Equals(conversation.Project.Key, project.Key, StringComparison.OrdinalIgnoreCase);
        }

        private ConversationStore CreateStore() => new ConversationStore(_host.DataFolder, _host.Clock, _configuration.Current.Texts);

        private void OnProjectChanged(object? _, EventArgs __) => _projectChanged.Raise();

        private void SwitchToCurrentProject()
        {
            try
            {
                var (switched, isFailed) = OpenCurrentProject();

                // Only a real switch stops the answer; re-opening the same project keeps the
                // running answer.
                if (!ReferenceEquals(switched, Conversation)) _activity.StopAnswer();

                SetConversation(switched, isFailed);
            }
            catch (Exception exception)
            {
                // Failures are logged and the old conversation stays, so a bad switch never takes
                // down the control thread.
                _host.Log.Write($"Switching to the conversation of the new project failed: {exception}");
            }
        }

        private (Conversation?, bool isFailed) OpenCurrentProject()
        {
            try
            {
                var project = _product.Project;

                return (project == null ? null : OpenOrStartOver(project), isFailed: false);
            }
            catch (Exception exception)
            {
                // Any failure, including that of the fallback, yields no conversation with
                // IsFailed set, so nothing writes over the damaged file.
                _host.Log.Write($"The conversation of the current project cannot be opened: {exception}");

                return (null, isFailed: true);
            }
        }

        private Conversation OpenOrStartOver(ChatProject project)
        {
            var store = CreateStore();

            try
            {
                return Open(store, project);
            }
            catch (InvalidDataException exception)
            {
                // An unreadable file is moved aside and a fresh one is opened, so the damaged data
                // is kept and the project still gets a conversation.
                var savedTo = store.MoveAside(_product.Id, project);

                _host.Log.Write($"The conversation of project '{project.Key}' cannot be read and was moved to '{savedTo}': {exception}");

                return store.Open(_product.Id, project);
            }
        }

        private Conversation Open(ConversationStore store, ChatProject project)
        {
            var current = Conversation;

            // The open or in-use conversation is reused before the store, so a running answer or
            // summary and the display share one object rather than two copies of the same file.
            return current != null && IsSameProject(current, project)
                ? current
                : _activity.FindInUse(project) ?? store.Open(_product.Id, project);
        }

        private void SetConversation(Conversation? conversation, bool isFailed)
        {
            // Nothing is raised when neither the object nor the failure flag changed.
            if (ReferenceEquals(conversation, Conversation) && isFailed == IsFailed) return;

            Conversation = conversation;
            IsFailed = isFailed;

            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
