/*
 * Wraps a Revit Family as a RevitElement and exposes its symbols, placement type and category id
 * as Prisarix types.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitFamily : RevitElement, IRevitFamily
	{
		private readonly Family _family;

		public RevitFamily(Family family) : base(family)
		{
			_family = family;
		}

		public IEnumerable<IRevitFamilySymbol> FamilySymbols =>
			_family.GetFamilySymbolIds()
				.Select(id => Document.GetFamilySymbol(new RevitElementId(id.IntegerValue)));

		public RevitFamilyPlacementType PlacementType => (RevitFamilyPlacementType) _family.FamilyPlacementType;
		public RevitElementId FamilyCategoryId
		{
			get => _family.FamilyCategoryId.ToPrisarixId();
			set => _family.FamilyCategoryId = value.ToRevitId();
		}
	}
}
