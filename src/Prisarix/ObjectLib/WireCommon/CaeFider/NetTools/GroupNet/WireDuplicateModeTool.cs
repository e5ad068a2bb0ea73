/*
 * Works out how many wires of a parallel bundle may share one ideal segment, capping an
 * expected-load estimate to between one and the wire count.
 */
using Prisarix.ObjectLib.WireCommon.Db.DbWires;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.NetTools.GroupNet
{
    public static class WireDuplicateModeTool
    {
        public static int GetParallelThreadCount(int threadCount, IElWire wire, int wireCount)
        {
            if (wireCount <= 1)
            {
                return 1;
            }
            if (wire == null)
            {
                return 1;
            }
            var parallelCount = wireCount;

            //ограничить МАКСИМАЛЬНОЕ число проводов в параллельной пачке по пропускной способности ИДЕАЛЬНОГО участка параллельной пачки
            //Математическое ожидание нагрузки
            int maxParallelThreadCount = threadCount > 0
                ? (wire.ConductorsNumberPEN + wire.ConductorsNumberL) * wireCount / threadCount
                : parallelCount;
            // Example: 1 PEN and 3 L conductors, wireCount 4, threadCount 6 gives (1+3)*4/6 = 2 by
            // integer division; threadCount 2 would give 8, capped here to 4.
            if (maxParallelThreadCount > parallelCount)
            {
                maxParallelThreadCount = parallelCount;
            }
            if (maxParallelThreadCount < 1)
            {
                maxParallelThreadCount = 1;
            }

            return maxParallelThreadCount;
        }
    }
}
