/*
 * Gives a new annunciator one slot socket whose title and name are the localized contact-group
 * text. Linear sensor receivers and annunciators that already have a socket are skipped.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.Module.Creators;

internal sealed class OpsAnnunciatorCreator : IDeviceCreator
{
    public void Create ( IAcadObject obj )
    {
        if ( obj is not IOpsAnnunciator opsAnnunciator )
        {
            return;
        }

        if ( opsAnnunciator is IOpsLinearSensorReceiver )
        {
            return;
        }
       
        // Skipping when any socket already exists keeps a repeated Create call from adding a
        // second one.
        if (opsAnnunciator.GetChildren<IOpsSlotSocket>().Count > 0 )
        {
            return;
        }

        // The socket is made in the annunciator's own net and on its paper, then saved before it
        // is attached as a child.
        var opsSlotSocket = OpsModelFactory.CreateDo<IOpsSlotSocket>(opsAnnunciator.Net, opsAnnunciator.AcId.paperId);

        opsSlotSocket.TitleName = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.Гр_Контактов1);
        opsSlotSocket.Name = opsSlotSocket.TitleName;
        opsSlotSocket.SaveMe();

        opsAnnunciator.AddChild(opsSlotSocket);
    }
}
