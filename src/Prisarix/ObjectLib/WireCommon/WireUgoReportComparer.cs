/*
 * Reports whether a list of same-object records already holds an entry with the given database id
 * and UGO name. Both must match, and the names are compared by ordinal string equality. An empty
 * list gives false.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Report.Ugo;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon
{
    [Component]
    public sealed class WireUgoReportComparer : IRecordComparer
    {
        public bool IsContains(IReadOnlyList<SameObjectRecord> objects,
            int dbId, string ugoName)
        {
            // A null list or name throws before the search.
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            Guard.ThrowIf.Argument.IsNull(ugoName, nameof(ugoName));

            return objects.Any(iter => iter.DbId == dbId
                                       && iter.UgoName == ugoName);
        }
    }
}
