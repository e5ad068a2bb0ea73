/*
 * Declares a pressure-regulating fixture with a database id and a local resistance. It also has a
 * settable pressure loss and Kv, an enable flag and a comment.
 */
using Prisarix.Data;
using Prisarix.WS.DbObjects;
using Prisarix.PipingDB.Valves;

namespace Prisarix.Piping.Common.Ifaces
{
    public interface IPressureRegulationFixture : IDbIdProvider, ILocalResistanceObject
    {
        LocalResistanceType ResistanceType { get; }

        bool IsEnable { get; }

        double PressureLoss { get; set; }
        double Kv { get; set; }

        string PressureRegulationComment { get; }
    }
}
