/*
 * Reference plane element exposing an element reference, the same reference type planes return.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Reference Plane
    /// </summary>
    public interface IRevitReferencePlane : IRevitElement
    {
        IElementReference Reference { get; }
    }
}
