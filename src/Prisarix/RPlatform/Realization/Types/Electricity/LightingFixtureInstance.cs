/*
 * Adds lighting data to a family-instance wrapper: utilization rate, luminous flux, wattage and
 * photometric file. It also derives the fixture's optic and reference axes, and reads the light
 * source transform from the family. The axes start from the family's X axis, tilted about Y by the
 * type's tilt angle, then mapped through the element transform composed with a caller transform.
 */
namespace Prisarix.RPlatform.Realization.Types.Electricity
{
	using RBim.RPlatform.Types.Electricity;
	using ValueObjects.Electricity;
	using General;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Lighting;
	using RBim.RPlatform.Geometry;
	using Prisarix.Geometry.Objects;
	using ValueObjects.Common;
	using Transform = Geometry.Transform;

	#region Class LightingFixtureInstance

	internal sealed class LightingFixtureInstance : RevitFamilyInstance, ILightingFixtureInstance
	{
		#region Constructors

		public LightingFixtureInstance(FamilyInstance revitElement)
			: base(revitElement)
		{}
#endregion Constructors
#region ILightingFixtureInstance Members

		LightUtilizationRate ILightingFixtureInstance.RoomCoefficientUtilization
		{
			// Explicit interface implementation: reachable only through ILightingFixtureInstance.
			// It reads the instance parameter, not the type's.
			get { return LightUtilizationRate.FromParts(Element.get_Parameter(BuiltInParameter.RBS_ROOM_COEFFICIENT_UTILIZATION).AsDouble()); }
		}
		public LuminousFlux TotalFlux
		{
			get
			{
				var light = LightType.GetLightTypeFromInstance(Element.Document, Element.Id);
				// Flux is the initial intensity value multiplied by the loss factor. For example,
				// 1000 with a loss factor of 0.8 gives 800 lm.
				return LuminousFlux.FromLumens(light.GetInitialIntensity().InitialIntensityValue * light.GetLossFactor().LossFactorValue);
			}
		}
		public string LightPhotometricFileCache
		{
			// Read from the type symbol. Null comes back when the parameter is absent.
			get { return ((FamilyInstance) Element).Symbol.get_Parameter(BuiltInParameter.FBX_LIGHT_PHOTOMETRIC_FILE_CACHE)?.AsString(); }
		}
		private Angle TiltAngle
		{
			get
			{
				var parameter = ((FamilyInstance) Element).Symbol.get_Parameter(BuiltInParameter.LIGHTING_FIXTURE_TILT_ANGLE);
				// A type without the tilt parameter is treated as untilted, leaving the optic axis
				// along negative X before the transform.
				return parameter != null ? Angle.FromRadians(parameter.AsDouble()) : Angle.Zero;
			}
		}
		public Vector3D GetOpticAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));
			// Combines the caller's transform with the element's own transform through inverses,
			// so the axis is expressed in the caller's frame.
			var elementTransform = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();
			var opticAxis = Vector3D.XAxis;
			opticAxis = opticAxis.Rotate(-Vector3D.YAxis, TiltAngle);
			return elementTransform.OfVector(-opticAxis.GetNormalized());
		}
		public Vector3D GetReferenceAxis(ITransform transform)
		{
			Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));
			var elementTransform = transform.Inverse().Multiply(GetTransform().Inverse()).Inverse();
			var opticAxis = Vector3D.XAxis;
			// Subtracting a half turn from the tilt keeps this axis in the same XZ plane,
			// perpendicular to the optic axis.
			opticAxis = opticAxis.Rotate(-Vector3D.YAxis, TiltAngle - Angle.HalfPi);
			return elementTransform.OfVector(-opticAxis.GetNormalized());
		}
		public Power Power
		{
			// Uses the same 10.7639 divisor as the electrical system power values. For example, a
			// raw 430.556 gives 40 W.
			get { return Power.FromWatts(((FamilyInstance) Element).Symbol.get_Parameter(BuiltInParameter.FBX_LIGHT_WATTAGE).AsDouble() / 10.7639); }
		}
		public ITransform GetLightSourceTransform()
		{
			var family = ((FamilyInstance) Element).Symbol.Family;
			// Opens a separate family document. The finally block closes it without saving, even
			// when reading the transform throws.
			var familyDocument = Element.Document.EditFamily(family);
			try
			{
				return new Transform(LightFamily.GetLightFamily(familyDocument).GetLightSourceTransform());
			}
			finally
			{
				familyDocument.Close(false);
			}
		}

		#endregion ILightingFixtureInstance Members
	}

	#endregion Class LightingFixtureInstance
}
