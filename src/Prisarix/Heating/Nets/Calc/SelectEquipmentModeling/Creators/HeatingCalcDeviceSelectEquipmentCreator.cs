/*
 * Turns a radiator calculation device into a select-equipment node. ModelObjectType names the
 * handled type, and any other object, including null, yields null.
 */
using System;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Creators;

internal class HeatingCalcDeviceSelectEquipmentCreator : IHeatingSelectEquipmentCreator
{
	public Type ModelObjectType => typeof(RadiatorCalcDeviceModelObject);

	public IDeviceNode? GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject)
	{
		if (calcModelObject is not RadiatorCalcDeviceModelObject modelObject)
		{
			return null;
		}

		return new HeatingCalcDeviceSelectEquipment(modelObject);
	}
}
