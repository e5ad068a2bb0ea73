using System.Collections.Generic;
using Prisarix.PipingDB.Valves;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB
{
    /// <summary>
    /// Picks catalogue fixtures that fit a pipe: of the fixture's own type, of the pipe's nominal diameter,
    /// and of the same sort and manufacturer as the fixture.
    /// </summary>
    public interface IDbFixtureAutoSelector
    {
        /// <summary>The catalogue fixtures of the fixture's type that could stand in for it.</summary>
        IEnumerable<DbFixture> SelectSuitableFixtures(DbFixture fixture);

        /// <summary>The fixture itself when it fits the pipe, else the first that fits, else null.</summary>
        DbFixture SelectFixture(DbFixture fixture, DbPipe pipe);

        /// <summary>Whether <paramref name="toCheck"/> has the diameter and the sort and manufacturer of <paramref name="fixture"/>.</summary>
        bool IsGoodFixture(double diameter, DbFixture toCheck, DbFixture fixture);
    }
}
