/*
 * Wraps a Revit UIView, exposes its view id as a platform-neutral id and forwards zoom-to-fit.
 */
using Autodesk.Revit.UI;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitUIView : IRevitUIView
    {
        public RevitUIView(UIView view)
        {
            // Rejecting null here keeps ViewId and ZoomToFit from failing later.
            ThrowIf.Argument.IsNull(view, nameof(view));
            View = view;
        }

        private UIView View { get; }

        /// <inheritdoc />
        public RevitElementId ViewId => View.ViewId.ToPrisarixId();

        /// <inheritdoc />
        public void ZoomToFit() => View.ZoomToFit();
    }
}
