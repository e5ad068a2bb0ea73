/*
 * Turns a list of accessory wrappers into specification objects. Each wrapper's database accessory
 * is mapped to an object type through the platform-resolved dictionary, created by the net's
 * object factory, and given the accessory's DbId and a scaled count.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    public static class GcMsAccesoryWrp
    {
        #region Public

        public static IEnumerable<IDbSpecificationObject> GetAccesssories(IAcadNet net, List<DbGcMsAccesoryWrp> list,
            double count)
        {
            var res = new List<IDbSpecificationObject>();
            // A null list gives an empty result, not null.
            if (list == null)
                return res;
            foreach (var accessory in list)
            {
                // Null wrappers, wrappers without an accessory, accessories with no mapped type
                // and instances that are not IDbSpecificationObject are all skipped.
                if (accessory == null || accessory.DbAccessory == null)
                    continue;
                var type = CwPlatform.Resolve<IDbDataToObjectTypeDictionary>().ObjectType(accessory.DbAccessory);
                if (type == null)
                    continue;
                if (net.ObjectFactory.CreateObjectInstance(type) is IDbSpecificationObject buff)
                {
                    buff.DbId = accessory.DbAccessory.DbId;
                    // The per-unit count is multiplied by the caller's factor, e.g. Count 2 and
                    // count 3.5 give SpecCount 7.
                    buff.SpecCount = accessory.Count * count;
                    res.Add(buff);
                }
            }
            return res;
        }

        #endregion
    }
}
