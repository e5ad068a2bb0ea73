using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// The geometry of an element or of a family symbol: the geometry objects it holds, in order.
    /// </summary>
    public interface IGeometryElement : IEnumerable<IGeometryObject>
    {
    }
}
