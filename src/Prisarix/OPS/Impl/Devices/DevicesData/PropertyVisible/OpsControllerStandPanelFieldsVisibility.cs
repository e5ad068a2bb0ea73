/*
 * Shows a controller's stand-panel fields only when its main node owner is an ScsShellDistr and
 * its database record gives StandOnWall installation. Both checks run on every read, and the
 * constructor rejects a null controller.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.SCS;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.Impl.Devices.DevicesData.PropertyVisible;

public sealed class OpsControllerStandPanelFieldsVisibility : IFilterPropertyProvider
{
    private readonly IOpsController _controller;

    public OpsControllerStandPanelFieldsVisibility([NotNull] IOpsController controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        _controller = controller;
    }

    public bool Visible
    {
        get
        {
            return _controller.MainAcadNodeOwner is ScsShellDistr
            && _controller.Db.InstallationType == DeviceInstallationType.StandOnWall;
        }
    }
}
