/*
 * Raises Entered when a watched document's editor enters its quiescent state or when a document is
 * activated. Raises ChangedAtPrompt when an object in a watched database is modified while the
 * prompt tracker reports being at the prompt. Host subscriptions exist only after the first
 * document is about to be opened and while at least one handler is attached. Follow reconciles
 * this whenever either condition changes. Exceptions from subscribing and from subscribers are
 * passed to the failure report instead of reaching the host's event dispatch.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

using JetBrains.Annotations;

using Teigha.DatabaseServices;
using HostMgd.ApplicationServices;
using Prisarix.Studio.Attributes;
using Application = HostMgd.ApplicationServices.Application;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions
{
    [Component]
    [CadDependency(CadPlatform.EvviVel)]
    public sealed class EvviVelQuiescence : ICadQuiescence
    {
        private readonly IPlanFailureReport _report;
        private readonly PromptTracker _prompt;
        private Action _entered;
        private Action _changedAtPrompt;
        /// <summary>
        /// Set once the host signals that the first document is about to be opened; until then no
        /// host events are touched.
        /// </summary>
        private bool _loadable;
        /// <summary>
        /// True while the document-manager and per-document handlers are attached.
        /// </summary>
        private bool _listening;

        public EvviVelQuiescence(IAcadAppEventService appEvents,
            IPlanFailureReport report, ICwCadDocService document)
        {
            Guard.ThrowIf.Argument.IsNull(appEvents, nameof(appEvents));
            Guard.ThrowIf.Argument.IsNull(report, nameof(report));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            _report = report;
            _prompt = new PromptTracker(document);
            appEvents.FirstDocToBeOpened += OnFirstDocToBeOpened;
        }

        public event Action Entered
        {
            // Re-evaluating on every add and remove lets the first handler start listening and the
            // removal of the last one stop it; before _loadable is set, this changes nothing.
            add { _entered += value; Follow(); }
            remove { _entered -= value; Follow(); }
        }

        public event Action ChangedAtPrompt
        {
            add { _changedAtPrompt += value; Follow(); }
            remove { _changedAtPrompt -= value; Follow(); }
        }

        private void OnFirstDocToBeOpened()
        {
            _loadable = true;
            Follow();
        }

        private void Follow()
        {
            var listen = _loadable && (_entered != null || _changedAtPrompt != null);
            if (listen == _listening)
                return;
            // _listening is assigned only if Listen or StopListening finishes, so after a reported
            // failure the next Follow call tries again.
            Safely(() => { if (listen) Listen();
                           else StopListening();
                           _listening = listen; });
        }

        private void Safely([CanBeNull] Action action)
        {
            // A null action does nothing, which covers raising an event that currently has no
            // subscribers.
            try { action?.Invoke();
                }
            catch (Exception e)
            {
                _report.Report(e);
            }
        }

        private void Listen()
        {
            var documents = Application.DocumentManager;
            try {
                documents.DocumentCreated += OnDocumentCreated;
                documents.DocumentToBeDestroyed += OnDocumentToBeDestroyed;
                documents.DocumentActivated += OnDocumentActivated;
                // DocumentCreated only covers later documents, so documents that are already open
                // are watched here.
                foreach (Document document in documents)
                    Watch(document);
                _prompt.Ask();
                }
            catch
            {
                // Rolls back whatever was subscribed before the failure; the rethrown exception is
                // reported by Safely in Follow.
                StopListening();
                throw;
            }
        }

        private void StopListening()
        {
            var documents = Application.DocumentManager;
            documents.DocumentCreated -= OnDocumentCreated;
            documents.DocumentToBeDestroyed -= OnDocumentToBeDestroyed;
            documents.DocumentActivated -= OnDocumentActivated;
            // Every open document is unwatched, matching the Watch calls made by Listen and
            // OnDocumentCreated.
            foreach (Document document in documents)
                Unwatch(document);
        }

        private void Watch(Document document)
        {
            document.Editor.EnteringQuiescentState += OnEnteringQuiescentState;
            document.Editor.LeavingQuiescentState += OnLeavingQuiescentState;
            document.Database.ObjectModified += OnObjectModified;
        }

        private void Unwatch(Document document)
        {
            document.Editor.EnteringQuiescentState -= OnEnteringQuiescentState;
            document.Editor.LeavingQuiescentState -= OnLeavingQuiescentState;
            document.Database.ObjectModified -= OnObjectModified;
        }

        /// <summary>
        /// Per-document handlers follow the document's lifetime: they are attached on creation and
        /// detached before destruction.
        /// </summary>
        private void OnDocumentCreated(object _, DocumentCollectionEventArgs e) =>
            Safely(() => Watch(e.Document));

        private void OnDocumentToBeDestroyed(object _, DocumentCollectionEventArgs e) =>
            Safely(() => Unwatch(e.Document));

        private void OnDocumentActivated(object _, DocumentCollectionEventArgs __)
        {
            Safely(_prompt.Ask);
            // Activating a document also raises Entered, in addition to entering quiescence.
            Safely(_entered);
        }

        private void OnEnteringQuiescentState(object _, EventArgs __)
        {
            _prompt.Enter();
            Safely(_entered);
        }

        private void OnLeavingQuiescentState(object _, EventArgs __) =>
            _prompt.Leave();

        private void OnObjectModified(object _, ObjectEventArgs __)
        {
            // Modifications are forwarded only while the tracker reports the prompt; any others
            // are ignored.
            if (_prompt.IsAtPrompt)
                Safely(_changedAtPrompt);
        }
    }
}
