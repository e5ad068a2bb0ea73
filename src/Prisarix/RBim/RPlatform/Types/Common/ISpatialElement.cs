using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.General;
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Types.Common
{
    /// <summary>
    /// Revit SpatialElement
    /// </summary>
    public interface ISpatialElement : IRevitElement
    {
        /// <summary>
        /// One inner collection per boundary loop, each holding the curves of that loop in order.
        /// </summary>
        IReadOnlyCollection<IReadOnlyCollection<ICurve>> GetBoundarySegments();

        /// <summary>
        ///     User-assigned spatial element number.
        /// </summary>
        string Number { get; }

        /// <summary>
        ///     The level on which the spatial element is located.
        /// </summary>
        IRevitLevel RevitLevel { get; }

        /// <summary>
        ///     User-assigned upwards depth of spatial element.
        /// </summary>
        Distance UnboundedHeight { get; }

        /// <summary>
        /// Name shown for the room or space.
        /// </summary>
        string RoomName { get; }
    }

}
