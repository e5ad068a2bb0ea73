using Prisarix.RBim.RPlatform.General;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Types.Mechanical
{
    /// <summary>
    /// Revit Level
    /// </summary>
    public interface IRevitLevel : IRevitElement
    {
        /// <summary>
        /// Elevation
        /// </summary>
        /// <value>
        /// Elevation
        /// </value>
        Coordinate Elevation { get; }
    }

}
