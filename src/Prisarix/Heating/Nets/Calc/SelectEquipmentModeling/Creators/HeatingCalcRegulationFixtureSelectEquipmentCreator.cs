/*
 * Turns a regulating fixture calculation object into its own select-equipment node. The class it
 * tests for is sealed, so only that exact type matches, and anything else yields null.
 */
using System;
using Prisarix.Heating.Nets.Calc.Modeling;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Creators;

internal class HeatingCalcRegulationFixtureSelectEquipmentCreator : IHeatingSelectEquipmentCreator
{
	public Type ModelObjectType => typeof(HeatingCalcRegulationFixtureModelObject);

	public IDeviceNode? GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject)
	{
		if (calcModelObject is not HeatingCalcRegulationFixtureModelObject modelObject)
		{
			return null;
		}

		return new HeatingCalcRegulationFixtureSelectEquipment(modelObject);
	}
}
