using Autodesk.Revit.DB;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// A host reference to an element or to a piece of its geometry (a face, a plane).
    /// </summary>
    internal class ElementReference : IElementReference
    {
        public ElementReference(Reference reference)
        {
            Guard.ThrowIf.Argument.IsNull(reference, nameof(reference));
            Reference = reference;
        }

        public Reference Reference { get; }

        /// <summary>
        /// The picked point; the origin when the reference carries none.
        /// </summary>
        public Position3D GlobalPoint => (Reference.GlobalPoint ?? XYZ.Zero).ToPosition3D();

        public RevitElementId Id => Reference.ElementId.ToPrisarixId();
    }
}
