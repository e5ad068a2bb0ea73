/*
 * Turns a smooth-pipes-case calculation device into its select-equipment node. ModelObjectType
 * names the handled type, and any other object yields null.
 */
using System;
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Creators;

internal class SmoothPipesCaseCalcDeviceSelectEquipmentCreator : IHeatingSelectEquipmentCreator
{
	public Type ModelObjectType => typeof(SmoothPipesCaseCalcDeviceModelObject);

	public IDeviceNode? GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject)
	{
		if (calcModelObject is not SmoothPipesCaseCalcDeviceModelObject modelObject)
		{
			return null;
		}

		return new HeatingSmoothPipeCaseSelectEquipment(modelObject);
	}
}
