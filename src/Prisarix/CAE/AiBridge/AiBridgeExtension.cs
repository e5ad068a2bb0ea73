using Prisarix.Acad;
using Prisarix.CAE.AiBridge.Channel;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using System;

namespace Prisarix.CAE.AiBridge
{
    /// <summary>
    /// Restores the external access the current user left on. The restore waits for <see cref="IAcadAppEventService.FirstDocToBeOpened"/>, which is raised when the first document of the session is about to open. A failure is written to the bridge error log.
    /// </summary>
    [Component]
    public sealed class AiBridgeExtension : IExtension
    {
        private readonly IExternalAccess _access;
        private readonly IAcadAppEventService _appEvents;
        private readonly IBridgeLogs _logs;

        public AiBridgeExtension(IExternalAccess access, IAcadAppEventService appEvents, IBridgeLogs logs)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));
            Guard.ThrowIf.Argument.IsNull(appEvents, nameof(appEvents));
            Guard.ThrowIf.Argument.IsNull(logs, nameof(logs));

            _access = access;
            _appEvents = appEvents;
            _logs = logs;
        }

        public void OnConnect(IStudio studio)
        {
        }

        public void OnStartUp(IStudio studio)
        {
            // The handler is attached here rather than in OnConnect, so the restore runs only once
            // the studio has started and the first document is about to open.
            _appEvents.FirstDocToBeOpened += RestoreAccess;
        }

        public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn)
        {
        }

        public void OnShutDown(IStudio studio)
        {
        }

        public void OnDisconnect(IStudio studio)
        {
        }

        private void RestoreAccess()
        {
            // Any exception is caught and logged, so a failed restore does not reach the event
            // source or stop the document from opening.
            try
            {
                _access.RestoreAtStart();
            }
            catch (System.Exception ex)
            {
                _logs.Error(ex);
            }
        }
    }
}
