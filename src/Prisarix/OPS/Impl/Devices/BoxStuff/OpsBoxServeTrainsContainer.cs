/*
 * Container data object, declared as the single-creation implementation of its interface, that
 * gets a localized title when it is built. Its structure flags allow adding children but forbid
 * moving, replacing or removing them. It displays the bus box container image.
 */
using System;
using Prisarix.Acad;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Impl.Devices.BoxStuff
{
    [MainImplementedInterface(typeof(IOpsBoxServeTrainsContainer), DeviceCreateType.Single)]
    [UgoType(5039, Text = "OpsTrainServeContainer", Version = 3)]
    public sealed class OpsBoxServeTrainsContainer : AcadData, IOpsBoxServeTrainsContainer
    {
        public const int Version = 3;

        public OpsBoxServeTrainsContainer(IAcadNet net) : base(net)
        {
            TitleName = ObjectLibOpsLocalizationDictionary.ServeTrainsContainer.GetLocalizedString();
        }

        /// <summary>
        /// Add is the only operation allowed here. The other four flags are fixed at false, so
        /// children can be added to this container but not reordered or replaced through it.
        /// </summary>
        public bool IsCanAddToObj => true;

        public bool IsCanDownObj => false;

        public bool IsCanReplaceObj => false;

        public bool IsCanRemoveObj => false;

        public bool IsCanUpObj => false;

        public override Enum Image => OpsImages.OpsImages.BusBoxContainer;
    }
}
