/*
 * Extracts the floor contour and height of an IFC space. The contour comes first from a
 * "FootPrint" representation: a single polyline inside a single geometric curve set, transformed
 * to world coordinates through the chain of local placements. If that yields nothing, the
 * triangulated mesh is normalized, projected onto a plane with normal Z, and the vertices of the
 * first external outline are used. An empty list signals failure at each step, and that is what
 * triggers the mesh fallback. Height always comes from the mesh.
 */
using System.Collections.Generic;
using static Prisarix.Graphic.Services.IfcImporter;
using JetBrains.Annotations;
using Prisarix.Graphic.Geometry;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Graphic.TriangulatedMeshToolkit;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using Xbim.ModelGeometry.Scene.Extensions;
using System.Linq;

namespace Prisarix.Graphic.Services;

internal sealed class IfcSpaceGeometryExtractor
{
	private readonly IIfcSpace   _space;
	private readonly IfcMeshData _meshData;

	public IfcSpaceGeometryExtractor( [NotNull] IIfcSpace space, [NotNull] IfcMeshData meshData )
	{
		Guard.ThrowIf.Argument.IsNull( space   , nameof( space    ) );
		Guard.ThrowIf.Argument.IsNull( meshData, nameof( meshData ) );
		_space    = space;
		_meshData = meshData;
	}

	[NotNull]
	public IReadOnlyList<Point3d> GetContour()
	{
		var contourFromFootPrint = GetContourFromFootPrint();
		// An empty footprint contour, whether the representation is missing, of an unsupported
		// type or ambiguous, falls back to the mesh projection.
		return contourFromFootPrint.Count > 0 ? contourFromFootPrint : GetContourFromMesh();
	}

	[NotNull]
	private IReadOnlyList<Point3d> GetContourFromMesh()
	{
		var mesh          = _meshData.Mesh;
		// The projection plane has normal Z and the default origin.
		var originalPlane = new Plane3D( Point3d.AxeZ );
		// Mesh positions are converted to Point3d and the mesh is normalized before it is
		// projected.
		var mesher        = new TriangulatedMeshNormalizer( mesh.Positions.Select( p => new Point3d( p.X, p.Y, p.Z ) ).ToList(), mesh.TriangleIndices );

		var triangulatedMesh    = new TriangulatedMesh3D( mesher.NormalizedVerticies, mesher.NormalizedFaces );
		var projection          = new TriangulatedMeshToPlaneProjection( triangulatedMesh, originalPlane );
		var projectionPolylines = projection.GetExternalOutlineProjectionToPlane();
		// Only the first external outline is used; with no outline the result is empty.
		return projectionPolylines.Count > 0 ? projectionPolylines[ 0 ].Vertices : new List<Point3d>();
	}

	[NotNull]
	private IReadOnlyList<Point3d> GetContourFromFootPrint()
	{
		// The identifier match is an exact, case-sensitive string comparison.
		var footPrint = _space.Representation.Representations.FirstOrDefault( r => r.RepresentationIdentifier == "FootPrint" );
		if ( footPrint == null )
			return new List<Point3d>();

		var localPlacement    = _space.ObjectPlacement as IIfcLocalPlacement;
		// Starts from the space's own placement and multiplies in each parent's placement in turn,
		// walking up until PlacementRelTo is null or is not a local placement.
		var localToWordMatrix = ToMatrix3D( localPlacement?.RelativePlacement as IIfcPlacement );
		for ( var parent = localPlacement?.PlacementRelTo as IIfcLocalPlacement; parent != null; parent = parent.PlacementRelTo as IIfcLocalPlacement )
			localToWordMatrix = XbimMatrix3D.Multiply( localToWordMatrix, ToMatrix3D( parent.RelativePlacement as IIfcPlacement ) );
		if ( footPrint.RepresentationType == "GeometricCurveSet" )
		{
			var curveSet = footPrint.Items.OfType<IIfcGeometricCurveSet>().ToList();
			// Exactly one curve set is required; none or several gives an empty contour.
			if ( curveSet.Count != 1 )
				return new List<Point3d>();
			return GetContourFromCurveSet( curveSet[ 0 ], localToWordMatrix );
		}

		return new List<Point3d>();
	}

	[NotNull]
	private XbimMatrix3D ToMatrix3D( [CanBeNull] IIfcPlacement placement )
	{
		if ( placement is IIfcAxis2Placement3D axis3D )
			return Xbim.ModelGeometry.Scene.Extensions.IIfcAxis2PlacementExtensions.ToMatrix3D( axis3D );
		if ( placement is IIfcAxis2Placement2D axis2D )
			return Xbim.ModelGeometry.Scene.Extensions.IIfcAxis2PlacementExtensions.ToMatrix3D( axis2D );
		// A missing placement, or one of any other type, contributes no transform.
		return XbimMatrix3D.Identity;
	}

	[NotNull]
	private IReadOnlyList<Point3d> GetContourFromCurveSet( IIfcGeometricSet curveSet, XbimMatrix3D transformMatrix )
	{
		// A single polyline takes precedence even when composite curves are present. Several
		// polylines fall through to the composite-curve check.
		var polyLines = curveSet.Elements.OfType<IIfcPolyline>().ToList();
		if ( polyLines.Count == 1 )
			return GetContourFromPolyline( polyLines[ 0 ], transformMatrix );

		var compositeCurves = curveSet.Elements.OfType<IIfcCompositeCurve>().ToList();
		if ( compositeCurves.Count == 1 )
			return GetContourFromCompositeCurve( compositeCurves[ 0 ], transformMatrix );

		return new List<Point3d>();
	}

	[NotNull]
	private IReadOnlyList<Point3d> GetContourFromCompositeCurve( [NotNull] IIfcCompositeCurve ifcCompositeCurve, [NotNull] XbimMatrix3D transformMatrix )
	{
		return new List<Point3d>();
	}

	[NotNull]
	private IReadOnlyList<Point3d> GetContourFromPolyline( [NotNull] IIfcPolyline ifcPolyline, [NotNull] XbimMatrix3D transformMatrix )
	{
		var vertices = new List<Point3d>();
		foreach ( var cartesianPoint in ifcPolyline.Points )
		{
			// A NaN Z, as a two-dimensional point has, is treated as 0 before the placement
			// transform is applied.
			var z = 0.0;
			if ( !double.IsNaN( cartesianPoint.Z ) )
				z = cartesianPoint.Z;
			var origPoint   = new XbimPoint3D( cartesianPoint.X, cartesianPoint.Y, z );
			var recalcPoint = transformMatrix.Transform( origPoint );
			vertices.Add( new Point3d( recalcPoint.X, recalcPoint.Y, recalcPoint.Z ) );
		}

		return vertices;
	}

	public double GetHeight()
	{
		// The height is the Z extent of the mesh bounds, whichever source supplied the contour.
		return _meshData.Mesh.GetBounds().SizeZ;
	}
}
