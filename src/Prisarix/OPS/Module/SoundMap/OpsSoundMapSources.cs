/*
 * Gathers the sound emitters inside a contour that the acoustic mode accepts and wraps each in an
 * OpsNotifierInConeChecker at the mode's measurement height, the element type the calculator turns
 * into its sources.
 */
using System.Collections.Immutable;

using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.OpsContours;
using Prisarix.OPS.OpsModule;

namespace Prisarix.OPS.Module.SoundMap;

public static class OpsSoundMapSources
{
    /// <summary>
    /// Описатели звуковых оповещателей контура допущенных для использования по текущему режиму.
    /// </summary>
    public static ImmutableArray<OpsNotifierInConeChecker> Collect(
        IAcadContour contour,
        OpsAcousticMode mode)
    {
        Guard.ThrowIf.Argument.IsNull(contour, nameof(contour));
        Guard.ThrowIf.Argument.IsNull(mode, nameof(mode));

        // No capacity is given because the filtering leaves the count unknown, which is why
        // ToImmutable rather than MoveToImmutable ends the method.
        ImmutableArray<OpsNotifierInConeChecker>.Builder notifierBuilder = ImmutableArray.CreateBuilder<OpsNotifierInConeChecker>();

        foreach (IAreaObject obj in contour.Net.ModelAreaData.GetObjectsInsideArea(
            contour, typeof(IOpsSoundEmitter), true))
        {
            if (obj is not IOpsSoundEmitter soundEmitter)
            {
                continue;
            }

            if (!mode.Accepts(soundEmitter))
            {
                continue;
            }

            notifierBuilder.Add(new OpsNotifierInConeChecker(soundEmitter, mode.MeasurementHeightMm));
        }

        return notifierBuilder.ToImmutable();
    }
}
