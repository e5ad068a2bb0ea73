/*
 * Exposes three Revit failure definitions through IBuiltInFailures, each wrapped once per instance
 * in a RevitFailureDefinitionId.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    public sealed class BuiltInFailures : IBuiltInFailures
    {
        /// <summary>
        /// The API class is fully qualified because this class's own name, BuiltInFailures, would
        /// otherwise be found first.
        /// </summary>
        public IFailureDefinitionId InaccurateCurveBasedFamily { get; } = new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateCurveBasedFamily);

        public IFailureDefinitionId InaccurateReferencePlane { get; } = new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.InaccurateFailures.InaccurateRefPlane);

        public IFailureDefinitionId DuplicateInstances { get; } = new RevitFailureDefinitionId(Autodesk.Revit.DB.BuiltInFailures.OverlapFailures.DuplicateInstances);
    }
}
