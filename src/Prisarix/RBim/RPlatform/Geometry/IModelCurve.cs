/*
 * Exposes a model curve element's geometry as an ICurve for curve queries.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// ModelCurve
    /// </summary>
    public interface IModelCurve : IRevitElement
    {
        ICurve GeometryCurve { get; }
    }

}
