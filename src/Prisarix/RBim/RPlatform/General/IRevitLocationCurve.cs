/*
 * Location form that adds the curve the element lies along.
 */
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitLocationCurve : IRevitLocation
    {
        ICurve Curve { get; }
    }
}
