/*
 * Declares pipe database helpers. They look up a pipe and its radius, note diameter or outer
 * diameter by id, and return a sorted pipe list given a default pipe and a minimum diameter. They
 * also choose insulation for a pipe.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.PipingDB;
using Prisarix.Piping.Common.Base;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using System.Collections.Generic;

namespace Prisarix.WS.DbObjects
{
    public interface IDbPipeUtils
    {
        DbPipe GetPipe(int dbId);

        double GetRadius(int dbId);

        double GetNoteDiameter(int dbId);

        double GetOutDiameter(int dbId);

        IReadOnlyList<DbPipe> GetAllSortedPipes(IDbPipe defaultPipe, double minDiameter);

        Insulation GetInsulationForPipe(int defaultInsulationId, WS.DbObjects.DbPipe minPipe);
    }
}
