/*
 * Context-menu command that connects the selected heating device directly to a stand. Invoke reads
 * the current selection from the open-document service and hands it to a new
 * ConnectToStandDirectlyCommandAction. That action acts only when the first selected object is a
 * HeatingReDrawableDevice, and then calls ConnectDevice with true as the second argument.
 */
using JetBrains.Annotations;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Heating.Nets.Module;
using static Prisarix.Acad.CadCommand.CadCommandTypeEnum;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandDirectly;

/// <summary>  Команда подключения прибора на схеме к стояку напрямую. </summary>
[CadCommand]
[UsedImplicitly]
public sealed class ConnectToStandDirectlyCadCommand : IConnectToStandDirectlyCadCommand
{
    /// <summary>
    /// Connection service that is passed on to each action instance; the command keeps no other
    /// state between calls.
    /// </summary>
    private readonly IHtDeviceConnectService _deviceConnectService;
    private readonly ICadOpenService _openService;

    /// <summary> Инициализирует экземпляр класса. </summary>
    public ConnectToStandDirectlyCadCommand(IHtDeviceConnectService deviceConnectService, ICadOpenService openService)
    {
        ThrowIf.Argument.IsNull(openService);
        ThrowIf.Argument.IsNull(deviceConnectService);
        _deviceConnectService = deviceConnectService;
        _openService = openService;
    }

    /// <inheritdoc/>
    public string Group => "CONTEXT_MENU_COMMANDS";

    /// <inheritdoc/>
    public string Name => "CONNECT_TO_STAND_DIRECTLY";

    /// <inheritdoc/>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenuCommand;

    /// <inheritdoc/>
    public void Invoke()
    {
        // The selection is read when the command runs, not when its menu entry was built.
        var acadObjects = _openService.GetSelectedAcadObjects();
        ThrowIf.Variable.IsNull(acadObjects, "objects");

        // A new action is created for each invocation; it returns without changes if the list is
        // empty or its first object is not a device.
        var commandAction = new ConnectToStandDirectlyCommandAction(_deviceConnectService);
        commandAction.Invoke(acadObjects);
    }
}
