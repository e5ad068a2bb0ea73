/*
 * Object type selector that always returns DbScsGutterBolting, whatever the caller.
 */
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbMountSystem
{
	public class GcMsShelfDbIdSelector : IObjectTypeSelector
	{
		public Type SelectType()
		{
			return typeof(DbScsGutterBolting);
		}
	}
}
