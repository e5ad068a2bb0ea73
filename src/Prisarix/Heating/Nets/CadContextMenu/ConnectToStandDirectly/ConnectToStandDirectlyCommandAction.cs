using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandDirectly;

/// <summary> Действие "подключения прибора на схеме к стояку напрямую". </summary>
public sealed class ConnectToStandDirectlyCommandAction
{
    private readonly IHtDeviceConnectService _htDeviceConnectService;

    /// <summary> Инициализирует экземпляр класса. </summary>
    public ConnectToStandDirectlyCommandAction(IHtDeviceConnectService htDeviceConnectService)
    {
        ThrowIf.Argument.IsNull(htDeviceConnectService);
        _htDeviceConnectService = htDeviceConnectService;
    }

    /// <summary> Выполняет действие. </summary>
    /// <param name="objects"> Выбранные объекты. </param>
    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        ThrowIf.Argument.IsNull(objects);

        // FirstOrDefault yields null for an empty list. The cast needs the concrete class, so any
        // other IHeatingReDrawableDevice is skipped silently even though the builder accepted it.
        // Only the first object is used.
        var device = objects.FirstOrDefault() as HeatingReDrawableDevice;
        if (device is null)
            return;

        // True here selects the direct connection. The 90-degree action passes false to the same
        // method.
        _htDeviceConnectService.ConnectDevice(device, true);
    }
}
