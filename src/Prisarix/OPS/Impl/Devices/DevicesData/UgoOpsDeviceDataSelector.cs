/*
 * Property-grid selector that passes symbol selection to the device data it was built with.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Editors;

namespace Prisarix.OPS.Impl.Devices.DevicesData
{
    /// <summary>Выбор условного обозначения</summary>
    public class UgoOpsDeviceDataSelector : ISelectObjectEditorSelector
    {
        private readonly OpsDeviceData _deviceData;

        /// <summary>Конструктор</summary>
        /// <param name="deviceData">Устройство ОПС</param>
        public UgoOpsDeviceDataSelector(OpsDeviceData deviceData)
        {
            // The device data is kept for every later Select call.
            _deviceData = deviceData;
        }

        /// <inheritdoc/>
        public object Select()
        {
            // The result is whatever the device's SelectUgoOpsDeviceData override returns, for
            // example its symbol name.
            return _deviceData.SelectUgoOpsDeviceData();
        }
    }
}
