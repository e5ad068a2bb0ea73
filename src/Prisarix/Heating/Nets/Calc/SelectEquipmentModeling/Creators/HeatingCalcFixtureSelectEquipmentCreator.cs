/*
 * Turns a fixture calculation object into a select-equipment node, and returns null for other
 * objects. The type test also matches HeatingCalcRegulationFixtureModelObject, which derives from
 * HeatingCalcFixtureModelObject.
 */
using System;
using Prisarix.Heating.Nets.Calc.Modeling;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Creators;

internal sealed class HeatingCalcFixtureSelectEquipmentCreator : IHeatingSelectEquipmentCreator
{
	public Type ModelObjectType => typeof(HeatingCalcFixtureModelObject);

	public IDeviceNode? GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject)
	{
		if (calcModelObject is not HeatingCalcFixtureModelObject modelObject)
		{
			return null;
		}

		return new HeatingCalcFixtureSelectEquipment(modelObject);
	}
}
