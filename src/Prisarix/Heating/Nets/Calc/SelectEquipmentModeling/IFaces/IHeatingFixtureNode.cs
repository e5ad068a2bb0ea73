/*
 * Adds a calculated diameter and an auto-select flag to a device node used in equipment selection.
 */
using Prisarix.Piping.Common.SelectEquipment;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.IFaces;

public interface IHeatingFixtureNode : IDeviceNode, IDeviceNodeParams
{
	double CalculatedDiameter { get; }

	bool AutoSelect { get; }
}
