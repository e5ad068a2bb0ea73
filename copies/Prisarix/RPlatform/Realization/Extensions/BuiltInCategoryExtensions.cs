/*
 * Wraps a Revit BuiltInCategory as a RevitElementId built from the category's integer enum value.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.Extensions
{
	public static class BuiltInCategoryExtensions
	{
		#region [ Public ] Methods

		public static RevitElementId ToRevitElementId(this Autodesk.Revit.DB.BuiltInCategory category)
		{
			return new RevitElementId((int)category);
		}

		#endregion
	}
}
