/*
 * Labels each short-circuit protection device with a localized string, then calls
 * OpsDeviceCreator.AddInputLink with false. The control and operation creator passes true to the
 * same helper.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsShortCircuitProtectionDeviceCreator : IDeviceCreator //ЗКЛ
{
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsShortCircuitProtectionDevice opsShortCircuitDevice )
        {
            return;
        }

        opsShortCircuitDevice.Label = LocalizationManagerExtension.GetLocalizedString ( ObjectLibOpsLocalizationDictionary.ЗащитаКЗ );

        OpsDeviceCreator.AddInputLink ( opsShortCircuitDevice, false );
    }

}
