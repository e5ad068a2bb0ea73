using System.Collections.Generic;

namespace Prisarix.Utils.Point3d.PointComparers
{
	/// <summary>
	/// Orders points by X, then Y, then Z; coordinates closer than <see cref="Point3d.Tolerance"/>
	/// count as equal.
	/// </summary>
	public sealed class Point3dLexicographicComparer : IComparer<Point3d>
	{
		public static readonly Point3dLexicographicComparer Instance = new Point3dLexicographicComparer();

		public int Compare(Point3d first, Point3d second)
		{
			var result = CompareCoordinate(first.X, second.X);
			if (result != 0)
			{
				return result;
			}

			result = CompareCoordinate(first.Y, second.Y);
			return result != 0 ? result : CompareCoordinate(first.Z, second.Z);
		}

		private static int CompareCoordinate(double first, double second)
		{
			if (System.Math.Abs(first - second) <= Point3d.Tolerance)
			{
				return 0;
			}

			return first < second ? -1 : 1;
		}
	}
}
