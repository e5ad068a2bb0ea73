/*
 * Raises or lowers a vertical structure device by the context offset and saves it. For example, a
 * height of 2700 with an offset of -300 becomes 2400.
 */
using System;

using Prisarix.Acad.NetBuilder;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

/// <summary>
///     Обновляет высоту <see cref="IVerticalStructDevice" />
/// </summary>
[Component]
internal class VerticalStructDeviceHeightUpdater : IObjectHeightUpdater
{
    /// <inheritdoc />
    public bool CanUpdateHeight(IUpdateHeightContext context)
    {
        return context.TargetObject is IVerticalStructDevice;
    }

    /// <inheritdoc />
    public void UpdateHeight(IUpdateHeightContext context)
    {
        if (context.TargetObject is not IVerticalStructDevice device)
        {
            // Thrown only when called for a target that CanUpdateHeight would have rejected.
            throw new NotSupportedException();
        }

        device.Height = device.Height + context.Offset;
        device.SaveMe();
    }
}
