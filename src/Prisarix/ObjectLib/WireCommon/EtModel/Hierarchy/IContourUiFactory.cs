/*
 * Builds a ContourSlaveItem for the given room slave, one item per call.
 */
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public interface IContourUiFactory
{
    ContourSlaveItem CreateSlaveItem(IRoomSlave slave);
}
