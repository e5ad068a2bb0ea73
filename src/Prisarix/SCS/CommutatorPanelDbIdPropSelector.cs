/*
 * Supplies, as the object type to select, the runtime type of the empty object reference held by
 * DbOpsController.
 */
using System;
using Prisarix.Data.UI;
using Prisarix.OPS.Db.DbTables.DbDevices;

namespace Prisarix.SCS
{
    public class CommutatorPanelDbIdPropSelector : IObjectTypeSelector
    {
        #region IObjectTypeSelector Members

        public Type SelectType()
        {
            return DbOpsController.EmptyObjRef.GetType();
        }

        #endregion
    }
}
