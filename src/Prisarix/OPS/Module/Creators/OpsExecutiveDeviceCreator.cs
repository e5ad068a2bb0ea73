/*
 * Sets each executive device's label to a localized string when it is created. It adds no children
 * and does not call SaveMe.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsExecutiveDeviceCreator : IDeviceCreator
{
    
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsExecutiveDevice opsExecutiveDevice )
        {
            return;
        }

        opsExecutiveDevice.Label = LocalizationManagerExtension.GetLocalizedString ( OpsCoreLocalizationDictionary.ИсполнительноеУстройство );
    }
}
