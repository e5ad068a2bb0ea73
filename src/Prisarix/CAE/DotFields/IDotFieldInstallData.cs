/*
 * Bundles what drawing a dot field needs: mode, contour, settings and amplitude points, plus a
 * color provider, a predicate choosing which points are drawn, and tooltip text per point.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Electrica;

namespace Prisarix.CAE.DotFields;

public interface IDotFieldInstallData
{
    DotFieldMode Mode { get; }
    IAreaContour Contour { get; }
    IDotFieldColorForAmplitudeProvider ColorForAmplitudeProvider { get; }
    DotFieldSettings Settings { get; }
    IReadOnlyList<AmplitudePoint> AmplitudePoints { get; }
    Predicate<AmplitudePoint> IsPointValidToDraw { get; }
    string GetTooltipForAmplitude(AmplitudePoint amplitudePoint);
}
