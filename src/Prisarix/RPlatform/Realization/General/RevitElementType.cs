/*
 * Wraps a Revit ElementType as a RevitElement and keeps the typed ElementType for callers that
 * need its type-specific members.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Geometry;
using Prisarix.RPlatform.Realization.Types.Mechanical;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitElementType : RevitElement, IRevitElementType
	{
		public ElementType ElementType { get; }

		public RevitElementType(ElementType elementType) : base(elementType)
		{
			// The base constructor has already received elementType by the time this check runs.
			Guard.ThrowIf.Argument.IsNull(elementType, "elementType");
			ElementType = elementType;
		}
	}
}
