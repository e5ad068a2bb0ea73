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

    /// <summary>
    /// Order matters: ElBoard is tested before IFiderBus, so boards get the board rule rather than
    /// the plain feeder one.
    /// </summary>
    protected override IBusChanger CreateBusChanger(IAcadObject acadObject)
    {
        if (acadObject is ElBoard obj)
        {
            return new ElBoardBusChanger(obj);
        }

        if (acadObject is IFiderBus obj2)
        {
            return new ElFiderBusChanger(obj2);
        }

        if (acadObject is ElSocket obj3)
        {
            return new ElSocketBusChanger(obj3);
        }

        if (acadObject is ElSwitch obj4)
        {
            return new ElSwitchBusChanger(obj4, _switchCreator);
        }

        // Any other object type is a caller error and aborts the change.
        throw new ArgumentException($"Unknown type: {acadObject.GetType()}");
    }
}
