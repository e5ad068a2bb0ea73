using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
	/// <summary>
	/// A straight segment of the drawing, as the CAD core returns connector and element extension
	/// geometry.
	/// </summary>
	public sealed class Segment : Utils.Segment.Segment
	{
		public Segment(Point3d startPoint, Point3d endPoint) : base(startPoint, endPoint)
		{
		}
	}
}
