/*
 * Single access point to the studio's control, command, workspace, document and project event
 * groups.
 */
namespace Prisarix.Studio.Core.Events;

public interface IStudioEvents
{
    IControlEvents ControlEvents { get; }
    ICommandEvents CommandEvents { get; }

    IWorkspaceEvents WorkspaceEvents { get; }
    IDocumentEvents DocumentEvents { get; }
    IProjectEvents ProjectEvents { get; }
}
