/*
 * Adds read-only heat and volume to a local resistance object.
 */
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Radiators {
    public interface IHeatingDevice : ILocalResistanceObject {
        double Heat { get; }
        double Volume { get; }
    }
}
