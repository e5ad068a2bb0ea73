/*
 * Calls RemoveAll on one 1-based section of a single switch, then saves the modified objects of
 * that section's net.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.DisconnectFromSwitch;

public sealed class DisconnectFromSwitchCommandAction
{
    public void Invoke(
        IReadOnlyList<IAcadObject> objects,
        int sectionIndex)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        if (objects.Count != 1)
        {
            return;
        }

        if (objects.FirstOrDefault() is not IElSwitch elSwitch)
        {
            return;
        }

        var sections = elSwitch.GetChildren<ElSwitchSection>();

        // Uses the same bounds as the connect action: with 3 sections, 1 to 3 are accepted; 4
        // returns here, and 0 is caught by the i < 0 check below.
        if (sections.Count < sectionIndex)
        {
            return;
        }

        var i = sectionIndex - 1;

        if (i < 0)
        {
            return;
        }

        var selectedSection = sections.ElementAt(i);

        selectedSection.RemoveAll();
        selectedSection.Net.ModelObjects.SaveMeModifiedObjects();
    }
}
