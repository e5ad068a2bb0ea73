/*
 * Recognises wrapped elements whose Revit object is an electrical system and builds
 * ElectricalSystem adapters for them.
 */
namespace Prisarix.RPlatform.Realization.Types.Electricity
{
	using Autodesk.Revit.DB.Electrical;
	using RBim.RPlatform.General;
	using RBim.RPlatform.Types.Electricity;
	using General;

	#region Class ElectricalSystemFactory

	internal sealed class ElectricalSystemFactory : IElectricalSystemFactory
	{
		#region IElectricalSystemFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			// The argument must be a RevitElement or the cast throws. Matching is by the Revit
			// object's runtime type.
			return ((RevitElement) revitElement).Element is Autodesk.Revit.DB.Electrical.ElectricalSystem;
		}
		public IElectricalSystem Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));
			// The argument is checked for null before both casts. The Revit element must be an
			// ElectricalSystem, so calling IsSuitable first avoids InvalidCastException.
			return new ElectricalSystem((Autodesk.Revit.DB.Electrical.ElectricalSystem) ((RevitElement) revitElement).Element);
		}

		#endregion IElectricalSystemFactory Members
	}

	#endregion Class ElectricalSystemFactory
}
