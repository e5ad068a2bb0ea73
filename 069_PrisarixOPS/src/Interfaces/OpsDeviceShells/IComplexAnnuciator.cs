#nullable enable
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    /// <summary>
    /// Contract for an annunciator that can work in a single-grip mode.
    /// </summary>
    public interface IComplexAnnuciator
    {
        public bool IsSingleGripMode { get; set; }
    }
}
