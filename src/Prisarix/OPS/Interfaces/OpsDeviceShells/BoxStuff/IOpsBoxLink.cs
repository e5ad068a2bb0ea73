/*
 * Describes a box link that is master-slave, with return, routing and partner-device state.
 */
using Prisarix.Acad;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBoxLink : IAcadMasterSlaveObject
    {
        /// <summary>
        /// Unlike LinkedDevice, this Property text is a literal string rather than a localization
        /// dictionary key.
        /// </summary>
        [Property(Text = "IsReturn")]
        bool IsReturn { get; set; }
        bool IsRouted { get; set; }
        [Property(Text = ObjectLibOpsLocalizationDictionary.PartnerDevice)]
        string LinkedDevice { get; set; }
    }
}
