/*
 * Rebinds a synchronized device to a new record: Change copies the id of a DbContactTrainProvider
 * onto the device and then calls BindToDb(false), which happens even when the record is of another
 * type.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Interfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS
{
    public class SyncDeviceChanger : OpsReplaceChangerBase
    {
        public SyncDeviceChanger(ISynchronizedDevice obj) : base(obj)
        {
        }

        private ISynchronizedDevice Device => _structureDictionary.Instance as ISynchronizedDevice;

        public override void Change(object dbObject)
        {
            if (dbObject is DbContactTrainProvider db)
                Device.DbId = db.DbId;
            Device.BindToDb(false);
        }
    }
}
