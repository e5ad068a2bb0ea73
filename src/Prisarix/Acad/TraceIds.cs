/*
 * Collects the ids of registered UGO types that can be assigned to ITraceObject. The type registry
 * is resolved through CwPlatform.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Acad
{
    public static class TraceIds
    {
        private static List<int>? _traceUgoIds;

        private static List<int> GetTraceIds()
        {
            var traceUgoIds = new List<int>();
            var objType = typeof(ITraceObject);

            var ugoTypes = CwPlatform.ResolveNotNull<IUgoTypes>();
            foreach (int typeId in ugoTypes.GetTypeIds())
            {
                var type = ugoTypes.GetTypeById(typeId);
                if (objType.IsAssignableFrom(type))
                {
                    traceUgoIds.Add(typeId);
                }
            }

            return traceUgoIds;
        }

        /// <summary>
        /// The list is built on first access and then kept in the static field. Types registered
        /// after that first call are not added.
        /// </summary>
        public static List<int> TraceUgoIds => _traceUgoIds ??= GetTraceIds();
    }
}
