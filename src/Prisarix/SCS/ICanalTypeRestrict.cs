/*
 * Pairs a canal's read-only canal type with a settable restriction on the cables placed in it.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.SCS
{
	public interface ICanalTypeRestrict
	{
		ScsRestrictionCablesInCanalEnum RestrictCablesType { get; set; }
		ScsCanalTypeEnum CanalType { get; }
	}
}
