/*
 * Property-grid selector for the slot-socket mask of a markable device. It keeps the device and
 * the mask-selection service given at construction, and Select passes the slot-socket type and the
 * device's current mask to that service. For the short-circuit device, the mask read here is its
 * display value, which is the bracketed placeholder when no mask is set.
 */
using Guard;
using Prisarix.CAE.UI.Markable;
using System.Linq;
using Prisarix.Kit.Editors;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    internal class SlotScocketControllerMaskSelector<T> : ISelectObjectEditorSelector where T : class, IOpsSlotSocketMarkableDevice
    {
        private readonly IOpsSlotSocketMarkableDevice _slotSocketMarkableDevice;
        private readonly ISelectMarkableMaskService _selectMarkableMaskService;

        public SlotScocketControllerMaskSelector(T slotSocketMarkableDevice, ISelectMarkableMaskService selectMarkableMaskService)
        {
            // Both arguments are required; the service is checked first, so if both are null the
            // exception names the service.
            ThrowIf.Argument.IsNull(selectMarkableMaskService, nameof(selectMarkableMaskService));
            ThrowIf.Argument.IsNull(slotSocketMarkableDevice, nameof(slotSocketMarkableDevice));

            _selectMarkableMaskService = selectMarkableMaskService;
            _slotSocketMarkableDevice = slotSocketMarkableDevice;
        }

        public object Select()
        {
            // Returns the service's result unchanged.
            return _selectMarkableMaskService.Select(typeof(IOpsSlotSocket), _slotSocketMarkableDevice.SlotSocketsMask);
        }
    }
}
