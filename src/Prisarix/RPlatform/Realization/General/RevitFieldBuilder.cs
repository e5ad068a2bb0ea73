/*
 * Wraps an extensible-storage FieldBuilder so that a field's documentation and unit type can be
 * set.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitFieldBuilder : IRevitFieldBuilder
	{
		public RevitFieldBuilder(FieldBuilder fieldBuilder)
		{
			FieldBuilder = fieldBuilder;
		}

		private FieldBuilder FieldBuilder { get; }

		public IRevitFieldBuilder SetDocumentation(string documentation)
		{
			// Returns a new wrapper around the builder that Revit hands back, so calls can be
			// chained.
			return new RevitFieldBuilder(FieldBuilder.SetDocumentation(documentation));
		}

		public void SetUnitType(RevitUnitType unitType)
		{
			// The unit type converts by underlying enum value.
			FieldBuilder.SetUnitType((UnitType) unitType);
		}
	}
}
