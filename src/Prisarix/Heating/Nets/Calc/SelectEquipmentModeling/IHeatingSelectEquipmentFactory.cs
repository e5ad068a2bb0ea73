/*
 * Declares the single entry point that builds an equipment selection node from a calculation model
 * object.
 */
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling;

internal interface IHeatingSelectEquipmentFactory
{
	IDeviceNode GenerateSelectEquipment(IHeatingCalcModelObject calcModelObject);
}
