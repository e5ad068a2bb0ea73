/*
 * Wraps a Revit UIDocument and exposes its active view, the open UI view that matches it, its
 * document and element-type placement requests as platform-neutral wrappers.
 */
using System.Linq;
using Autodesk.Revit.UI;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    public sealed class RevitUIDocument : IRevitUIDocument
    {
        public RevitUIDocument(UIDocument document)
        {
            ThrowIf.Argument.IsNull(document, nameof(document));
            UIDocument = document;
        }

        private UIDocument UIDocument { get; }

        /// <inheritdoc />
        public IRevitView ActiveView
        {
            // With no active view, building the RevitView fails instead of returning null, unlike
            // ActiveUIView.
            get => new RevitView(UIDocument.ActiveView);
            // The value must be a RevitView, because other implementations fail the cast.
            set => UIDocument.ActiveView = ((RevitView)value).View;
        }

        /// <inheritdoc />
        public IRevitUIView ActiveUIView
        {
            get
            {
                var activeView = UIDocument.ActiveView;
                if (activeView == null)
                    return null;

                // Open UI views are matched to the active view by ViewId. If none matches, the
                // property returns null rather than throwing.
                var uiView = UIDocument.GetOpenUIViews().FirstOrDefault(uiv => uiv.ViewId == activeView.Id);
                if (uiView != null)
                    return new RevitUIView(uiView);

                return null;
            }
        }

        /// <inheritdoc />
        public void PostRequestForElementTypePlacement(IRevitElementType elementType)
        {
            ThrowIf.Argument.IsNull(elementType, nameof(elementType));
            // The argument must be a RevitElementType so its Revit element type can be unwrapped.
            UIDocument.PostRequestForElementTypePlacement(((RevitElementType)elementType).ElementType);
        }

        /// <inheritdoc />
        public IRevitDocument Document
        {
            get
            {
                var document = UIDocument.Document;
                // A missing document gives null instead of a wrapper around null.
                return document == null ? null : new RevitDocument(document);
            }
        }
    }
}
