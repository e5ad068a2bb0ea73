/*
 * Recognises wrapped family instances whose MEP model is a lighting device or a lighting fixture,
 * and rewraps them as LightingFixtureInstance.
 */
namespace Prisarix.RPlatform.Realization.Types.Electricity
{
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Electrical;
	using RBim.RPlatform.General;
	using RBim.RPlatform.Types.Electricity;
	using Electricity;
	using General;

	#region Class LightingFixtureInstanceFactory

	internal sealed class LightingFixtureInstanceFactory : ILightingFixtureInstanceFactory
	{
		#region ILightingFixtureInstanceFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			// Both conditions are needed: the element must be a FamilyInstance, and its MEPModel
			// must be one of the two lighting types. Other MEP instances are rejected.
			return ((RevitElement) revitElement).Element is FamilyInstance fi && (fi.MEPModel is LightingDevice || fi.MEPModel is LightingFixture);
		}
		public ILightingFixtureInstance Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
			// Validates the argument before casting. Elements that fail IsSuitable may throw
			// InvalidCastException here.
			return new LightingFixtureInstance((FamilyInstance) ((RevitElement) revitElement).Element);
		}

		#endregion ILightingFixtureInstanceFactory Members
	}

	#endregion Class LightingFixtureInstanceFactory
}
