/*
 * Builds family geometry: model curves on a sketch plane, and extrusions or sweeps from contours
 * passed as a sequence of curve sequences. NewExtrusion returns nothing, while NewSweep returns an
 * element.
 */
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFamilyItemFactory
    {
        void CreateModelCurve(ICurve curve, IRevitSketchPlane sketchPlane);

        void NewExtrusion(IRevitDocument document, bool isSolid, IEnumerable<IEnumerable<ICurve>> contours, IPlane plane, Distance length);

        IRevitElement NewSweep(IRevitDocument document, bool isSolid,
           IEnumerable<IEnumerable<ICurve>> contours, IEnumerable<IRevitElement> path, IPlane plane);
    }
}
