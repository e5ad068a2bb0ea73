/*
 * Appends the database objects of a mount system for one canal group in a net to a specification
 * result container.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS
{
	public interface IMountSystemBoM
	{
		void AppendDbObjects(IAcadNet net, DbCanalMountSystem mountSystem, ICanalGroupData canalGroup, ISpecCanalCollectorContainer resultContainer);
	}
}
