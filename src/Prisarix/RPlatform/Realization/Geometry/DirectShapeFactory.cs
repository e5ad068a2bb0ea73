/*
 * Creates Revit DirectShape elements in a document and wraps them. It also tests whether a wrapped
 * element is a DirectShape and rewraps it; IsSuitable should be checked before Get.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;
using RDirectShape = Autodesk.Revit.DB.DirectShape;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class DirectShapeFactory : IDirectShapeFactory
    {
        public IDirectShape CreateElement(IRevitDocument document, RevitElementId categoryId)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
            // Changing the document this way needs an open Revit transaction.
            var element = RDirectShape.CreateElement(((RevitDocument) document).Document, categoryId.ToRevitId());
            return new DirectShape(element);
        }

        public bool IsSuitable(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            return ((RevitElement) revitElement).Element is RDirectShape;
        }

        public IDirectShape Get(IRevitElement revitElement)
        {
            Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
            // The cast throws for an element that is not a DirectShape.
            return new DirectShape((RDirectShape) ((RevitElement) revitElement).Element);
        }
    }
}
