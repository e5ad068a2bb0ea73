/*
 * Workspace opened, closing and closed events, plus events for project added and project removing.
 */
namespace Prisarix.Studio.Core.Events;

public interface IWorkspaceEvents
{
    event WorkspaceHandler Opened;
    event WorkspaceHandler Closing;
    event WorkspaceHandler Closed;
    event ProjectHandler ProjectAdded;
    event ProjectHandler ProjectRemoving;
}
