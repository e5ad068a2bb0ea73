/*
 * Exposes one read-only ScsCanalSupplementEnum value held by the implementer.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables.PropertyVisible
{
	public interface ICanalSupplementProvider
	{
		ScsCanalSupplementEnum CanalSupplement{get;}
	}
}
