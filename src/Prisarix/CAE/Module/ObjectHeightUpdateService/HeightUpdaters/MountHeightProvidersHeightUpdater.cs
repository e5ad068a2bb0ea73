/*
 * Raises or lowers objects exposing a mounting height by the context offset and saves them. For
 * example, 1200 mm with an offset of 300 becomes 1500 mm.
 */
using System;

using Prisarix.Acad.Ifaces;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

/// <summary>
///     Сервис обновления высоты для объектов которые поддерживают <see cref="IMountingHeightProvider" />
/// </summary>
[Component]
internal class MountHeightProvidersHeightUpdater : IObjectHeightUpdater
{
    /// <inheritdoc />
    public bool CanUpdateHeight(IUpdateHeightContext context)
    {
        return context.TargetObject is IMountingHeightProvider;
    }

    /// <inheritdoc />
    public void UpdateHeight(IUpdateHeightContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context, nameof(context));
        var target = context.TargetObject;
        if (target is not IMountingHeightProvider device)
        {
            // Thrown only when called for a target that CanUpdateHeight would have rejected.
            throw new NotSupportedException();
        }

        device.MountingHeightMm = device.MountingHeightMm + context.Offset;
        // The new height is persisted through the target object itself rather than through the
        // cast interface.
        target.SaveMe();
    }
}
