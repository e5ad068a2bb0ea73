/*
 * Internal link from a canal trace item to its wire trace segment.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.SCS
{
	internal interface IScsCanalTraceItem
	{
		IScsWireTraceSegment WireTraceSegment { get; }
	}
}
