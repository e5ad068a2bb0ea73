/*
 * Quad menu command that runs one connect-all action over a selection of single-key switches,
 * handing it the device connecting, object opening and object bank services.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.Quad_commands.Commands;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Quad;

[CommonPrisarixCommandsQuadGroup]
internal sealed class ConnectToSwitchQuadCommand : IQuadMenuCommand
{
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    private readonly IAcadObjectOpenService _acadNetOpenObjectService;

    private readonly IObjectBankCollection _objectBankCollection;

    public ConnectToSwitchQuadCommand(IMasterDeviceConnecting masterDeviceConnecting, IAcadObjectOpenService acadNetOpenObjectService, IObjectBankCollection objectBankCollection)
    {
        Guard.ThrowIf.Argument.IsNull(objectBankCollection);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);
        Guard.ThrowIf.Argument.IsNull(acadNetOpenObjectService);
        _masterDeviceConnecting = masterDeviceConnecting;
        _acadNetOpenObjectService = acadNetOpenObjectService;
        _objectBankCollection = objectBankCollection;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // Every selected object must be an ElSwitch with exactly one section, so any multi-key
        // switch in the selection hides the command; an empty selection passes, since All is true
        // on an empty sequence.
        return objects.All((IAcadObject o) => o is ElSwitch && ((ElSwitch)o).SwitchSections.Count == 1);
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // Unlike the per-key commands, the whole selection goes to the action in one call and no
        // key number is passed.
        new ConnectAllSwitchesCommandAction(_masterDeviceConnecting, _acadNetOpenObjectService, _objectBankCollection).Invoke(objects);
    }

    public string Name => "CW_CONNECT_ALL_TO_SWITCH";

    public string Label => ElsLocalizationDictionary.ПодключитьВсеСветильники.GetLocalizedString();

    /// <summary>
    /// Several switches may be selected at once.
    /// </summary>
    public bool SupportMultipleObjects => true;
}
