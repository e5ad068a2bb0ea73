/*
 * Wraps a Revit FamilySymbol as a RevitElement and also wraps its Family, once, at construction.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitFamilySymbol : RevitElement, IRevitFamilySymbol
	{
		public FamilySymbol FamilySymbol { get; }

		public RevitFamilySymbol(FamilySymbol familySymbol) : base(familySymbol)
		{
			Guard.ThrowIf.Argument.IsNull(familySymbol, "familySymbol");
			FamilySymbol = familySymbol;
			Family = new RevitFamily(familySymbol.Family);
		}

		public IRevitFamily Family { get; }

		/// <summary>
		/// Reads the live symbol each time, so the value changes after Activate is called.
		/// </summary>
		public bool IsActive => FamilySymbol.IsActive;

		public void Activate()
		{
			FamilySymbol.Activate();
		}
	}
}
