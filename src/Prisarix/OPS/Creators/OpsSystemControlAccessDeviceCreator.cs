/*
 * Prepares a device passed to Create. Objects of other types are ignored. A matching device gets a
 * localized label and, unless it already has a slot socket child, an input link.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module;
using Prisarix.CAE;

namespace Prisarix.OPS.Creators
{
    sealed class OpsSystemControlAccessDeviceCreator : IDeviceCreator
    {
        #region IDeviceCreator Members

        public void Create(Acad.IAcadObject obj)
        {
            var device = obj as IOpsSystemControlAccessDevice;
            if (device == null)
                return;

            // The label is overwritten even when the check below returns before the link is added.
            device.Label = ObjectLibOpsLocalizationDictionary.Датчик_охранный.GetLocalizedString();
            if (device.GetChildren<IOpsSlotSocket>().Count > 0)
                return;

            OpsDeviceCreator.AddInputLink(device, true);
        }

        #endregion
    }
}
