/*
 * Builds a cone or truncated cone as a solid of revolution. Three rotations are composed into one
 * transform. That transform places a half-section polygon, made of an axis segment, a base radius,
 * a slant side and an optional top radius, around the graphic's Center. The polygon is then
 * revolved a full turn about the transformed local Z axis through Center. The material comes from
 * the cone colour and materialName.
 */
using System;
using System.Collections.Generic;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;
using Angle = Prisarix.ValueObjects.Common.Angle;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует фабрику для создания объекта конуса
    /// </summary>
    [GraphicFactoryAttribute(typeof(EBimCone))]
    public sealed class ConeGraphicFactory : GraphicFactory<EBimCone>
    {
        /// <inheritdoc />
        public override IReadOnlyList<IGeometryObject> Create(EBimCone coneGraphic,
                                                              IRevitDocument document, string materialName)
        {
            Argument.IsNull(coneGraphic, nameof(coneGraphic));
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(materialName, nameof(materialName));

            ISolidFactory solidFactory = document.GeometryFactory.SolidFactory;
            ILineFactory lineFactory = document.GeometryFactory.LineFactory;
            ICurveLoopFactory curveLoopFactory = document.GeometryFactory.CurveLoopFactory;
            ISolidOptionsFactory solidOptionsFactory = document.GeometryFactory.SolidOptionsFactory;
            ITransformFactory transformFactory = document.GeometryFactory.TransformFactory;
            // The first rotation is about Z by the Z angle. Each later Multiply appends another
            // rotation, and all rotations turn points about the origin before Center is added.
            ITransform transform = transformFactory.CreateRotationAtPoint(Vector3D.ZAxis,
                                                                          coneGraphic.RotationAngles.ZAxisRotationAngle,
                                                                          Position3D.Zero);
            // The second rotation is about the Y axis and uses the negated Y angle.
            transform = transform.Multiply(transformFactory.CreateRotationAtPoint(Vector3D.YAxis,
                                                                                  -coneGraphic.RotationAngles
                                                                                              .YAxisRotationAngle,
                                                                                  Position3D.Zero));
            // The third rotation is again about the Z axis and uses the negated X angle.
            transform = transform.Multiply(transformFactory.CreateRotationAtPoint(Vector3D.ZAxis,
                                                                                  -coneGraphic.RotationAngles
                                                                                              .XAxisRotationAngle,
                                                                                  Position3D.Zero));
            // The cone is centred vertically on Center. For example, Height 4 m puts the apex-axis
            // point at local z = +2 and the base at local z = −2, before rotating and offsetting.
            Position3D topPoint = transform.OfPosition(new Position3D(Coordinate.Zero, Coordinate.Zero,
                                                                      (Coordinate)(coneGraphic.Height / 2))) + coneGraphic.Center;
            // This is the base centre on the axis. Its offset, −Height/2, is reached through a
            // metres conversion but has the same size as the top offset.
            Position3D centerPoint =
                transform.OfPosition(new Position3D(Coordinate.Zero, Coordinate.Zero,
                                                    -Coordinate.FromM(
                                                        (coneGraphic.Height / 2).GetValueInM().Value))) +
                coneGraphic.Center;
            // This point is on the base rim, BottomRadius away from the axis along local X, so the
            // half-section lies in the local XZ plane.
            Position3D bottomRightPoint =
                transform.OfPosition(new Position3D((Coordinate)coneGraphic.BottomRadius, Coordinate.Zero,
                                                    -Coordinate.FromM(
                                                        (coneGraphic.Height / 2).GetValueInM().Value))) +
                coneGraphic.Center;
            // This point is on the top rim at TopRadius. For a pointed cone it is the same point
            // as topPoint.
            Position3D topRightPoint = transform.OfPosition(new Position3D((Coordinate)coneGraphic.TopRadius, Coordinate.Zero,
                                                                           (Coordinate)(coneGraphic.Height / 2))) + coneGraphic.Center;
            // The three lines run top axis → base centre → base rim → top rim. The first line lies
            // on the revolution axis.
            var curves = new List<ICurve>
            {
                lineFactory.CreateBound(topPoint, centerPoint),
                lineFactory.CreateBound(centerPoint, bottomRightPoint),
                lineFactory.CreateBound(bottomRightPoint, topRightPoint)
            };
            // When TopRadius is zero, topRightPoint equals topPoint. The three lines already close
            // a triangle, so adding a zero-length closing line is skipped.
            if (!topPoint.Equals(topRightPoint))
            {
                curves.Add(lineFactory.CreateBound(topRightPoint, topPoint));
            }
            // The revolution axis is this system's Z axis through Center. It is the same line that
            // holds topPoint and centerPoint, so the axis segment of the profile lies on it.
            var coneBasis = new CoordinateSystem3D(coneGraphic.Center, transform.BasisX, transform.BasisY,
                                                   transform.BasisZ);
            ICurveLoop coneLoop = curveLoopFactory.Create(curves);
            IRevitMaterial material = CreateMaterial(coneGraphic.Color, document, materialName);
            ISolidOptions solidOptions =
                solidOptionsFactory.Create(material.Id, RevitElementId.Invalid);

            // Sweeping from 0 to 2π revolves the profile through a full turn, giving a closed
            // solid.
            return new[]
            {
                solidFactory.CreateRevolvedGeometry(coneBasis, new[] {coneLoop}, Angle.Zero, Angle.TwoPi, solidOptions)
            };
        }
    }
}
