/*
 * Wraps a Revit View and forwards scale, analysis display style, sketch plane and duplication. Ids
 * and sketch planes are converted between wrapper and Revit types.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.Geometry;

namespace Prisarix.RPlatform.Realization.General
{
    internal class RevitView : RevitElement, IRevitView
    {
        public RevitView(View view)
            : base(view)
        {
            ThrowIf.Argument.IsNull(view, nameof(view));
            View = view;
        }

        /// <summary>
        /// Internal so that sibling wrappers, such as RevitUIDocument, can unwrap the view.
        /// </summary>
        internal View View { get; }

        /// <inheritdoc />
        public int Scale
        {
            get => View.Scale;
            set => View.Scale = value;
        }

        /// <inheritdoc />
        public RevitElementId AnalysisDisplayStyleId
        {
            get => View.AnalysisDisplayStyleId.ToPrisarixId();
            // The platform-neutral id is converted with ToRevitId before it is assigned.
            set => View.AnalysisDisplayStyleId = value.ToRevitId();
        }

        /// <summary>
        /// Duplicates with ViewDuplicateOption.Duplicate, which does not copy view-specific
        /// detailing, and returns the new view's id.
        /// </summary>
        public RevitElementId Duplicate() => View.Duplicate(ViewDuplicateOption.Duplicate).ToPrisarixId();

        public IRevitSketchPlane SketchPlane
        {
            get => new RevitSketchPlane(View.SketchPlane);
            // The setter requires a RevitSketchPlane, because other implementations fail the cast.
            set => View.SketchPlane = ((RevitSketchPlane)value).SketchPlane;
        }
    }
}
