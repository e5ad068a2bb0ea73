/*
 * Pressure regulation fixture with a database id, resistance data and a read-only bypass flag.
 */
using Prisarix.Data;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Radiators
{
    public interface IHtRadiatorFixtures : IPressureRegulationFixture, IDbIdProvider, ILocalResistanceObject
    {

        bool IsOnBypass { get; }
    }
}
