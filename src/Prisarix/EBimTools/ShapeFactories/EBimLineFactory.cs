/*
 * Converts a line view part into an EBim line. Both end points are read as millimetres, the three
 * rotation values as radians, and the layer colour is applied to the line.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.ValueObjects.Common;
using Prisarix.Acad;
using Prisarix.EBimTools.Extensions;
using Prisarix.Extensions;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Guard;
using Prisarix.Utils;

namespace Prisarix.EBimTools.ShapeFactories
{
    /// <inheritdoc />
    [Component]
    public sealed class EBimLineFactory : IEBimGraphicFactory<LineViewPart, EBimLine>
    {
        #region IEBimGraphicFactory Members

        public EBimLine Create([NotNull] LineViewPart lineViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(lineViewPart, nameof(lineViewPart));

            // The rotation values are read as radians in Alpha, Beta, Gamma order.
            var rotationAngles =
                new RotationAngles(
                    Angle.FromRadians(lineViewPart.AlphaRot),
                    Angle.FromRadians(lineViewPart.BetaRot),
                    Angle.FromRadians(lineViewPart.GammaRot));

            // Each end point is converted separately. The rotation is passed alongside the points
            // and is not applied to them here.
            return new EBimLine(
                lineViewPart.Point1.ToPosition3DFromMm(),
                lineViewPart.Point2.ToPosition3DFromMm(),
                rotationAngles,
                layerColor);
        }

        #endregion
    }
}
