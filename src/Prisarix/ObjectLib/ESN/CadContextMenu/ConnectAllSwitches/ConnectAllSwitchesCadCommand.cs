/*
 * CAD command registered as CONNECT_ALL_SWITCHES in the context-menu group. Each run reads the
 * current selection, throws if it is null, and passes it to a new ConnectAllSwitchesCommandAction
 * that receives the connecting, object-opening and object-bank services held here.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;

[CadCommand]
public sealed class ConnectAllSwitchesCadCommand : IConnectAllSwitchesCadCommand
{
    private readonly IAcadObjectOpenService _acadObjectOpenService;

    private readonly ICadOpenService _openService;

    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    private readonly IObjectBankCollection _objectBankCollection;

    public ConnectAllSwitchesCadCommand(ICadOpenService openService, IAcadObjectOpenService acadObjectOpenService, IMasterDeviceConnecting masterDeviceConnecting, IObjectBankCollection objectBankCollection)
    {
        Guard.ThrowIf.Argument.IsNull(objectBankCollection);
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);
        Guard.ThrowIf.Argument.IsNull(acadObjectOpenService);
        _openService = openService;
        _acadObjectOpenService = acadObjectOpenService;
        _masterDeviceConnecting = masterDeviceConnecting;
        _objectBankCollection = objectBankCollection;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CONNECT_ALL_SWITCHES";

    /// <summary>
    /// The modal pickset type matches Invoke, which acts on the objects selected when the command
    /// runs.
    /// </summary>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModalPickset;

    public void Invoke()
    {
        // The selection is read at run time, not when the menu was built.
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);
        // The action's constructor takes the services in a different order from this one:
        // connecting, opening, then bank.
        ConnectAllSwitchesCommandAction action = new ConnectAllSwitchesCommandAction(_masterDeviceConnecting, _acadObjectOpenService, _objectBankCollection);
        action.Invoke(objects);
    }
}
