/*
 * Relays workspace and project notifications to subscribers, with two Raise methods filtering what
 * they pass on.
 */
using Prisarix.Studio.Solution;
namespace Prisarix.Studio.Core.Events;

public class WorkspaceEvents : IWorkspaceEvents
{
    #region IWorkspaceEvents Members
    public event WorkspaceHandler Opened;
    public void RaiseOpened(IWorkspace workspace)
    {
        // Opened fires only for a workspace with at least one project; when nobody subscribes, the
        // workspace is not touched at all, so a null workspace then goes unnoticed.
        if (Opened != null && workspace.Projects.Count > 0)
            Opened(workspace);
    }

    public event WorkspaceHandler Closing;
    public void RaiseClosing(IWorkspace workspace)
    {
        Closing?.Invoke(workspace);
    }

    public event WorkspaceHandler Closed;
    public void RaiseClosed(IWorkspace workspace)
    {
        Closed?.Invoke(workspace);
    }

    public event ProjectHandler ProjectAdded;
    public void RaiseProjectAdded(IProject project)
    {
        // ProjectAdded fires only for a non-null project whose IsOpened is true; a null or
        // unopened project is dropped without error.
        if (ProjectAdded != null && project != null && project.IsOpened)
            ProjectAdded(project);
    }

    public event ProjectHandler ProjectRemoving;
    public void RaiseProjectRemoving(IProject project)
    {
        ProjectRemoving?.Invoke(project);
    }
    #endregion
}
