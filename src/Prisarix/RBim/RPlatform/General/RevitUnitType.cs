namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Revit unit type.
    /// See <a href="https://www.revitapidocs.com/2023/17be9d6e-488e-351b-0df6-c288e1c50e71.htm">UnitType</a> for reference.
    /// </summary>
    public enum RevitUnitType
    {
        /// <summary>
        /// Revit UnitType.UT_Undefined
        /// </summary>
        UtUndefined = -2,
        /// <summary>
        /// Revit UnitType.UT_Custom
        /// </summary>
        UtCustom = -1,
        /// <summary>
        /// Revit UnitType.UT_Length
        /// </summary>
        UtLength = 0,
        /// <summary>
        /// Revit UnitType.UT_Area
        /// </summary>
        UtArea = 1,
        /// <summary>
        /// Revit UnitType.UT_Volume
        /// </summary>
        UtVolume = 2,
        /// <summary>
        /// Revit UnitType.UT_Angle
        /// </summary>
        UtAngle = 3,
        /// <summary>
        /// Revit UnitType.UT_Number
        /// </summary>
        UtNumber = 4,
        /// <summary>
        /// Revit UnitType.UT_SheetLength
        /// </summary>
        UtSheetLength = 5,
        /// <summary>
        /// Revit UnitType.UT_SiteAngle
        /// </summary>
        UtSiteAngle = 6,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Density
        /// </summary>
        UtHvacDensity = 7,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Energy
        /// </summary>
        UtHvacEnergy = 8,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Friction
        /// </summary>
        UtHvacFriction = 9,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Power
        /// </summary>
        UtHvacPower = 10,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Power_Density
        /// </summary>
        UtHvacPowerDensity = 11,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Pressure
        /// </summary>
        UtHvacPressure = 12,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Temperature
        /// </summary>
        UtHvacTemperature = 13,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Velocity
        /// </summary>
        UtHvacVelocity = 14,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Airflow.
        /// </summary>
        UtHvacAirflow = 15,
        /// <summary>
        /// Revit UnitType.UT_HVAC_DuctSize
        /// </summary>
        UtHvacDuctSize = 16,
        /// <summary>
        /// Revit UnitType.UT_HVAC_CrossSection
        /// </summary>
        UtHvacCrossSection = 17,
        /// <summary>
        /// Revit UnitType.UT_HVAC_HeatGain
        /// </summary>
        UtHvacHeatGain = 18,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Current
        /// </summary>
        UtElectricalCurrent = 19,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Potential
        /// </summary>
        UtElectricalPotential = 20,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Frequency
        /// </summary>
        UtElectricalFrequency = 21,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Illuminance
        /// </summary>
        UtElectricalIlluminance = 22,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Luminous_Flux
        /// </summary>
        UtElectricalLuminousFlux = 23,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Power
        /// </summary>
        UtElectricalPower = 24,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Roughness
        /// </summary>
        UtHvacRoughness = 25,
        /// <summary>
        /// Revit UnitType.UT_Force
        /// </summary>
        UtForce = 26,
        /// <summary>
        /// Revit UnitType.UT_Linear_Force
        /// </summary>
        UtLinearForce = 27,
        /// <summary>
        /// Revit UnitType.UT_Area_Force
        /// </summary>
        UtAreaForce = 28,
        /// <summary>
        /// Revit UnitType.UT_Moment
        /// </summary>
        UtMoment = 29,
        /// <summary>
        /// Revit UnitType.UT_Force_Scale
        /// </summary>
        UtForceScale = 30,
        /// <summary>
        /// Revit UnitType.UT_Linear_Force_Scale
        /// </summary>
        UtLinearForceScale = 31,
        /// <summary>
        /// Revit UnitType.UT_Area_Force_Scale
        /// </summary>
        UtAreaForceScale = 32,
        /// <summary>
        /// Revit UnitType.UT_Moment_Scale
        /// </summary>
        UtMomentScale = 33,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Apparent_Power
        /// </summary>
        UtElectricalApparentPower = 34,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Power_Density
        /// </summary>
        UtElectricalPowerDensity = 35,
        /// <summary>
        /// Revit UnitType.UT_Piping_Density
        /// </summary>
        UtPipingDensity = 36,
        /// <summary>
        /// Revit UnitType.UT_Piping_Flow
        /// </summary>
        UtPipingFlow = 37,
        /// <summary>
        /// Revit UnitType.UT_Piping_Friction
        /// </summary>
        UtPipingFriction = 38,
        /// <summary>
        /// Revit UnitType.UT_Piping_Pressure
        /// </summary>
        UtPipingPressure = 39,
        /// <summary>
        /// Revit UnitType.UT_Piping_Temperature
        /// </summary>
        UtPipingTemperature = 40,
        /// <summary>
        /// Revit UnitType.UT_Piping_Velocity
        /// </summary>
        UtPipingVelocity = 41,
        /// <summary>
        /// Revit UnitType.UT_Piping_Viscosity
        /// </summary>
        UtPipingViscosity = 42,
        /// <summary>
        /// Revit UnitType.UT_Pipe_Size
        /// </summary>
        UtPipeSize = 43,
        /// <summary>
        /// Revit UnitType.UT_Piping_Roughness
        /// </summary>
        UtPipingRoughness = 44,
        /// <summary>
        /// Revit UnitType.UT_Stress
        /// </summary>
        UtStress = 45,
        /// <summary>
        /// Revit UnitType.UT_Unit_Weight
        /// </summary>
        UtUnitWeight = 46,
        /// <summary>
        /// Revit UnitType.UT_Thermal_Expansion
        /// </summary>
        UtThermalExpansion = 47,
        /// <summary>
        /// Revit UnitType.UT_Linear_Moment
        /// </summary>
        UtLinearMoment = 48,
        /// <summary>
        /// Revit UnitType.UT_Linear_Moment_Scale
        /// </summary>
        UtLinearMomentScale = 49,
        /// <summary>
        /// Revit UnitType.UT_Force_per_Length
        /// </summary>
        UtForcePerLength = 50,
        /// <summary>
        /// Revit UnitType.UT_Force_Length_per_Angle
        /// </summary>
        UtForceLengthPerAngle = 51,
        /// <summary>
        /// Revit UnitType.UT_Linear_Force_per_Length
        /// </summary>
        UtLinearForcePerLength = 52,
        /// <summary>
        /// Revit UnitType.UT_Linear_Force_Length_per_Angle
        /// </summary>
        UtLinearForceLengthPerAngle = 53,
        /// <summary>
        /// Revit UnitType.UT_Area_Force_per_Length
        /// </summary>
        UtAreaForcePerLength = 54,
        /// <summary>
        /// Revit UnitType.UT_Piping_Volume
        /// </summary>
        UtPipingVolume = 55,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Viscosity
        /// </summary>
        UtHvacViscosity = 56,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Coefficient_Of_Heat_Transfer
        /// </summary>
        UtHvacCoefficientOfHeatTransfer = 57,
        /// <summary>
        /// Revit UnitType.UT_HVAC_AIRFLOW_DENSITY
        /// </summary>
        UtHvacAirflowDensity = 58,
        /// <summary>
        /// Revit UnitType.UT_Slope
        /// </summary>
        UtSlope = 59,
        /// <summary>
        /// Revit UnitType.UT_HVAC_CoolingLoad
        /// </summary>
        UtHvacCoolingLoad = 60,
        /// <summary>
        /// Revit UnitType.UT_HVAC_CoolingLoadDividedByArea
        /// </summary>
        UtHvacCoolingLoadDividedByArea = 61,
        /// <summary>
        /// Revit UnitType.UT_HVAC_CoolingLoadDividedByVolume
        /// </summary>
        UtHvacCoolingLoadDividedByVolume = 62,
        /// <summary>
        /// Revit UnitType.UT_HVAC_HeatingLoad
        /// </summary>
        UtHvacHeatingLoad = 63,
        /// <summary>
        /// Revit UnitType.UT_HVAC_HeatingLoadDividedByArea
        /// </summary>
        UtHvacHeatingLoadDividedByArea = 64,
        /// <summary>
        /// Revit UnitType.UT_HVAC_HeatingLoadDividedByVolume
        /// </summary>
        UtHvacHeatingLoadDividedByVolume = 65,
        /// <summary>
        /// Revit UnitType.UT_HVAC_AirflowDividedByVolume
        /// </summary>
        UtHvacAirflowDividedByVolume = 66,
        /// <summary>
        /// Revit UnitType.UT_HVAC_AirflowDividedByCoolingLoad
        /// </summary>
        UtHvacAirflowDividedByCoolingLoad = 67,
        /// <summary>
        /// Revit UnitType.UT_HVAC_AreaDividedByCoolingLoad
        /// </summary>
        UtHvacAreaDividedByCoolingLoad = 68,
        /// <summary>
        /// Revit UnitType.UT_WireSize
        /// </summary>
        UtWireSize = 69,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Slope
        /// </summary>
        UtHvacSlope = 70,
        /// <summary>
        /// Revit UnitType.UT_Piping_Slope
        /// </summary>
        UtPipingSlope = 71,
        /// <summary>
        /// Revit UnitType.UT_Currency
        /// </summary>
        UtCurrency = 72,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Efficacy
        /// </summary>
        UtElectricalEfficacy = 73,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Wattage
        /// </summary>
        UtElectricalWattage = 74,
        /// <summary>
        /// Revit UnitType.UT_Color_Temperature
        /// </summary>
        UtColorTemperature = 75,
        /// <summary>
        /// Revit UnitType.UT_DecSheetLength
        /// </summary>
        UtDecSheetLength = 76,
        /// <summary>
        /// Revit UnitType.UT_Electrical_LuminousIntensity
        /// </summary>
        UtElectricalLuminousIntensity = 77,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Luminance
        /// </summary>
        UtElectricalLuminance = 78,
        /// <summary>
        /// Revit UnitType.UT_HVAC_AreaDividedByHeatingLoad
        /// </summary>
        UtHvacAreaDividedByHeatingLoad = 79,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Factor
        /// </summary>
        UtHvacFactor = 80,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Temperature
        /// </summary>
        UtElectricalTemperature = 81,
        /// <summary>
        /// Revit UnitType.UT_Electrical_CableTraySize
        /// </summary>
        UtElectricalCableTraySize = 82,
        /// <summary>
        /// Revit UnitType.UT_Electrical_ConduitSize
        /// </summary>
        UtElectricalConduitSize = 83,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Volume
        /// </summary>
        UtReinforcementVolume = 84,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Length
        /// </summary>
        UtReinforcementLength = 85,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Demand_Factor
        /// </summary>
        UtElectricalDemandFactor = 86,
        /// <summary>
        /// Revit UnitType.UT_HVAC_DuctInsulationThickness
        /// </summary>
        UtHvacDuctInsulationThickness = 87,
        /// <summary>
        /// Revit UnitType.UT_HVAC_DuctLiningThickness
        /// </summary>
        UtHvacDuctLiningThickness = 88,
        /// <summary>
        /// Revit UnitType.UT_Pipe_Insulation_Thickness.
        /// </summary>
        UtPipeInsulationThickness = 89,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Thermal_Resistance
        /// </summary>
        UtHvacThermalResistance = 90,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Thermal_Mass
        /// </summary>
        UtHvacThermalMass = 91,
        /// <summary>
        /// Revit UnitType.UT_Acceleration
        /// </summary>
        UtAcceleration = 92,
        /// <summary>
        /// Revit UnitType.UT_BarDiameter
        /// </summary>
        UtBarDiameter = 93,
        /// <summary>
        /// Revit UnitType.UT_Crack_Width
        /// </summary>
        UtCrackWidth = 94,
        /// <summary>
        /// Revit UnitType.UT_Displacement_Deflection
        /// </summary>
        UtDisplacementDeflection = 95,
        /// <summary>
        /// Revit UnitType.UT_Energy
        /// </summary>
        UtEnergy = 96,
        /// <summary>
        /// Revit UnitType.UT_StructuralFrequency
        /// </summary>
        UtStructuralFrequency = 97,
        /// <summary>
        /// Revit UnitType.UT_Mass
        /// </summary>
        UtMass = 98,
        /// <summary>
        /// Revit UnitType.UT_Mass_per_Unit_Length
        /// </summary>
        UtMassPerUnitLength = 99,
        /// <summary>
        /// Revit UnitType.UT_MomentOfInertia
        /// </summary>
        UtMomentOfInertia = 100,
        /// <summary>
        /// Revit UnitType.UT_Surface_Area
        /// </summary>
        UtSurfaceArea = 101,
        /// <summary>
        /// Revit UnitType.UT_Period
        /// </summary>
        UtPeriod = 102,
        /// <summary>
        /// Revit UnitType.UT_Pulsation
        /// </summary>
        UtPulsation = 103,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Area
        /// </summary>
        UtReinforcementArea = 104,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Area_per_Unit_Length
        /// </summary>
        UtReinforcementAreaPerUnitLength = 105,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Cover
        /// </summary>
        UtReinforcementCover = 106,
        /// <summary>
        /// Revit UnitType.UT_Reinforcement_Spacing
        /// </summary>
        UtReinforcementSpacing = 107,
        /// <summary>
        /// Revit UnitType.UT_Rotation
        /// </summary>
        UtRotation = 108,
        /// <summary>
        /// Revit UnitType.UT_Section_Area
        /// </summary>
        UtSectionArea = 109,
        /// <summary>
        /// Revit UnitType.UT_Section_Dimension
        /// </summary>
        UtSectionDimension = 110,
        /// <summary>
        /// Revit UnitType.UT_Section_Modulus
        /// </summary>
        UtSectionModulus = 111,
        /// <summary>
        /// Revit UnitType.UT_Section_Property
        /// </summary>
        UtSectionProperty = 112,
        /// <summary>
        /// Revit UnitType.UT_Structural_Velocity
        /// </summary>
        UtStructuralVelocity = 113,
        /// <summary>
        /// Revit UnitType.UT_Warping_Constant
        /// </summary>
        UtWarpingConstant = 114,
        /// <summary>
        /// Revit UnitType.UT_Weight
        /// </summary>
        UtWeight = 115,
        /// <summary>
        /// Revit UnitType.UT_Weight_per_Unit_Length
        /// </summary>
        UtWeightPerUnitLength = 116,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Thermal_Conductivity
        /// </summary>
        UtHvacThermalConductivity = 117,
        /// <summary>
        /// Revit UnitType.UT_HVAC_SpecificHeat
        /// </summary>
        UtHvacSpecificHeat = 118,
        /// <summary>
        /// Revit UnitType.UT_HVAC_SpecificHeatOfVaporization
        /// </summary>
        UtHvacSpecificHeatOfVaporization = 119,
        /// <summary>
        /// Revit UnitType.UT_HVAC_Permeability
        /// </summary>
        UtHvacPermeability = 120,
        /// <summary>
        /// Revit UnitType.UT_Electrical_Resistivity
        /// </summary>
        UtElectricalResistivity = 121,
        /// <summary>
        /// Revit UnitType.UT_Mass_Density
        /// </summary>
        UtMassDensity = 122,
        /// <summary>
        /// Revit UnitType.UT_Mass_per_Unit_Area
        /// </summary>
        UtMassPerUnitArea = 123,
        /// <summary>
        /// Revit UnitType.UT_Pipe_Dimension
        /// </summary>
        UtPipeDimension = 124,
        /// <summary>
        /// Revit UnitType.UT_Pipe_Mass
        /// </summary>
        UtPipeMass = 125,
        /// <summary>
        /// Revit UnitType.UT_Pipe_Mass_per_Unit_Length
        /// </summary>
        UtPipeMassPerUnitLength = 126,
        /// <summary>
        /// Revit UnitType.UT_HVAC_TemperatureDifference
        /// </summary>
        UtHvacTemperatureDifference = 127,
        /// <summary>
        /// Revit UnitType.UT_Piping_TemperatureDifference
        /// </summary>
        UtPipingTemperatureDifference = 128,
        /// <summary>
        /// Revit UnitType.UT_Electrical_TemperatureDifference
        /// </summary>
        UtElectricalTemperatureDifference = 129,
    }
}
