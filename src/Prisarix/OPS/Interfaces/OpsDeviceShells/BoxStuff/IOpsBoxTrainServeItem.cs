/*
 * Pairs a serve item with a slot socket. SlotSocketRef is the settable reference, and SlotSocket
 * is the get-only socket, marked read-only in its Property attribute.
 */
using Prisarix.Acad;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBoxTrainServeItem : IAcadMasterSlaveObject, IStructureCompose
    {
        AcadObjectRef SlotSocketRef { get; set; }
        [Property(Text = ObjectLibOpsLocalizationDictionary.ConnectedSlotLabel, Category = PlatformLocalizationDictionary.general, ReadOnly = true)]
        IOpsSlotSocket SlotSocket { get; }
    }
}
