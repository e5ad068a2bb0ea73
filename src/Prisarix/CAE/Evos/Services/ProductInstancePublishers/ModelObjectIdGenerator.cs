/*
 * Produces a per-publisher sequence id for a drawing object: the first call for an acId stores 1
 * in the export cache counter, each later call increments it, and the Guid comes from acId and
 * that count.
 */
using System;
using Prisarix.Acad;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Services.ProductInstancePublishers
{
    public static class ModelObjectIdGenerator
    {
        public static Guid GenerateIdBasedOnExportCache(GlobalId acId, IEvosPublisher publisher, IPublishContext context)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            Guard.ThrowIf.Argument.IsNull(publisher, nameof(publisher));

            var subIdDict = context.ExportCache.GetOrAdd<GlobalId, int>(publisher, "");

            if (!subIdDict.TryAdd(acId, 1))
            {
                subIdDict[acId]++;
            }

            return acId.ToGuid(subIdDict[acId]);
        }
    }
}
