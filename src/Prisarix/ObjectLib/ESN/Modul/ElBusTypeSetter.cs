/*
 * Gives the bus setter base a changer matched to a drawing object's runtime type, covering boards,
 * feeder buses, sockets and switches.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Module;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Modul;

[Component]
public sealed class ElBusTypeSetter : BusSetterBase, IElBusTypeSetter, IBusSetterBase
{
    private readonly ISwitchCreator _switchCreator;

    public ElBusTypeSetter(ISwitchCreator switchCreator, IWoUgoManager woUgoManager, IDatabaseProxyComponent databaseProxyComponent)
        : base(woUgoManager, databaseProxyComponent)
    {
        Guard.ThrowIf.Argument.IsNull(switchCreator);
        _switchCreator = switchCreator;
    }

    protected override IBusChanger CreateBusChanger(IAcadObject acadObject)
    {
        // A board is passed where an IFiderBus is expected, so it converts to one; this test must
        // stay ahead of the IFiderBus test or boards would get the plain feeder changer.
        if (acadObject is ElBoard board)
        {
            return new ElBoardBusChanger(board);
        }

        if (acadObject is IFiderBus fiderBus)
        {
            return new ElFiderBusChanger(fiderBus);
        }

        if (acadObject is ElSocket socket)
        {
            return new ElSocketBusChanger(socket);
        }

        if (acadObject is ElSwitch elSwitch)
        {
            // Only switch changers need the switch creator, which they use to add key sections.
            return new ElSwitchBusChanger(elSwitch, _switchCreator);
        }

        throw new ArgumentException($"Unknown type: {acadObject.GetType()}");
    }
}
