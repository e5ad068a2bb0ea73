/*
 * Holds a door outline as an ordered list of contour segments and builds mirrored copies of it.
 * The constructor stores each given segment through CreateCopy, and the mirror methods change only
 * the segments of the new template they build.
 */
#nullable enable

namespace Prisarix.CAE.RoomsAndFloors
{
	using System.Collections.Generic;

	using Prisarix.Acad;
	using Prisarix.Utils.Point3d;

	public class DoorTemplate
	{
		#region  Properties - Public

		public List<ContourSegmentElement> ContourSegments { get; } = new List<ContourSegmentElement>();

		#endregion

		#region  Constructors - Public

		public DoorTemplate()
		{
		}

		public DoorTemplate(
			IEnumerable<ContourSegmentElement> contourSegments)
		{
			foreach (var segment in contourSegments)
			{
				ContourSegments.Add(segment.CreateCopy());
			}
		}

		#endregion

		#region  Methods - Public

		public DoorTemplate CreateXMirror()
		{
			// Each segment is reversed: its vectors are negated and swapped, and it is rebuilt to
			// start at the origin and end at its negated Direction. The list order is then
			// reversed so the outline is walked the other way.
			var clone = new DoorTemplate(ContourSegments);

			foreach (var segment in clone.ContourSegments)
			{
				var tmp = segment.EndVector;
				segment.EndVector = new Point3d(-segment.StartVector.X, -segment.StartVector.Y, 0);
				segment.StartVector = new Point3d(-tmp.X, -tmp.Y, 0);

				segment.EndPoint = new Point3d(-segment.Direction.X, -segment.Direction.Y, 0);
				segment.StartPoint = Point3d.Zero;
			}

			clone.ContourSegments.Reverse();

			return clone;
		}

		public DoorTemplate CreateYMirror()
		{
			var clone = new DoorTemplate(ContourSegments);

			foreach (var segment in clone.ContourSegments)
			{
				segment.StartVector = new Point3d(segment.StartVector.X, -segment.StartVector.Y, 0);
				segment.EndVector = new Point3d(segment.EndVector.X, -segment.EndVector.Y, 0);

				segment.StartPoint = new Point3d(segment.StartPoint.X, -segment.StartPoint.Y, 0);
				segment.EndPoint = new Point3d(segment.EndPoint.X, -segment.EndPoint.Y, 0);
			}

			return clone;
		}

		#endregion
	}
}
