/*
 * Projects each vertex of a 3D polyline into plane coordinates, then normalizes the result.
 * Projection can make neighbouring vertices coincide or line up, and normalization removes those
 * vertices.
 */
using System.Linq;
using Prisarix.Utils.Geometry3d;

namespace Prisarix.Graphic.Geometry;

public sealed class Polyline3DToPlaneProjection
{
	readonly Polyline3DNormalizer _polyline3DNormalizer = new();
	private readonly Point3DToPlaneProjection _point3DToPlane;

	/// <summary>
	/// The public constructor builds the point projection from the plane; the private one only
	/// stores it after a null check.
	/// </summary>
	public Polyline3DToPlaneProjection( Plane3D plane ) : this( new Point3DToPlaneProjection( plane ) ) { }

	private Polyline3DToPlaneProjection( Point3DToPlaneProjection point3DToPlane )
	{
		Guard.ThrowIf.Argument.IsNull( point3DToPlane, nameof( point3DToPlane ) );
		_point3DToPlane = point3DToPlane;
	}

	public Polyline3d GetProjectionToPlane( Polyline3d inPolyline3d )
	{
		var outPolyline = inPolyline3d.Vertices.Select( v => _point3DToPlane.GetProjectionInPlane( v ) ).ToList();
		return new Polyline3d( _polyline3DNormalizer.GetNormalizedPolyline( outPolyline ) );
	}
}
