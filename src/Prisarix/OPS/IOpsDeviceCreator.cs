/*
 * Device creation contract. It builds slot objects for an OPS device from kit items and joins two
 * objects by id into a linear complex.
 */
#nullable enable
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;

namespace Prisarix.OPS;

public interface IOpsDeviceCreator
{
	List<IAcadObject> CreateOpsDeviceSlots(IAcadObject opsDevice, List<DbOpsTrainKitItem> slotSockets);
	IOpsLinearFpsComplex CreateFpsComplex(GlobalId d1, GlobalId d2);
}
