/*
 * Implements IObjectTypeSelector by returning the DbCcMountSystem type on every call; it holds no
 * state and takes no input.
 */
using System;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.Data.UI;

namespace Prisarix.SCS
{
    public class CabelFittingDbMsIdPropSelector : IObjectTypeSelector
    {
        /// <inheritdoc/>
        public Type SelectType()
        {
            return typeof(DbCcMountSystem);
        }
    }
}
