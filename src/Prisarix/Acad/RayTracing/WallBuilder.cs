/*
 * Turns a polyline of plan points into vertical walls running from height 0 to h, one per
 * consecutive pair of distinct points. The walls come out either as WPF mesh models or as
 * WallSegment2d values. Both outputs walk the same pairs, so their indexes match.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Prisarix.Acad.RayTracing
{
	public static class WallBuilder
	{
		private static Model3D CreateWall(Point p1, Point p2, double h)
		{
			return CreateWall(p1.X, p1.Y, p2.X, p2.Y, h);
		}

		private static IEnumerable<(Point first, Point second)> EnumerateWalls(IReadOnlyList<Point> wallPoints)
		{
			// First() throws on an empty list. The first point pairs with itself and is skipped,
			// so n points give at most n-1 walls.
			Point previousPoint = wallPoints.First();

			foreach (Point currentPoint in wallPoints)
			{
				// Exact equality removes only adjacent repeats; for example, A, A, B yields the
				// single wall A-B.
				if (previousPoint == currentPoint)
				{
					continue;
				}

				yield return (previousPoint, currentPoint);

				previousPoint = currentPoint;
			}
		}

		public static IReadOnlyList<Model3D> CreateWall(IReadOnlyList<Point> wallPoints, double h)
		{
			var retVal = new List<Model3D>();

			foreach ((Point p1, Point p2) in EnumerateWalls(wallPoints))
			{
				retVal.Add(CreateWall(p1, p2, h));
			}

			return retVal;
		}

		public static IReadOnlyList<WallSegment2d> CreateWallSegments(IReadOnlyList<Point> wallPoints, double h)
		{
			var retVal = new List<WallSegment2d>();

			foreach ((Point p1, Point p2) in EnumerateWalls(wallPoints))
			{
				retVal.Add(new WallSegment2d(p1.X, p1.Y, p2.X, p2.Y, 0, h));
			}

			return retVal;
		}

		private static Model3D CreateWall(double x1, double y1, double x2, double y2, double h)
		{
			return CreateLimitedWall(x1, y1, x2, y2, 0, h);
		}

		private static Model3D CreateLimitedWall(double x1, double y1, double x2, double y2, double h1, double h2)
		{
			var geometry = new MeshGeometry3D();

			var normals = new Vector3DCollection();

			// The first six vertices take this normal and the last six take its negation.
			var normal = new Vector3D(y1 - y2, x1 - x2, 0);

			normals.Add(normal);
			normals.Add(normal);
			normals.Add(normal);
			normals.Add(normal);
			normals.Add(normal);
			normals.Add(normal);
			normals.Add(-normal);
			normals.Add(-normal);
			normals.Add(-normal);
			normals.Add(-normal);
			normals.Add(-normal);
			normals.Add(-normal);

			geometry.Normals = normals;

			var point3DCollection = new Point3DCollection();
			// WPF reads the twelve vertices as four consecutive triangles, because no indices are
			// set. The first two form the wall rectangle, and the last two repeat it with reversed
			// winding so both sides render.
			point3DCollection.Add(new Point3D(x1, y1, h2));
			point3DCollection.Add(new Point3D(x1, y1, h1));
			point3DCollection.Add(new Point3D(x2, y2, h1));
			point3DCollection.Add(new Point3D(x2, y2, h1));
			point3DCollection.Add(new Point3D(x2, y2, h2));
			point3DCollection.Add(new Point3D(x1, y1, h2));
			point3DCollection.Add(new Point3D(x2, y2, h1));
			point3DCollection.Add(new Point3D(x1, y1, h1));
			point3DCollection.Add(new Point3D(x1, y1, h2));
			point3DCollection.Add(new Point3D(x1, y1, h2));
			point3DCollection.Add(new Point3D(x2, y2, h2));
			point3DCollection.Add(new Point3D(x2, y2, h1));

			Point3DCollection positions = point3DCollection;
			geometry.Positions = positions;

			var cube1 = new GeometryModel3D {Geometry = geometry, Material = new DiffuseMaterial()};

			return cube1;
		}
	}
}
