/*
 * Builds a queue that drops every occurrence of v2 and keeps the order of the rest. It drains the
 * given queue, so callers must use the returned one.
 */
using System.Collections.Generic;

namespace Prisarix.Common.Nets
{
    internal static class QueueExtension
    {
        public static Queue<int> ExcludeVertex(this Queue<int> queue, int v2)
        {
            var result = new Queue<int>();

            while (queue.Count > 0)
            {
                var v1 = queue.Dequeue();

                if (v1 != v2)
                    result.Enqueue(v1);
            }

            return result;
        }
    }
}
