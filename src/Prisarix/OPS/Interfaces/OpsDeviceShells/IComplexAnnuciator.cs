#nullable enable
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells
{
    /// <summary>
    /// Contract for an annunciator that can work in a single-grip mode; its blocks are its content
    /// list.
    /// </summary>
    public interface IComplexAnnuciator : Prisarix.Acad.IAcadObject
    {
        public bool IsSingleGripMode { get; set; }
    }
}
