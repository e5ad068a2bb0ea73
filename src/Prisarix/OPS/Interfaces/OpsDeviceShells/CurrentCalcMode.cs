/*
 * Lists the two current calculation modes. ByMaxLoad has value 0, so it is the default, even
 * though the attribute lists ByMinLoad first.
 */
#nullable enable
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    [Enum(
        CurrentCalcMode.ByMinLoad, ObjectLibOpsLocalizationDictionary.ByMinLoad,
        CurrentCalcMode.ByMaxLoad, ObjectLibOpsLocalizationDictionary.ByMaxLoad
        )]
    public enum CurrentCalcMode
    {
        ByMaxLoad,

        ByMinLoad
    }
}
