/*
 * Sets a bus end device's label to a localized string. Then, unless the device already has a slot
 * socket, it gives it one named with the localized contact-group text.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsBusEndDeviceCreator :IDeviceCreator
{
    
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsBusEndDevice opsBusEndDevice )
        {
            return;
        }

        // The label is written before the socket check, so it is refreshed even when a socket
        // already exists.
        opsBusEndDevice.Label = LocalizationManagerExtension.GetLocalizedString ( OpsCoreLocalizationDictionary.УОШ );

        
        if ( opsBusEndDevice.GetChildren<IOpsSlotSocket>().Count > 0 )
        {
            return;
        }

        // The socket is created in the device's own net and on its paper, then saved before it
        // becomes a child.
        var opsSlotSocket = OpsModelFactory.CreateDo<IOpsSlotSocket> ( opsBusEndDevice.Net, opsBusEndDevice.AcId.paperId );

        opsSlotSocket.TitleName = LocalizationManagerExtension.GetLocalizedString ( OpsCoreLocalizationDictionary.Гр_Контактов1 );
        opsSlotSocket.Name = opsSlotSocket.TitleName;
        
        opsSlotSocket.SaveMe();

        opsBusEndDevice.AddChild ( opsSlotSocket );
    }

}
