/*
 * Groups the studio's event sources behind IStudioEvents. Command, document, control and workspace
 * events are created once per instance. ProjectEvents is resolved from the platform container on
 * every access. The explicit interface members return the same objects as the public properties.
 */
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Core.UI;
using Prisarix.Utils;

namespace Prisarix.Studio.Core
{
    public class StudioEvents : IStudioEvents
    {
        public CommandEvents CommandEvents { get; } = new CommandEvents();

        public DocumentEvents DocumentEvents { get; } = new DocumentEvents();

        public IProjectEvents ProjectEvents =>
            CwPlatform.ResolveNotNull<IProjectEvents>();

        public ControlEvents ControlEvents { get; } = new ControlEvents();

        public WorkspaceEvents WorkspaceEvents { get; } =  new WorkspaceEvents();

        ICommandEvents IStudioEvents.CommandEvents => CommandEvents;

        IDocumentEvents IStudioEvents.DocumentEvents => DocumentEvents;

        IProjectEvents IStudioEvents.ProjectEvents => ProjectEvents;

        IControlEvents IStudioEvents.ControlEvents => ControlEvents;

        IWorkspaceEvents IStudioEvents.WorkspaceEvents => WorkspaceEvents;
    }
}
