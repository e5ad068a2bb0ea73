/*
 * Handler signature for workspace events that receives the workspace concerned.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public delegate void WorkspaceHandler(IWorkspace workspace);
