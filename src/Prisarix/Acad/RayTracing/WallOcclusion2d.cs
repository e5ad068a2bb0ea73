/*
 * Decides whether a 3D line from origin to target is blocked by vertical walls. An angular sector
 * map narrows the candidates to walls lying toward the target in plan. A wall blocks when the line
 * crosses it in plan at a height within its bottom-to-top interval.
 */
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.RayTracing
{
	internal sealed class WallOcclusion2d
	{
		private readonly PlanarSegments _walls;
		private readonly AngularSectorMap _sectors;
		private readonly Interval[] _heights;

		public WallOcclusion2d(Collections.WriteProtected.Constant.List.ConstantList<WallSegment2d> walls)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(walls.IsValid, nameof(walls));

			_walls = new PlanarSegments(walls);
			_sectors = new AngularSectorMap(_walls);
			// Indexed like the walls, so a wall index from the sector map selects its height
			// range.
			_heights = new Interval[walls.Count];

			for (int index = 0; index < walls.Count; index++)
			{
				_heights[index] = new Interval(walls[index].BottomZ, walls[index].TopZ);
			}
		}

		public bool IsEmpty => _walls.Count == 0;

		public bool IsBlocked(Point3d origin, Point3d target)
		{
			if (IsEmpty)
			{
				return false;
			}

			if (!_sectors.TryGetSegmentsToward(origin.X, origin.Y, target.X, target.Y, out Collections
				    .WriteProtected.ReadOnly.List.ReadOnlyList<int>? segments))
			{
				// No candidate walls in that direction means nothing blocks.
				return false;
			}

			foreach (int wall in segments)
			{
				if (Crosses(wall, origin, target))
				{
					return true;
				}
			}

			return false;
		}

		private bool Crosses(int wall, Point3d origin, Point3d target)
		{
			if (!_walls.TryGetCrossing(wall, origin.X, origin.Y, target.X, target.Y, out double fraction))
			{
				return false;
			}

			// Height is interpolated at the plan crossing; for example, origin Z 0, target Z 10
			// and fraction 0.3 give z 3.
			double z = origin.Z + fraction * (target.Z - origin.Z);

			return _heights[wall].Contains(z);
		}
	}
}
