/*
 * Extends a device node item with radiator and pipe names. For each of six choke positions, first
 * and second on the left, right and bottom, it adds a name and a boolean flag.
 */
namespace Prisarix.Heating.Nets.HtDeviceNodes;

public interface IHtRadiatorNodeItem : IHtDeviceNodeItemBase
{
	string FirstLeftChoke { get; }

	string FirstRightChoke { get; }

	string RadiatorName { get; }

	string PipeName { get; }
	bool IsFirstLeftChoke { get; }

	string SecondLeftChoke { get; }

	bool IsSecondLeftChoke { get; }

	bool IsFirstRightChoke { get; }

	string SecondRightChoke { get; }

	bool IsSecondRightChoke { get; }
	string FirstBottomChoke { get; }
	bool IsFirstBottomChoke { get; }
	string SecondBottomChoke { get; }
	bool IsSecondBottomChoke { get; }
}
