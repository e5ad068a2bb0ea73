/*
 * Wraps a Revit drafting view; all of its behaviour comes from RevitView.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitViewDrafting : RevitView, IRevitViewDrafting
    {
        public RevitViewDrafting(ViewDrafting viewDrafting)
            : base(viewDrafting)
        {
        }
    }
}
