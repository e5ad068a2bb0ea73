/*
 * Declares the generation of a device node item and of a name for a redrawable heating device.
 */
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.HtDeviceNodes;

internal interface IHtDeviceNodeGenerator
{
	HtDeviceNodeItemBase GenerateHtDeviceNode();

	string GenerateName(HeatingReDrawableDevice device);
}
