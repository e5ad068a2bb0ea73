/*
 * Wraps a NestedFamilyTypeReference and resolves it at construction to a FamilySymbol in the same
 * document whose family name and type name both match exactly. Each construction scans all element
 * types in the document once. First throws InvalidOperationException when no symbol matches, so
 * construction fails. If several symbols match, the first one the collector yields is taken.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	#endregion

	/// <summary>
	/// Содержит коллекции вложенных семейств для данного семейства
	/// </summary>
	internal sealed class RevitNestedFamilyTypeReference : RevitElement, INestedFamilyTypeReference
	{
		#region Constructors

		public RevitNestedFamilyTypeReference(NestedFamilyTypeReference nestedFamilyTypeReference)
			:base(nestedFamilyTypeReference)
		{
			var nestedFamilySymbol = new FilteredElementCollector(nestedFamilyTypeReference.Document)
										.WhereElementIsElementType()
										.OfType<FamilySymbol>()
										.First(fs => fs.FamilyName == nestedFamilyTypeReference.FamilyName 
													 && fs.Name == nestedFamilyTypeReference.TypeName);

			FamilySymbol = new RevitFamilySymbol(nestedFamilySymbol);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Типоразмер (элемент) вложенного семейства
		/// </summary>
		public IRevitFamilySymbol FamilySymbol { get; }

		#endregion
	}
}
