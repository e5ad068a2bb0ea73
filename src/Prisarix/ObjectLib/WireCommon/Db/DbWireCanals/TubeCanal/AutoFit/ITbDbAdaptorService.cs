/*
 * Declares a single call, LinkToDbTb, which takes a DbTbMountSystem.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.AutoFit
{
	public interface ITbDbAdaptorService
	{
		void LinkToDbTb(DbMountSystem.DbTbMountSystem	mountSystem);
	}
}
