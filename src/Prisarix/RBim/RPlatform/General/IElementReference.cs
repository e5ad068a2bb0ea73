/*
 * Picked reference pairing an element id with a global point; ISelection.PickObject returns it.
 */
using Prisarix.Geometry.Objects;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IElementReference
    {
        Position3D GlobalPoint { get; }
        RevitElementId Id { get; }
    }
}
