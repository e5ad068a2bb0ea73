/*
 * Object type selector that always offers DbElSocket as the type to select.
 */
using Prisarix.Data.UI;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using System;

namespace Prisarix.Electrica
{
    public class DbElSocketIdSelector : IObjectTypeSelector
    {
        public Type SelectType()
        {
            return typeof(DbElSocket);
        }
    }
}
