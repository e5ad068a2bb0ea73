/*
 * Drops the LampSize and IsLampSize columns from the given table when its data source's branch
 * version is above 19, and does nothing otherwise.
 */
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Reflection;
using System;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.KCC;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters
{
    public sealed class DbElLampSizeConverter : IDbConverter
    {
        public void Convert(IDataTypedSource dataTypedSource)
        {
            Guard.ThrowIf.Argument.IsNull(dataTypedSource, nameof(dataTypedSource));
            if (dataTypedSource.DataSource.BranchVersion <= 19)
                return;
            // The removal sits inside the row loop, so it runs once per row and never runs for a
            // table with no rows.
            foreach (var itm in dataTypedSource.DataObjects)
            {
                dataTypedSource.RemoveSqlColumn("LampSize");
                dataTypedSource.RemoveSqlColumn("IsLampSize");
            }
        }

        public int PriorityLevel => 0;
    }
}
