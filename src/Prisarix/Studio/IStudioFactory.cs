using JetBrains.Annotations;
using Prisarix.Studio.Core;

namespace Prisarix.Studio;

public interface IStudioFactory
{
    /// <summary>
    /// Create is annotated as possibly returning null, so callers must check the result.
    /// </summary>
    [CanBeNull]
    IStudio Create();
}
