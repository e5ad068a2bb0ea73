/*
 * Wraps a Revit CurveLoop and builds one from platform curves.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.RBim.RPlatform.Geometry;
using RCurveLoop = Autodesk.Revit.DB.CurveLoop;
using RCurve = Autodesk.Revit.DB.Curve;

namespace Prisarix.RPlatform.Realization.Geometry
{
    internal sealed class CurveLoop : ICurveLoop
    {
        public Autodesk.Revit.DB.CurveLoop RevitCurveLoop { get; }

        public CurveLoop(RCurveLoop revitCurveLoop)
        {
            Guard.ThrowIf.Argument.IsNull(revitCurveLoop, nameof(revitCurveLoop));
            RevitCurveLoop = revitCurveLoop;
        }
    }

    internal sealed class CurveLoopFactory : ICurveLoopFactory
    {
        public ICurveLoop Create(IEnumerable<ICurve> curves)
        {
            Guard.ThrowIf.Argument.IsNull(curves, nameof(curves));
            // Curves that are not this layer's Curve type are dropped without notice; Revit
            // rejects the remaining ones if they do not join end to end.
            return new CurveLoop(RCurveLoop.Create(curves.OfType<Curve>().Select(c => c.RevitCurve).ToList()));
        }
    }
}
