/*
 * Handles gutter-tray fittings. It installs overfall couplers for vertical canal data, attaches
 * corks and fittings, lists a fitting's specification objects for a mount system and removes old
 * fittings.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.CAE.Model.BoM;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IGcAutoLinker
	{
		void InstallGutterOverfallCouplers(FtVertCanalData vertData);
		void AttachGutterCorks(ScsGcCork cork);
		void AttachGutterFitting(FittingData fData);
		IEnumerable<IDbSpecificationObject> GetFittingDbObjects(ScsGcFitting scsGcFitting, DbGcMountSystem ms);
		void RemoveOldFittings(List<ScsGcFitting> oldFittings);
	}
}
