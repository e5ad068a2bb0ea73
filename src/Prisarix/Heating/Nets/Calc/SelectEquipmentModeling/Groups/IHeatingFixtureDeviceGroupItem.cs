/*
 * Gives a fixture group item read access to its fixture node.
 */
using Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.IFaces;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups;

public interface IHeatingFixtureDeviceGroupItem
{
	IHeatingFixtureNode Fixture { get; }
}
