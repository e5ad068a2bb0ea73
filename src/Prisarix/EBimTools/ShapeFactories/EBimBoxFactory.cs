/*
 * Converts a box view part into an EBim box. The three sizes and the center are read as
 * millimetres, the three rotation values as radians, and the layer colour is applied to the whole
 * box.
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
    public sealed class EBimBoxFactory : IEBimGraphicFactory<BoxViewPart, EBimBox>
    {
        #region IEBimGraphicFactory Members

        public EBimBox Create([NotNull] BoxViewPart boxViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(boxViewPart, nameof(boxViewPart));

            // AlphaRot, BetaRot and GammaRot are read as radians and kept in that order; for
            // example, a value of Math.PI becomes a half-turn angle.
            var rotationAngles =
                new RotationAngles(
                    Angle.FromRadians(boxViewPart.AlphaRot),
                    Angle.FromRadians(boxViewPart.BetaRot),
                    Angle.FromRadians(boxViewPart.GammaRot));

            // X, Y and Z go to the box in that order, and the center also passes through the
            // millimetre conversion.
            return new EBimBox(
                Distance.FromMm(boxViewPart.X),
                Distance.FromMm(boxViewPart.Y),
                Distance.FromMm(boxViewPart.Z),
                boxViewPart.Center.ToPosition3DFromMm(),
                rotationAngles,
                layerColor);
        }

        #endregion
    }
}
