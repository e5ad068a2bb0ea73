/*
 * Contract with one method that connects a HeatingReDrawableDevice, either directly or not.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Module {

    public interface IHtDeviceConnectService {

        void ConnectDevice(HeatingReDrawableDevice device, bool connectDirectly);
    }
}
