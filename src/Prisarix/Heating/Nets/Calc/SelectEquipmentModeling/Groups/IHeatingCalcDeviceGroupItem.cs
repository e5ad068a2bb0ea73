/*
 * Gives a device group item read access to its real radiator.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;

public interface IHeatingCalcDeviceGroupItem
{
	IRadiator RealDevice { get; }
}
