/*
 * Describes a device node item: database and project names, a count, bypass text with its flag,
 * and the list of heating devices it holds.
 */
using System.Collections.Generic;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.HtDeviceNodes;

public interface IHtDeviceNodeItemBase
{
	string DbName { get; }
	string ProjectName { get; }

	int Count { get; }

	string Bypass { get; }

	bool IsBypass { get; }
	List<HeatingReDrawableDevice> HtDevices { get; }
}
