/*
 * Declares a per-type creator. It states which model object type it handles and builds an
 * equipment selection node from a calculation model object.
 */
using System;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling;

internal interface IHeatingSelectEquipmentCreator
{
	Type ModelObjectType { get; }

	IDeviceNode GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject);
}
