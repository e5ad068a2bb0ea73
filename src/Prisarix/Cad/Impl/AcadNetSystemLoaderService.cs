/*
 * Exposes a DeployNetSystem event that OnDeployNetSystem raises for attached handlers, doing
 * nothing when none is attached.
 */
using System;
using Prisarix.Acad;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Сервис AutoCAD.
/// </summary>
[Component]
public sealed class AcadNetSystemLoaderService : IAcadNetSystemLoaderService
{
    /// <inheritdoc />
    public event Action? DeployNetSystem;

    /// <inheritdoc />
    public void OnDeployNetSystem()
    {
        DeployNetSystem?.Invoke();
    }
}
