/*
 * Converts a cone view part into an EBim cone. Both radii, the height and the center are read as
 * millimetres, the three rotation values as radians, and the layer colour is applied to the whole
 * cone.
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
    public sealed class EBimConeFactory : IEBimGraphicFactory<ConeViewPart, EBimCone>
    {
        #region IEBimGraphicFactory Members

        public EBimCone Create([NotNull] ConeViewPart coneViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(coneViewPart, nameof(coneViewPart));

            // The rotation values are converted in Alpha, Beta, Gamma order, as in the other shape
            // factories.
            var rotationAngles =
                new RotationAngles(
                    Angle.FromRadians(coneViewPart.AlphaRot),
                    Angle.FromRadians(coneViewPart.BetaRot),
                    Angle.FromRadians(coneViewPart.GammaRot));

            // Radius1 and Radius2 keep their order, so the end each radius belongs to is whatever
            // EBimCone assigns to its first and second arguments.
            return new EBimCone(
                Distance.FromMm(coneViewPart.Radius1),
                Distance.FromMm(coneViewPart.Radius2),
                Distance.FromMm(coneViewPart.Height),
                coneViewPart.Center.ToPosition3DFromMm(),
                rotationAngles,
                layerColor);
        }

        #endregion
    }
}
