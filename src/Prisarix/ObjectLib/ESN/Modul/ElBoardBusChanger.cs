/*
 * Decides whether a catalogue object suits a board: anything but a DbElBoard is rejected, a
 * OneDbPerElBoard structure is accepted outright, and other boards fall back to the inherited
 * feeder check.
 */
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Modul;

internal sealed class ElBoardBusChanger : ElFiderBusChanger
{
    public ElBoardBusChanger(IFiderBus obj) : base(obj)
    {
    }

    public override bool IsSuitable(object dbObject)
    {
        if (!(dbObject is DbElBoard dbElBoard))
        {
            return false;
        }

        if (dbElBoard.StructureType == BoardStructureType.OneDbPerElBoard)
        {
            return true;
        }

        return base.IsSuitable(dbObject);
    }
}
