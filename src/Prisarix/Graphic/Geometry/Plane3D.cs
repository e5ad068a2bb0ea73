/*
 * Immutable plane made of an origin point and a normal; the constructor that takes only a normal
 * uses the default point as its origin.
 */
using Prisarix.Utils.Point3d;

namespace Prisarix.Graphic.Geometry;

public sealed class Plane3D
{
	public Plane3D( Point3d normal ) : this( default( Point3d ), normal ) { }

	public Plane3D( Point3d origin, Point3d normal )
	{
		Origin = origin;
		Normal = normal;
	}

	public Point3d Origin { get; }
	public Point3d Normal { get; }
}
