/*
 * A canal that also exposes its cable-canal database segment.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;

namespace Prisarix.SCS
{
	public interface IScsCabelCanal : IScsCanal
	{

		DbScsCabelCanal CabelCanal { get;  }

	  }
}
