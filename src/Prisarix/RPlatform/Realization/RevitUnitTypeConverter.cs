/*
 * Maps the project's own RevitUnitType values to Revit SpecTypeId identifiers through one lazily
 * built, shared instance. The private constructor fills a TwoSidedDictionary with one pair per
 * unit type, and Instance hands out that instance once the Lazy factory has run. ToSpecTypeId then
 * reads the forward side of the dictionary, so every conversion depends on the pair having been
 * registered in FillDictionary. Because the dictionary also stores the reverse pairing, each
 * registered SpecTypeId must be distinct as well as each unit type, or construction throws.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization
{
	/// <summary>
	/// Sealed, with a private constructor, so the only instance is the one created by the _instance
	/// Lazy factory.
	/// </summary>
	internal sealed class RevitUnitTypeConverter
	{
		#region [ Private ] Methods

		/// <summary>
		/// Called once, from the constructor. Any Add that throws aborts construction partway, and
		/// because a Lazy built with the default mode caches a factory exception, every later read
		/// of Instance rethrows it instead of retrying.
		/// </summary>
		private void FillDictionary()
		{
			// Adding a unit type means adding both an enum member and a line here; an enum member
			// left out makes ToSpecTypeId throw KeyNotFoundException for it.
			_twoSidedDictionary.Add(RevitUnitType.Length,
				Autodesk.Revit.DB.SpecTypeId.Length);
			// Registration order does not affect lookups; it only decides which Add reports a
			// duplicate first if one is ever introduced.
			_twoSidedDictionary.Add(RevitUnitType.Area,
				Autodesk.Revit.DB.SpecTypeId.Area);
			_twoSidedDictionary.Add(RevitUnitType.Volume,
				Autodesk.Revit.DB.SpecTypeId.Volume);
			_twoSidedDictionary.Add(RevitUnitType.Angle,
				Autodesk.Revit.DB.SpecTypeId.Angle);
			_twoSidedDictionary.Add(RevitUnitType.Number,
				Autodesk.Revit.DB.SpecTypeId.Number);
			_twoSidedDictionary.Add(RevitUnitType.SheetLength,
				Autodesk.Revit.DB.SpecTypeId.SheetLength);
			_twoSidedDictionary.Add(RevitUnitType.SiteAngle,
				Autodesk.Revit.DB.SpecTypeId.SiteAngle);
			// The Hvac entries here and the Piping entries further down are registered as separate
			// pairs; if any two of their SpecTypeIds compared equal, the reverse side would reject
			// the second one.
			_twoSidedDictionary.Add(RevitUnitType.HvacDensity,
				Autodesk.Revit.DB.SpecTypeId.HvacDensity);
			_twoSidedDictionary.Add(RevitUnitType.HvacEnergy,
				Autodesk.Revit.DB.SpecTypeId.HvacEnergy);
			_twoSidedDictionary.Add(RevitUnitType.HvacFriction,
				Autodesk.Revit.DB.SpecTypeId.HvacFriction);
			_twoSidedDictionary.Add(RevitUnitType.HvacPower,
				Autodesk.Revit.DB.SpecTypeId.HvacPower);
			_twoSidedDictionary.Add(RevitUnitType.HvacPowerDensity,
				Autodesk.Revit.DB.SpecTypeId.HvacPowerDensity);
			_twoSidedDictionary.Add(RevitUnitType.HvacPressure,
				Autodesk.Revit.DB.SpecTypeId.HvacPressure);
			_twoSidedDictionary.Add(RevitUnitType.HvacTemperature,
				Autodesk.Revit.DB.SpecTypeId.HvacTemperature);
			_twoSidedDictionary.Add(RevitUnitType.HvacVelocity,
				Autodesk.Revit.DB.SpecTypeId.HvacVelocity);
			_twoSidedDictionary.Add(RevitUnitType.AirFlow,
				Autodesk.Revit.DB.SpecTypeId.AirFlow);
			_twoSidedDictionary.Add(RevitUnitType.DuctSize,
				Autodesk.Revit.DB.SpecTypeId.DuctSize);
			_twoSidedDictionary.Add(RevitUnitType.CrossSection,
				Autodesk.Revit.DB.SpecTypeId.CrossSection);
			_twoSidedDictionary.Add(RevitUnitType.HeatGain,
				Autodesk.Revit.DB.SpecTypeId.HeatGain);
			// Only the spec identifier is chosen here; nothing converts between units, so a
			// value's magnitude is never touched by this class.
			_twoSidedDictionary.Add(RevitUnitType.Current,
				Autodesk.Revit.DB.SpecTypeId.Current);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalPotential,
				Autodesk.Revit.DB.SpecTypeId.ElectricalPotential);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalFrequency,
				Autodesk.Revit.DB.SpecTypeId.ElectricalFrequency);
			_twoSidedDictionary.Add(RevitUnitType.Illuminance,
				Autodesk.Revit.DB.SpecTypeId.Illuminance);
			_twoSidedDictionary.Add(RevitUnitType.LuminousFlux,
				Autodesk.Revit.DB.SpecTypeId.LuminousFlux);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalPower,
				Autodesk.Revit.DB.SpecTypeId.ElectricalPower);
			_twoSidedDictionary.Add(RevitUnitType.HvacRoughness,
				Autodesk.Revit.DB.SpecTypeId.HvacRoughness);
			// Force and ForceScale are distinct enum members, and removing either line would only
			// break lookups for that member, not for the other.
			_twoSidedDictionary.Add(RevitUnitType.Force,
				Autodesk.Revit.DB.SpecTypeId.Force);
			_twoSidedDictionary.Add(RevitUnitType.LinearForce,
				Autodesk.Revit.DB.SpecTypeId.LinearForce);
			_twoSidedDictionary.Add(RevitUnitType.AreaForce,
				Autodesk.Revit.DB.SpecTypeId.AreaForce);
			_twoSidedDictionary.Add(RevitUnitType.Moment,
				Autodesk.Revit.DB.SpecTypeId.Moment);
			_twoSidedDictionary.Add(RevitUnitType.ForceScale,
				Autodesk.Revit.DB.SpecTypeId.ForceScale);
			_twoSidedDictionary.Add(RevitUnitType.LinearForceScale,
				Autodesk.Revit.DB.SpecTypeId.LinearForceScale);
			_twoSidedDictionary.Add(RevitUnitType.AreaForceScale,
				Autodesk.Revit.DB.SpecTypeId.AreaForceScale);
			_twoSidedDictionary.Add(RevitUnitType.MomentScale,
				Autodesk.Revit.DB.SpecTypeId.MomentScale);
			_twoSidedDictionary.Add(RevitUnitType.ApparentPower,
				Autodesk.Revit.DB.SpecTypeId.ApparentPower);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalPowerDensity,
				Autodesk.Revit.DB.SpecTypeId.ElectricalPowerDensity);
			// PipingSlope and HvacSlope further down are also separate entries, so a caller must
			// pick the enum member for the discipline it wants.
			_twoSidedDictionary.Add(RevitUnitType.PipingDensity,
				Autodesk.Revit.DB.SpecTypeId.PipingDensity);
			_twoSidedDictionary.Add(RevitUnitType.Flow,
				Autodesk.Revit.DB.SpecTypeId.Flow);
			_twoSidedDictionary.Add(RevitUnitType.PipingFriction,
				Autodesk.Revit.DB.SpecTypeId.PipingFriction);
			_twoSidedDictionary.Add(RevitUnitType.PipingPressure,
				Autodesk.Revit.DB.SpecTypeId.PipingPressure);
			_twoSidedDictionary.Add(RevitUnitType.PipingTemperature,
				Autodesk.Revit.DB.SpecTypeId.PipingTemperature);
			_twoSidedDictionary.Add(RevitUnitType.PipingVelocity,
				Autodesk.Revit.DB.SpecTypeId.PipingVelocity);
			_twoSidedDictionary.Add(RevitUnitType.PipingViscosity,
				Autodesk.Revit.DB.SpecTypeId.PipingViscosity);
			_twoSidedDictionary.Add(RevitUnitType.PipeSize,
				Autodesk.Revit.DB.SpecTypeId.PipeSize);
			_twoSidedDictionary.Add(RevitUnitType.PipingRoughness,
				Autodesk.Revit.DB.SpecTypeId.PipingRoughness);
			_twoSidedDictionary.Add(RevitUnitType.Stress,
				Autodesk.Revit.DB.SpecTypeId.Stress);
			_twoSidedDictionary.Add(RevitUnitType.UnitWeight,
				Autodesk.Revit.DB.SpecTypeId.UnitWeight);
			_twoSidedDictionary.Add(RevitUnitType.ThermalExpansionCoefficient,
				Autodesk.Revit.DB.SpecTypeId.ThermalExpansionCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.LinearMoment,
				Autodesk.Revit.DB.SpecTypeId.LinearMoment);
			_twoSidedDictionary.Add(RevitUnitType.LinearMomentScale,
				Autodesk.Revit.DB.SpecTypeId.LinearMomentScale);
			// Spring coefficients come in point, line and area forms, each with its own pair, and
			// the rotational variants are separate members rather than variants of the linear
			// ones.
			_twoSidedDictionary.Add(RevitUnitType.PointSpringCoefficient,
				Autodesk.Revit.DB.SpecTypeId.PointSpringCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.RotationalPointSpringCoefficient,
				Autodesk.Revit.DB.SpecTypeId.RotationalPointSpringCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.LineSpringCoefficient,
				Autodesk.Revit.DB.SpecTypeId.LineSpringCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.RotationalLineSpringCoefficient,
				Autodesk.Revit.DB.SpecTypeId.RotationalLineSpringCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.AreaSpringCoefficient,
				Autodesk.Revit.DB.SpecTypeId.AreaSpringCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.PipingVolume,
				Autodesk.Revit.DB.SpecTypeId.PipingVolume);
			_twoSidedDictionary.Add(RevitUnitType.HvacViscosity,
				Autodesk.Revit.DB.SpecTypeId.HvacViscosity);
			_twoSidedDictionary.Add(RevitUnitType.HeatTransferCoefficient,
				Autodesk.Revit.DB.SpecTypeId.HeatTransferCoefficient);
			_twoSidedDictionary.Add(RevitUnitType.AirFlowDensity,
				Autodesk.Revit.DB.SpecTypeId.AirFlowDensity);
			_twoSidedDictionary.Add(RevitUnitType.Slope,
				Autodesk.Revit.DB.SpecTypeId.Slope);
			// Cooling and heating loads and their per-area and per-volume ratios are registered as
			// independent specs; ToSpecTypeId never derives a ratio spec from its base spec.
			_twoSidedDictionary.Add(RevitUnitType.CoolingLoad,
				Autodesk.Revit.DB.SpecTypeId.CoolingLoad);
			_twoSidedDictionary.Add(RevitUnitType.CoolingLoadDividedByArea,
				Autodesk.Revit.DB.SpecTypeId.CoolingLoadDividedByArea);
			_twoSidedDictionary.Add(RevitUnitType.CoolingLoadDividedByVolume,
				Autodesk.Revit.DB.SpecTypeId.CoolingLoadDividedByVolume);
			_twoSidedDictionary.Add(RevitUnitType.HeatingLoad,
				Autodesk.Revit.DB.SpecTypeId.HeatingLoad);
			_twoSidedDictionary.Add(RevitUnitType.HeatingLoadDividedByArea,
				Autodesk.Revit.DB.SpecTypeId.HeatingLoadDividedByArea);
			_twoSidedDictionary.Add(RevitUnitType.HeatingLoadDividedByVolume,
				Autodesk.Revit.DB.SpecTypeId.HeatingLoadDividedByVolume);
			_twoSidedDictionary.Add(RevitUnitType.AirFlowDividedByVolume,
				Autodesk.Revit.DB.SpecTypeId.AirFlowDividedByVolume);
			_twoSidedDictionary.Add(RevitUnitType.AirFlowDividedByCoolingLoad,
				Autodesk.Revit.DB.SpecTypeId.AirFlowDividedByCoolingLoad);
			_twoSidedDictionary.Add(RevitUnitType.AreaDividedByCoolingLoad,
				Autodesk.Revit.DB.SpecTypeId.AreaDividedByCoolingLoad);
			_twoSidedDictionary.Add(RevitUnitType.WireDiameter,
				Autodesk.Revit.DB.SpecTypeId.WireDiameter);
			_twoSidedDictionary.Add(RevitUnitType.HvacSlope,
				Autodesk.Revit.DB.SpecTypeId.HvacSlope);
			_twoSidedDictionary.Add(RevitUnitType.PipingSlope,
				Autodesk.Revit.DB.SpecTypeId.PipingSlope);
			_twoSidedDictionary.Add(RevitUnitType.Currency,
				Autodesk.Revit.DB.SpecTypeId.Currency);
			_twoSidedDictionary.Add(RevitUnitType.Efficacy,
				Autodesk.Revit.DB.SpecTypeId.Efficacy);
			_twoSidedDictionary.Add(RevitUnitType.Wattage,
				Autodesk.Revit.DB.SpecTypeId.Wattage);
			_twoSidedDictionary.Add(RevitUnitType.ColorTemperature,
				Autodesk.Revit.DB.SpecTypeId.ColorTemperature);
			// DecimalSheetLength is separate from SheetLength registered near the top; each enum
			// member resolves to its own spec, never to the other.
			_twoSidedDictionary.Add(RevitUnitType.DecimalSheetLength,
				Autodesk.Revit.DB.SpecTypeId.DecimalSheetLength);
			_twoSidedDictionary.Add(RevitUnitType.LuminousIntensity,
				Autodesk.Revit.DB.SpecTypeId.LuminousIntensity);
			_twoSidedDictionary.Add(RevitUnitType.Luminance,
				Autodesk.Revit.DB.SpecTypeId.Luminance);
			_twoSidedDictionary.Add(RevitUnitType.AreaDividedByHeatingLoad,
				Autodesk.Revit.DB.SpecTypeId.AreaDividedByHeatingLoad);
			_twoSidedDictionary.Add(RevitUnitType.Factor,
				Autodesk.Revit.DB.SpecTypeId.Factor);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalTemperature,
				Autodesk.Revit.DB.SpecTypeId.ElectricalTemperature);
			_twoSidedDictionary.Add(RevitUnitType.CableTraySize,
				Autodesk.Revit.DB.SpecTypeId.CableTraySize);
			_twoSidedDictionary.Add(RevitUnitType.ConduitSize,
				Autodesk.Revit.DB.SpecTypeId.ConduitSize);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementVolume,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementVolume);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementLength,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementLength);
			_twoSidedDictionary.Add(RevitUnitType.DemandFactor,
				Autodesk.Revit.DB.SpecTypeId.DemandFactor);
			_twoSidedDictionary.Add(RevitUnitType.DuctInsulationThickness,
				Autodesk.Revit.DB.SpecTypeId.DuctInsulationThickness);
			_twoSidedDictionary.Add(RevitUnitType.DuctLiningThickness,
				Autodesk.Revit.DB.SpecTypeId.DuctLiningThickness);
			_twoSidedDictionary.Add(RevitUnitType.PipeInsulationThickness,
				Autodesk.Revit.DB.SpecTypeId.PipeInsulationThickness);
			_twoSidedDictionary.Add(RevitUnitType.ThermalResistance,
				Autodesk.Revit.DB.SpecTypeId.ThermalResistance);
			_twoSidedDictionary.Add(RevitUnitType.ThermalMass,
				Autodesk.Revit.DB.SpecTypeId.ThermalMass);
			// As elsewhere, each enum member maps to exactly one SpecTypeId, and the map never
			// changes after construction because within this class only FillDictionary calls Add.
			_twoSidedDictionary.Add(RevitUnitType.Acceleration,
				Autodesk.Revit.DB.SpecTypeId.Acceleration);
			_twoSidedDictionary.Add(RevitUnitType.BarDiameter,
				Autodesk.Revit.DB.SpecTypeId.BarDiameter);
			_twoSidedDictionary.Add(RevitUnitType.CrackWidth,
				Autodesk.Revit.DB.SpecTypeId.CrackWidth);
			_twoSidedDictionary.Add(RevitUnitType.Displacement,
				Autodesk.Revit.DB.SpecTypeId.Displacement);
			_twoSidedDictionary.Add(RevitUnitType.Energy,
				Autodesk.Revit.DB.SpecTypeId.Energy);
			_twoSidedDictionary.Add(RevitUnitType.StructuralFrequency,
				Autodesk.Revit.DB.SpecTypeId.StructuralFrequency);
			_twoSidedDictionary.Add(RevitUnitType.Mass,
				Autodesk.Revit.DB.SpecTypeId.Mass);
			_twoSidedDictionary.Add(RevitUnitType.MassPerUnitLength,
				Autodesk.Revit.DB.SpecTypeId.MassPerUnitLength);
			_twoSidedDictionary.Add(RevitUnitType.MomentOfInertia,
				Autodesk.Revit.DB.SpecTypeId.MomentOfInertia);
			_twoSidedDictionary.Add(RevitUnitType.SurfaceAreaPerUnitLength,
				Autodesk.Revit.DB.SpecTypeId.SurfaceAreaPerUnitLength);
			_twoSidedDictionary.Add(RevitUnitType.Period,
				Autodesk.Revit.DB.SpecTypeId.Period);
			_twoSidedDictionary.Add(RevitUnitType.Pulsation,
				Autodesk.Revit.DB.SpecTypeId.Pulsation);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementArea,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementArea);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementAreaPerUnitLength,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementAreaPerUnitLength);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementCover,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementCover);
			_twoSidedDictionary.Add(RevitUnitType.ReinforcementSpacing,
				Autodesk.Revit.DB.SpecTypeId.ReinforcementSpacing);
			_twoSidedDictionary.Add(RevitUnitType.Rotation,
				Autodesk.Revit.DB.SpecTypeId.Rotation);
			_twoSidedDictionary.Add(RevitUnitType.SectionArea,
				Autodesk.Revit.DB.SpecTypeId.SectionArea);
			_twoSidedDictionary.Add(RevitUnitType.SectionDimension,
				Autodesk.Revit.DB.SpecTypeId.SectionDimension);
			_twoSidedDictionary.Add(RevitUnitType.SectionModulus,
				Autodesk.Revit.DB.SpecTypeId.SectionModulus);
			_twoSidedDictionary.Add(RevitUnitType.SectionProperty,
				Autodesk.Revit.DB.SpecTypeId.SectionProperty);
			_twoSidedDictionary.Add(RevitUnitType.StructuralVelocity,
				Autodesk.Revit.DB.SpecTypeId.StructuralVelocity);
			_twoSidedDictionary.Add(RevitUnitType.WarpingConstant,
				Autodesk.Revit.DB.SpecTypeId.WarpingConstant);
			_twoSidedDictionary.Add(RevitUnitType.Weight,
				Autodesk.Revit.DB.SpecTypeId.Weight);
			_twoSidedDictionary.Add(RevitUnitType.WeightPerUnitLength,
				Autodesk.Revit.DB.SpecTypeId.WeightPerUnitLength);
			_twoSidedDictionary.Add(RevitUnitType.ThermalConductivity,
				Autodesk.Revit.DB.SpecTypeId.ThermalConductivity);
			_twoSidedDictionary.Add(RevitUnitType.SpecificHeat,
				Autodesk.Revit.DB.SpecTypeId.SpecificHeat);
			_twoSidedDictionary.Add(RevitUnitType.SpecificHeatOfVaporization,
				Autodesk.Revit.DB.SpecTypeId.SpecificHeatOfVaporization);
			_twoSidedDictionary.Add(RevitUnitType.Permeability,
				Autodesk.Revit.DB.SpecTypeId.Permeability);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalResistivity,
				Autodesk.Revit.DB.SpecTypeId.ElectricalResistivity);
			_twoSidedDictionary.Add(RevitUnitType.MassDensity,
				Autodesk.Revit.DB.SpecTypeId.MassDensity);
			_twoSidedDictionary.Add(RevitUnitType.MassPerUnitArea,
				Autodesk.Revit.DB.SpecTypeId.MassPerUnitArea);
			_twoSidedDictionary.Add(RevitUnitType.PipeDimension,
				Autodesk.Revit.DB.SpecTypeId.PipeDimension);
			_twoSidedDictionary.Add(RevitUnitType.PipingMass,
				Autodesk.Revit.DB.SpecTypeId.PipingMass);
			_twoSidedDictionary.Add(RevitUnitType.PipeMassPerUnitLength,
				Autodesk.Revit.DB.SpecTypeId.PipeMassPerUnitLength);
			// These temperature-difference specs are distinct from HvacTemperature,
			// PipingTemperature and ElectricalTemperature above; choosing the plain temperature
			// member for a difference yields the non-difference spec.
			_twoSidedDictionary.Add(RevitUnitType.HvacTemperatureDifference,
				Autodesk.Revit.DB.SpecTypeId.HvacTemperatureDifference);
			_twoSidedDictionary.Add(RevitUnitType.PipingTemperatureDifference,
				Autodesk.Revit.DB.SpecTypeId.PipingTemperatureDifference);
			_twoSidedDictionary.Add(RevitUnitType.ElectricalTemperatureDifference,
				Autodesk.Revit.DB.SpecTypeId.ElectricalTemperatureDifference);
			// None maps to a newly constructed ForgeTypeId rather than a SpecTypeId member; it is
			// not null, so the null guard in Add passes, and the reverse side keys it under
			// ForgeTypeId's own equality, so another spec comparing equal to it would fail to
			// register.
			_twoSidedDictionary.Add(RevitUnitType.None,
				new Autodesk.Revit.DB.ForgeTypeId());
			// Registered last, so reaching this line means every earlier pair was accepted; an
			// exception here would still discard the whole instance.
			_twoSidedDictionary.Add(RevitUnitType.Custom,
				Autodesk.Revit.DB.SpecTypeId.Custom);
		}

		#endregion

		#region [ Public ] Properties

		/// <summary>
		/// The first read runs the constructor; the Lazy default mode makes that run thread-safe,
		/// so concurrent callers share one filled dictionary.
		/// </summary>
		public static RevitUnitTypeConverter Instance => _instance.Value;

		#endregion

		#region [ Public ] Methods

		/// <summary>
		/// Reads only the forward side. Example: ToSpecTypeId(RevitUnitType.Area) returns
		/// SpecTypeId.Area, while a RevitUnitType cast from an integer that matches no registered
		/// member throws KeyNotFoundException from the dictionary indexer.
		/// </summary>
		public Autodesk.Revit.DB.ForgeTypeId ToSpecTypeId(RevitUnitType revitUnitType)
		{
			return _twoSidedDictionary.Get(revitUnitType);
		}

		#endregion

		#region [ Private ] Fields

		/// <summary>
		/// Instance field initializers run before the constructor body, so this dictionary exists
		/// when the constructor calls FillDictionary; the field is readonly but its contents are
		/// filled afterwards.
		/// </summary>
		private readonly TwoSidedDictionary<RevitUnitType, Autodesk.Revit.DB.ForgeTypeId> _twoSidedDictionary = new TwoSidedDictionary<RevitUnitType, Autodesk.Revit.DB.ForgeTypeId>();

		/// <summary>
		/// Static and lazy: the converter and all its registrations are built on the first Instance
		/// read rather than when the type loads.
		/// </summary>
		private static readonly System.Lazy<RevitUnitTypeConverter> _instance = new System.Lazy<RevitUnitTypeConverter>(() =>
		{
			return new RevitUnitTypeConverter();
		});

		#endregion

		#region [ C^/D^ ]

		/// <summary>
		/// Private so that instances come only from the Lazy factory; the dictionary must be filled
		/// here because the class exposes no other way to register pairs.
		/// </summary>
		private RevitUnitTypeConverter()
		{
			FillDictionary();
		}

		#endregion
	}
}
