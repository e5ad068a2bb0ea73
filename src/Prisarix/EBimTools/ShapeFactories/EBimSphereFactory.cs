/*
 * Converts a sphere view part into an EBim sphere: the radius and center are read as millimetres
 * and the layer colour is applied. Unlike the other shape factories, this one passes no rotation.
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
    public sealed class EBimSphereFactory : IEBimGraphicFactory<SphereViewPart, EBimSphere>
    {
        #region IEBimGraphicFactory Members

        public EBimSphere Create([NotNull] SphereViewPart sphereViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(sphereViewPart, nameof(sphereViewPart));

            // The radius comes first, then the converted center, then the colour.
            return new EBimSphere(
                Distance.FromMm(sphereViewPart.Radius),
                sphereViewPart.Center.ToPosition3DFromMm(),
                layerColor);
        }

        #endregion
    }
}
