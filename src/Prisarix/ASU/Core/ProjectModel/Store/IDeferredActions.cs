using System;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// Runs actions later, on the thread that owns the project, after the current work is done.
/// </summary>
public interface IDeferredActions
{
    /// <summary>
    /// Puts <paramref name="action"/> in the queue to run later.
    /// </summary>
    void Post(Action action);
}
