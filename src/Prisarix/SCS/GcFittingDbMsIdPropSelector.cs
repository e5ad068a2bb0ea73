/*
 * Implements IObjectTypeSelector by always returning the DbGcMountSystem type, whatever the
 * context.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.Data.UI;

namespace Prisarix.SCS
{
    public class GcFittingDbMsIdPropSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return typeof(DbGcMountSystem);
        }
    }
}
