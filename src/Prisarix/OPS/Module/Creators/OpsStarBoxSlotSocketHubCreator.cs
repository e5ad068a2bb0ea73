/*
 * Sets every star box slot socket hub to three outputs. A hub with no slot socket yet also gets
 * one permanent socket, whose title and name are the localized connection text.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsStarBoxSlotSocketHubCreator : IDeviceCreator
{
    
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsStarBoxSlotSocketHub opsStarBoxSlotSocketHub )
        {
            return;
        }

        // The output count is set before the socket check, so it is applied again even on hubs
        // that already have a socket.
        opsStarBoxSlotSocketHub.NumberOfOuts = 3;

        if (opsStarBoxSlotSocketHub.GetChildren<IOpsSlotSocket>().Count > 0 )
        {
            return;
        }

        var opsSlotSocket = OpsModelFactory.CreateDo<IOpsSlotSocket> ( opsStarBoxSlotSocketHub.Net, opsStarBoxSlotSocketHub.AcId.paperId );
        Guard.ThrowIf.Variable.IsNull ( opsSlotSocket, "slotSocket" );
        // Unlike the sockets from the annunciator and bus end device creators, this one is flagged
        // permanent.
        opsSlotSocket.IsPermanent = true;

        opsSlotSocket.TitleName = LocalizationManagerExtension.GetLocalizedString ( OpsCoreLocalizationDictionary.Подключение );
        opsSlotSocket.Name = opsSlotSocket.TitleName;
        opsSlotSocket.SaveMe();

        opsStarBoxSlotSocketHub.AddChild ( opsSlotSocket );
    }
}
