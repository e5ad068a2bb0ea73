using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization
{
	/// <summary>
	/// Converts the host's element ids to the platform's <see cref="RevitElementId"/>; the number is kept as is.
	/// </summary>
	internal static class ElementIdExtensions
	{
		#region [ Public ] Methods

		public static RevitElementId ToPrisarixId(this Autodesk.Revit.DB.ElementId id)
		{
			return new RevitElementId(id.IntegerValue);
		}

		#endregion
	}
}
