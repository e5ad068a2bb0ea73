/*
 * Handler signature for project events that receives the project concerned.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public delegate void ProjectHandler(IProject project);
