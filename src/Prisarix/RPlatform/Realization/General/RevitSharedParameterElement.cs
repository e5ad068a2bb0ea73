/*
 * Wraps a Revit SharedParameterElement as a parameter element and keeps the typed reference next
 * to what the base wrapper holds.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitSharedParameterElement : RevitParameterElement, IRevitSharedParameterElement
    {
        public RevitSharedParameterElement(SharedParameterElement sharedParameterElement)
            : base(sharedParameterElement)
        {
            // This check runs only after the base constructor has already been given the same
            // argument.
            ThrowIf.Argument.IsNull(sharedParameterElement, nameof(sharedParameterElement));
            SharedParameterElement = sharedParameterElement;
        }

        private SharedParameterElement SharedParameterElement { get; }
    }
}
