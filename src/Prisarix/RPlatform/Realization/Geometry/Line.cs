/*
 * Wraps a host line as a curve whose point list is just its two end points. The host line is kept
 * typed so other code can pass it straight to host calls.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class Line : Curve, ILine
    {
        public Autodesk.Revit.DB.Line RevitLine { get; }

        public Line(Autodesk.Revit.DB.Line revitLine) : base(revitLine)
        {
            Guard.ThrowIf.Argument.IsNull(revitLine, nameof(revitLine));
            RevitLine = revitLine;
        }

        /// <summary>
        /// Returns exactly two points, end 0 (start) followed by end 1 (end).
        /// </summary>
        public override IList<Position3D> GetPoints()
        {
            return new List<Position3D>
            {
                RevitLine.GetEndPoint(0).ToPosition3D(),
                RevitLine.GetEndPoint(1).ToPosition3D()
            };
        }
    }
}
