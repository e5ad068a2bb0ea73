using System;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// A project store whose holder owns it: disposing it lets go of the project's tables.
/// </summary>
public interface IOwnedProjectStore : IProjectStore, IDisposable
{
}
