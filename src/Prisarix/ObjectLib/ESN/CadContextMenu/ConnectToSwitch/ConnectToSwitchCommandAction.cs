/*
 * Handles the connect-to-switch command for one chosen section of a single switch. It checks the
 * selection and the 1-based section number, then highlights that section through
 * HightlightObjectStructureBefor. It then asks the user for a new endpoint position through
 * SelectWoSet and passes the result to AddReference for the same section.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectToSwitch;

public sealed class ConnectToSwitchCommandAction
{
    private readonly IMasterDeviceConnecting _masterDeviceConnecting;
    private readonly IScaledSelectionService _scaledSelectionService;

    public ConnectToSwitchCommandAction(
        IMasterDeviceConnecting masterDeviceConnecting,
        IScaledSelectionService scaledSelectionService)
    {
        Guard.ThrowIf.Argument.IsNull(scaledSelectionService);
        Guard.ThrowIf.Argument.IsNull(masterDeviceConnecting);

        _masterDeviceConnecting = masterDeviceConnecting;
        _scaledSelectionService = scaledSelectionService;
    }

    public void Invoke(
        IReadOnlyList<IAcadObject> objects,
        int sectionIndex)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // Exactly one object is required; an empty or multi-object selection does nothing.
        if (objects.Count != 1)
        {
            return;
        }

        if (objects.FirstOrDefault() is not IElSwitch elSwitch)
        {
            return;
        }

        var sections = elSwitch.GetChildren<ElSwitchSection>();

        // sectionIndex is 1-based: with 3 sections, 4 returns here, while 3 passes and selects the
        // last section.
        if (sections.Count < sectionIndex)
        {
            return;
        }

        var i = sectionIndex - 1;

        // Catches 0 and negative numbers, which pass the count check above; for example,
        // sectionIndex 0 gives i = -1 and ends the call.
        if (i < 0)
        {
            return;
        }

        var selectedSection = sections.ElementAt(i);

        _masterDeviceConnecting.HightlightObjectStructureBefor(selectedSection);

        var input = _scaledSelectionService
                   .SelectWoSet(
                        $"\n{ElsLocalizationManager.NewEndpointPosition}");

        _masterDeviceConnecting.AddReference(selectedSection, input);
    }
}
