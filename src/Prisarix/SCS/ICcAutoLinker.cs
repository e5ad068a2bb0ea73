/*
 * Contract for cable-canal fittings. It picks angle and tee fittings from a mount system, lists
 * the specification objects for a fitting and count, and attaches fittings and corks. It also
 * installs overfall couplers and removes old fittings.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.CAE.Model.BoM;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface ICcAutoLinker
	{
		DbScsCableFitting GetAngle(ScsAngleType angleType, DbCcMountSystem ms);
		DbScsCableFitting GetTriple(FittingArmSizes sizes, DbCcMountSystem ms);
		List<IDbSpecificationObject> GetFittingDbObjects(ScsCableFitting fitting, DbCcMountSystem ms, int objCount);
		void AttachCableFitting(FittingData fData);

		void InstallCableOverfallCouplers(FtVertCanalData vertData);
		void AttachCableCorks(ScsCcCork cork);
		void RemoveOldFittings(IEnumerable<ScsCableFitting> oldFittings);
	}
}
