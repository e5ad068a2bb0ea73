/*
 * A contour piece inside one cell, as EdgeKey values of its ends.
 */
namespace Prisarix.CAE.Isolines
{
	internal readonly struct Segment
	{
		public Segment(long fromEdge, long toEdge)
		{
			FromEdge = fromEdge;
			ToEdge = toEdge;
		}

		public long FromEdge { get; }

		public long ToEdge { get; }
	}
}
