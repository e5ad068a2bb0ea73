/*
 * Exposes three host failure definitions, each wrapped once per instance in a
 * RevitFailureDefinitionId so callers work with IFailureDefinitionId rather than host types.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

public sealed class BuiltInFailures : IBuiltInFailures
{
    public IFailureDefinitionId InaccurateCurveBasedFamily { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateCurveBasedFamily);

    public IFailureDefinitionId InaccurateReferencePlane { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateRefPlane);

    /// <summary>
    /// DuplicateInstances comes from the host's overlap group, not the inaccurate group used above.
    /// </summary>
    public IFailureDefinitionId DuplicateInstances { get; } =
        new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.OverlapFailures.DuplicateInstances);
}
