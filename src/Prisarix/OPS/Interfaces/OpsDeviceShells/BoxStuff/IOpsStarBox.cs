/*
 * Declares a box shell for the specification table under the device shells category, adding to
 * IOpsBox only a read-only canal mount system.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.OpsStarBox, Category = CaeProjectLocalizationDictionary.DevicesShellsCategory)]
	public interface IOpsStarBox : IOpsBox
	{		
		DbCanalMountSystem MountSystem { get; }
	}
}
