/*
 * Sweeps a profile along a polyline path, one solid per path segment. The profile contour is built
 * once, in the z = 0 plane, and shares one material. For each segment, that contour is extruded
 * along +Z by the segment length. A rotation then turns +Z onto the segment direction, and the
 * solid is moved to the segment start.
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
    /// Реализует фабрику для создания объекта с профилем и траекторией
    /// </summary>
    [GraphicFactoryAttribute(typeof(EBimSectionTraceGraphic))]
    public sealed class SectionTraceGraphicFactory : GraphicFactory<EBimSectionTraceGraphic>
    {
        /// <summary>
        /// This is created once in the constructor and reused for every call to Create.
        /// </summary>
        private readonly ContourFactory _contourFactory;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="SectionTraceGraphicFactory"/>
        /// </summary>
        public SectionTraceGraphicFactory() =>
            _contourFactory = new ContourFactory();

        /// <inheritdoc />
        public override IReadOnlyList<IGeometryObject> Create(EBimSectionTraceGraphic sectionTraceGraphic,
                                                              IRevitDocument document, string materialName)
        {
            Argument.IsNull(sectionTraceGraphic, nameof(sectionTraceGraphic));
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(materialName, nameof(materialName));

            ISolidFactory solidFactory = document.GeometryFactory.SolidFactory;
            ICurveLoopFactory curveLoopFactory = document.GeometryFactory.CurveLoopFactory;
            ITransformFactory transformFactory = document.GeometryFactory.TransformFactory;
            ISolidUtils solidUtils = document.GeometryFactory.SolidUtils;
            ISolidOptionsFactory solidOptionsFactory = document.GeometryFactory.SolidOptionsFactory;
            // The contour and its colour come from the profile. The colour, not the graphic, sets
            // the material.
            ContourData contour = _contourFactory.CreateContour(sectionTraceGraphic.Profile, document);
            ICurveLoop contourLoop = curveLoopFactory.Create(contour.Contour);
            IRevitMaterial material = CreateMaterial(contour.Color, document, materialName);
            ISolidOptions solidOptions =
                solidOptionsFactory.Create(material.Id, RevitElementId.Invalid);
            var result = new List<IGeometryObject>();
            // n path points give n − 1 solids. A path with fewer than two points returns an empty
            // list.
            for (int i = 0; i < sectionTraceGraphic.Points.Count - 1; i++)
            {
                Vector3D directionVector = sectionTraceGraphic.Points[i + 1].ToPoint() -
                                           sectionTraceGraphic.Points[i].ToPoint();
                // The extrusion length equals the segment length, so the rotated solid ends
                // exactly at the next point.
                Distance height = sectionTraceGraphic.Points[i].DistanceTo(sectionTraceGraphic.Points[i + 1]);
                // Each segment is first built upright along +Z at the origin and placed only by
                // the transform below.
                ISolid extrusion
                    = solidFactory.CreateExtrusionGeometry(new[] {contourLoop}, Vector3D.ZAxis, height,
                                                           solidOptions);
                ITransform extrusionTransform = transformFactory.CreateIdentity();
                // Z × direction is the axis that turns +Z toward the segment. It is zero only when
                // the segment is parallel to Z.
                Vector3D crossProductVector = Vector3D.ZAxis.CrossProduct(directionVector);
                if (!crossProductVector.IsZero)
                {
                    // This rotates +Z onto the direction. For example, a direction of (1,0,0)
                    // gives axis Y and angle 90°, and that rotation sends +Z to +X.
                    extrusionTransform =
                        transformFactory.CreateRotationAtPoint(crossProductVector,
                                                               Vector3D.ZAxis.AngleTo(directionVector),
                                                               Position3D.Zero);
                }
                else if (directionVector.GetNormalized().Equals(-Vector3D.ZAxis, 0.00001))
                {
                    // A segment pointing straight down has a zero cross product but needs a half
                    // turn, so the solid is flipped about X. A segment straight up keeps the
                    // identity.
                    extrusionTransform =
                        transformFactory.CreateRotationAtPoint(Vector3D.XAxis, Angle.Pi,
                                                               Position3D.Zero);
                }
                // Setting the origin adds a translation to the segment start after the rotation,
                // so each solid begins at its own point.
                extrusionTransform.Origin = sectionTraceGraphic.Points[i];
                result.Add(solidUtils.CreateTransformed(extrusion, extrusionTransform));
            }
            return result;
        }
    }
}
