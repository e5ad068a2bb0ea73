using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandAt90;

/// <summary> Действие "подключения прибора на схеме к стояку под углом 90 градусов". </summary>
public sealed class ConnectToStandAt90CommandAction
{
    private readonly IHtDeviceConnectService _htDeviceConnectService;

    /// <summary> Инициализирует экземпляр класса. </summary>
    public ConnectToStandAt90CommandAction(IHtDeviceConnectService htDeviceConnectService)
    {
        ThrowIf.Argument.IsNull(htDeviceConnectService);
        _htDeviceConnectService = htDeviceConnectService;
    }

    /// <summary> Выполняет действие. </summary>
    /// <param name="objects"> Выбранные объекты. </param>
    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        ThrowIf.Argument.IsNull(objects);

        // For an empty list or a device that is not the concrete class, nothing is connected. Only
        // the first selected object is considered.
        var device = objects.FirstOrDefault() as HeatingReDrawableDevice;
        if (device is null)
            return;

        // False selects the 90-degree connection, and true is used by the direct action.
        _htDeviceConnectService.ConnectDevice(device, false);
    }
}
