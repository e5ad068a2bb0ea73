using System;
using Prisarix.Studio.Core;

namespace Prisarix.Studio;

public interface IStudioCoreProvider
{
    /// <summary>
    /// Initializes the studio and takes a callback that receives an IStudio.
    /// </summary>
    void InitializeStudio(Action<IStudio> onInstanceCreation);
}
