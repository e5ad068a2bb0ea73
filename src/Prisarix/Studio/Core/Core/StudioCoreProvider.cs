/*
 * Starts the Studio by first storing the caller's creation callback on Studio and then reading
 * Studio.Instance, so the callback is already set when Instance is read. The read is kept only for
 * its effect, since the local is never used.
 */
using System;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.Studio.Core.Core;

/// <summary>
/// Реализует провайдер ядра Студии.
/// </summary>
[Component]
public sealed class StudioCoreProvider : IStudioCoreProvider
{
    /// <summary>
    /// Инициализирует Студию.
    /// </summary>
    public void InitializeStudio(Action<IStudio> onInstanceCreation)
    {
        Guard.ThrowIf.Argument.IsNull(onInstanceCreation, nameof(onInstanceCreation));

        Studio.OnInstanceCreation = onInstanceCreation;
        Studio studio = Studio.Instance;
    }
}
