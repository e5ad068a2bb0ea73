/*
 * Registered for EBimSphere, this factory builds a sphere solid. It revolves a closed profile made
 * of an arc through the poles and the closing straight line between them, using a material made
 * from the sphere's colour.
 */
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
	[GraphicFactoryAttribute(typeof(EBimSphere))]
	public sealed class SphereGraphicFactory : GraphicFactory<EBimSphere>
	{
		public override System.Collections.Generic.IReadOnlyList<IGeometryObject> Create(EBimSphere sphereGraphic, IRevitDocument document, string materialName)
		{
			Guard.ThrowIf.Argument.IsNull(sphereGraphic, "sphereGraphic");
			Guard.ThrowIf.Argument.IsNull(document, "document");
			Guard.ThrowIf.Argument.IsNull(materialName, "materialName");
			ISolidFactory solidFactory = document.GeometryFactory.SolidFactory;
			ICurveLoopFactory curveLoopFactory = document.GeometryFactory.CurveLoopFactory;
			IArcFactory arcFactory = document.GeometryFactory.ArcFactory;
			ILineFactory boundFactory = document.GeometryFactory.LineFactory;
			ISolidOptionsFactory solidOptionsFactory = document.GeometryFactory.SolidOptionsFactory;
			var coordinateSystem3D = new CoordinateSystem3D(sphereGraphic.Center);
			Position3D center = sphereGraphic.Center;
			Distance radius = sphereGraphic.Radius;
			// For center (0,0,0) and radius 2, the points are (0,0,-2), (0,0,2) and (2,0,0). All
			// three lie on the sphere's great circle in the XZ plane.
			IArc arc = arcFactory.Create(center - new Position3D(Coordinate.Zero, Coordinate.Zero, (Coordinate)radius), center + new Position3D(Coordinate.Zero, Coordinate.Zero, (Coordinate)radius), center + new Position3D((Coordinate)radius, Coordinate.Zero, Coordinate.Zero));
			// The line runs from the arc's end back to its start along the Z diameter, closing the
			// loop.
			ILine bound = boundFactory.CreateBound(arc.GetEndPoint(), arc.GetStartPoint());
			ICurveLoop curveLoop = curveLoopFactory.Create(new ICurve[] { arc, bound });
			IRevitMaterial material = CreateMaterial(sphereGraphic.Color, document, materialName);
			// The material is applied to the solid through the solid options.
			ISolidOptions opions = solidOptionsFactory.Create(material.Id, RevitElementId.Invalid);
			// The loop is revolved through a full turn, Pi plus Pi, about the coordinate system
			// placed at the center.
			var gometry = solidFactory.CreateRevolvedGeometry(coordinateSystem3D, new[] { curveLoop }, Angle.Zero, Angle.Pi + Angle.Pi, opions);
			return new ISolid[] { gometry };
		}
	}
}
