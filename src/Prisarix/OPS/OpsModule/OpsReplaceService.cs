/*
 * Hooks OPS devices into the base bus setter. Synchronized devices get a SyncDeviceChanger and all
 * other objects an OpsReplaceChanger. For objects without a selected record, the given sync
 * strategy runs on each synchronized device, and nothing happens when no strategy is given.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Module;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.Services;
using Prisarix.Platform.DbSyncronization;
using Prisarix.Utils;

namespace Prisarix.OPS.OpsModule;

[Component]
public sealed class OpsReplaceService : BusSetterBase, IOpsReplaceService
{
	public OpsReplaceService(IWoUgoManager woUgoManager, IDatabaseProxyComponent databaseProxyComponent)
		: base(woUgoManager, databaseProxyComponent)
	{
	}

	protected override void ProcessNotSelectedDb(List<IAcadDbIdObject> objList,
		IDbItemSyncStrategy? syncStrategy)
	{
		if (syncStrategy == null) return;

		// Objects that are not synchronized devices are skipped here.
		foreach (ISynchronizedDevice synchronizedBaseDevice in objList.OfType<ISynchronizedDevice>())
			syncStrategy.Run(synchronizedBaseDevice);
	}

	protected override IBusChanger CreateBusChanger(IAcadObject acadObject)
	{
		return acadObject is not ISynchronizedDevice synchronizedBaseDevice
			? new OpsReplaceChanger(acadObject)
			: new SyncDeviceChanger(synchronizedBaseDevice);
	}
}
