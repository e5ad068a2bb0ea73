/*
 * Gives the non-input slot sockets of a short-circuit protection device consecutive numbered
 * names.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices;

public static class OpsShortCircuitExtensions
{
    public static void RenumberStructure(this IOpsShortCircuitProtectionDevice sc)
    {
        var cells = sc.GetChildren<IOpsSlotSocket>();
        int i = 1;
        foreach (var cell in cells)
        {
            // Input sockets are skipped without using up a number, so input, output, output gives
            // the outputs 1 and 2.
            if (cell.IsInput) continue;
            cell.Name = string.Format(OpsCoreLocalizationDictionary.OpsSlotSocket.GetLocalizedString(), i);
            i++;
        }
    }
}
