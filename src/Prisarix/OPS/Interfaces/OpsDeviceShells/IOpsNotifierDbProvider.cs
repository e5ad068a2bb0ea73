/*
 * Exposes IDbOpsNotifier as Db on its own. IOpsNotifier inherits it and redeclares Db to settle
 * the clash with IOpsDevice.Db.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    public interface IOpsNotifierDbProvider
    {

        [SpecField(Text = PlatformLocalizationDictionary.obj)]
        IDbOpsNotifier Db
        {
            get;
        }

    }

}
