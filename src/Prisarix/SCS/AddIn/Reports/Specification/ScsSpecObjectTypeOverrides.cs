/*
 * Register writes two type substitutions into ExtraDataCollector.ForceCachedTypes: ElWire maps to
 * ScsCord and DbScsUtpSocket maps to ScsUtpSocket.
 */
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.WireCommon.Reports;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public static class ScsSpecObjectTypeOverrides
	{
		public static void Register()
		{
			ExtraDataCollector.ForceCachedTypes[typeof (ElWire)] = typeof (ScsCord);
			ExtraDataCollector.ForceCachedTypes[typeof(DbScsUtpSocket)] = typeof(ScsUtpSocket);
		}
	}
}
