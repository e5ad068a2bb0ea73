/*
 * Builds a box-shaped solid. It draws a closed rectangle of four bound lines in the z = 0 plane,
 * centred on the origin. It then extrudes that rectangle along +Z by Height, with a material made
 * from the box colour.
 */
using System.Collections.Generic;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует фабрику параллелепипедального объекта
    /// </summary>
    [GraphicFactoryAttribute(typeof(EBimBox))]
    public sealed class BoxGraphicFactory : GraphicFactory<EBimBox>
    {
        /// <inheritdoc />
        public override IReadOnlyList<IGeometryObject> Create(EBimBox boxGraphic,
                                                              IRevitDocument document, string materialName)
        {
            // All three arguments are null-checked here, before any geometry or material is
            // created in the document.
            Argument.IsNull(boxGraphic, nameof(boxGraphic));
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(materialName, nameof(materialName));

            ISolidFactory solidFactory = document.GeometryFactory.SolidFactory;
            ISolidOptionsFactory solidOptionsFactory = document.GeometryFactory.SolidOptionsFactory;
            ILineFactory lineFactory = document.GeometryFactory.LineFactory;
            ICurveLoopFactory curveLoopFactory = document.GeometryFactory.CurveLoopFactory;
            // Length and width go through metres so that they can be halved as coordinates. For
            // example, Length 2 m and Width 1 m give halves of 1 and 0.5, so the corners are (±1,
            // ±0.5, 0).
            Coordinate lengthHalf = Coordinate.FromM(boxGraphic.Length.GetValueInM().Value) / 2;
            Coordinate widthHalf = Coordinate.FromM(boxGraphic.Width.GetValueInM().Value) / 2;
            Position3D bottomLeftPoint = new Position3D(lengthHalf, widthHalf, Coordinate.Zero);
            Position3D bottomRightPoint = new Position3D(lengthHalf, -widthHalf, Coordinate.Zero);
            Position3D topRightPoint = new Position3D(-lengthHalf, -widthHalf, Coordinate.Zero);
            Position3D topLeftPoint = new Position3D(-lengthHalf, widthHalf, Coordinate.Zero);
            // The lines are listed end to start in order, so together they form one closed loop
            // that the curve-loop factory can accept.
            var curves = new List<ICurve>
            {
                lineFactory.CreateBound(bottomLeftPoint, bottomRightPoint),
                lineFactory.CreateBound(bottomRightPoint, topRightPoint),
                lineFactory.CreateBound(topRightPoint, topLeftPoint),
                lineFactory.CreateBound(topLeftPoint, bottomLeftPoint)
            };
            ICurveLoop boxLoop = curveLoopFactory.Create(curves);
            // A new material is created in the document each time this is called, named exactly
            // materialName.
            IRevitMaterial material = CreateMaterial(boxGraphic.Color, document, materialName);
            ISolidOptions solidOptions =
                solidOptionsFactory.Create(material.Id, RevitElementId.Invalid);

            // The single extrusion starts at z = 0, so the box rises from the origin plane up to
            // Height.
            return new[]
            {
                solidFactory.CreateExtrusionGeometry(new[] {boxLoop}, Vector3D.ZAxis, boxGraphic.Height, solidOptions)
            };
        }
    }
}
