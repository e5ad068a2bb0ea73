/*
 * Holds settable flags for eight choke positions: first and second on the bottom, left, right and
 * top. Unlike the radiator node item, it includes the top positions.
 */
namespace Prisarix.Heating.Nets.HtDeviceNodes;

public interface IHtRadiatorRecord
{
	bool IsFirstBottomChoke { get; set; }

	bool IsFirstLeftChoke { get; set; }

	bool IsFirstRightChoke { get; set; }

	bool IsSecondBottomChoke { get; set; }

	bool IsSecondLeftChoke { get; set; }

	bool IsSecondRightChoke { get; set; }

	bool IsFirstTopChoke { get; set; }
	bool IsSecondTopChoke { get; set; }
}
