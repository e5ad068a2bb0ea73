/*
 * Item data object for type code 5040 that points at a slot socket through an object reference,
 * created with this item as its owner, and exposes that socket read-only. Of its structure
 * operations, only removal is allowed.
 */
using System;
using Prisarix.Acad;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    [UgoType(5040, Text = "OpsBoxTrainServeItem", Version = 3)]
    public sealed class OpsBoxTrainServeItem : AcadData, IOpsBoxTrainServeItem
    {
        public const int Version = 3;

        public OpsBoxTrainServeItem(IAcadNet net) : base(net)
        {
            // Created in the constructor so that SlotSocketRef is set on every new instance,
            // because SlotSocket reads it without a null check.
            SlotSocketRef = new AcadObjectRef(this);
        }

        [UgoProperty(PrpType = PropertyType.Object)]
        public AcadObjectRef SlotSocketRef { get; set; }

        [Property(Text = ObjectLibOpsLocalizationDictionary.SlotSocket, Category = PlatformLocalizationDictionary.General, ReadOnly = true)]
        public IOpsSlotSocket SlotSocket => SlotSocketRef.RefObject as IOpsSlotSocket;

        /// <summary>
        /// Implemented explicitly, so these flags can only be reached through IStructureCompose.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj => false;

        bool IStructureCompose.IsCanDownObj => false;

        bool IStructureCompose.IsCanRemoveObj => true;

        bool IStructureCompose.IsCanUpObj => false;

        public override Enum Image => OpsImages.OpsImages.BusBoxPartContainer;
    }
}
