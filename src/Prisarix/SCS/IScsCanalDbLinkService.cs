/*
 * Sets a mount system either on a canal directly or, together with a mounting frequency, on a
 * trace object.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS
{
	public interface IScsCanalDbLinkService
	{
		void SetMountSystem(DbCanalMountSystem mc, IScsCanal canal);

		void SetMountSystem(DbCanalMountSystem mc, double mountFrequency, IAcadObject traceObject);
	}
}
