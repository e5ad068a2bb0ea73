/*
 * Base for quad menu commands that connect to one key of a switch: derived classes fix KeyNumber
 * and Name, and this class supplies the availability check, the label and the action.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.CadContextMenu.ConnectToSwitch;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.Quad;

internal abstract class BaseConnectToSwitchQuadCommand : IQuadMenuCommand
{
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;

    private readonly IScaledSelectionService _acadServicesScaledSelection;

    protected BaseConnectToSwitchQuadCommand(IMasterDeviceConnecting masterDeviceConnecting, IScaledSelectionService acadServicesScaledSelection)
    {
        Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);
        _masterDeviceConnecting = masterDeviceConnecting;
        _acadServicesScaledSelection = acadServicesScaledSelection;
    }

    public abstract int KeyNumber { get; }

    public abstract string Name { get; }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // Only the first selected object is checked; an empty selection gives null and the command
        // is not offered. A two-key switch supports KeyNumber 1 and 2 but not 3.
        ElSwitch elSwitch = objects.FirstOrDefault() as ElSwitch;
        return elSwitch != null && elSwitch.SwitchSections.Count >= KeyNumber;
    }

    public void Invoke(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new action is built on each call and receives the key number.
        new ConnectToSwitchCommandAction(_masterDeviceConnecting, _acadServicesScaledSelection).Invoke(objects, KeyNumber);
    }

    public string Label => string.Format(ElsLocalizationDictionary.ПодключитьККлавише_0_.GetLocalizedString(), ElSwitchSection.ConvertArabicNumbersToRome(KeyNumber));

    public bool SupportMultipleObjects => false;
}
