/*
 * Decides whether a wrapped element belongs to the generic-model category and, if so, rewraps its
 * underlying Revit element as a GenericModel.
 */
namespace Prisarix.RPlatform.Realization.Types.Common
{
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Mechanical;
	using RBim.RPlatform.General;
	using RBim.RPlatform.Types.Common;
	using General;
	using Extensions;

	#region Class GenericModelFactory

	internal sealed class GenericModelFactory : IGenericModelFactory
	{
		#region IGenericModelFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			// The argument must be a RevitElement or the cast throws. The match is on the
			// converted built-in category only, not on the element's class.
			return ((RevitElement) revitElement).CategoryId.ToBuildInCategory() == BuiltInCategory.OST_GenericModel;
		}
		public IGenericModel Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
			// Builds a fresh wrapper on each call, around the same underlying Revit element.
			return new GenericModel(((RevitElement) revitElement).Element);
		}

		#endregion IGenericModelFactory Members
	}

	#endregion Class GenericModelFactory
}
