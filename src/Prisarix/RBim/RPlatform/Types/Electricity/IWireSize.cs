using Prisarix.ValueObjects.Common;
using Prisarix.ValueObjects.Electricity;

namespace Prisarix.RBim.RPlatform.Types.Electricity
{
    /// <summary>
    /// IWireSize
    /// </summary>
    public interface IWireSize
    {
        /// <summary>
        /// Size
        /// </summary>
        /// <value>
        /// Size
        /// </value>
        string Size { get; }
        /// <summary>
        /// Diameter
        /// </summary>
        /// <value>
        /// Diameter
        /// </value>
        Distance Diameter { get; }
        /// <summary>
        /// Ampacity
        /// </summary>
        /// <value>
        /// Ampacity
        /// </value>
        Current Ampacity { get; }
        /// <summary>
        /// True if used
        /// </summary>
        /// <value>
        /// true if used
        /// </value>
        bool InUse { get; }
    }
}
