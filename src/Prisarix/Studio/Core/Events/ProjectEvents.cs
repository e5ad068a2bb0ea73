/*
 * A component that relays document and project notifications: each Raise method passes its
 * document or project argument to the subscribers of the matching event. When an event has no
 * handlers, its Raise method does nothing.
 */
using Prisarix.Platform.Platform;
using Prisarix.Utils;
using Prisarix.Studio.Solution;
namespace Prisarix.Studio.Core.Events;

[Component]
internal sealed class ProjectEvents : IProjectEvents
{
    #region IProjectEvents

    public event DocumentHandler DocumentRemoving;

    public void RaiseDocumentRemoving(IDocument doc)
    {
        // The null-conditional call reads the delegate once, so a handler that unsubscribes on
        // another thread cannot cause a null dereference between the check and the call.
        DocumentRemoving?.Invoke(doc);
    }

    public event DocumentHandler DocumentAdded;

    public void RaiseDocumentAdded(IDocument doc)
    {
        DocumentAdded?.Invoke(doc);
    }

    public event ProjectHandler ProjectCreated;

    public void RaiseProjectCreated(IProject prj)
    {
        ProjectCreated?.Invoke(prj);
    }

    public event ProjectHandler ProjectOpened;

    public void RaiseProjectOpened(IProject prj)
    {
        ProjectOpened?.Invoke(prj);
    }

    public event ProjectHandler ProjectSaved;

    public void RaiseProjectSaved(IProject prj)
    {
        ProjectSaved?.Invoke(prj);
    }

    public event ProjectHandler ProjectClosing;

    public void RaiseProjectClosing(IProject prj)
    {
        ProjectClosing?.Invoke(prj);
    }
    #endregion
}
