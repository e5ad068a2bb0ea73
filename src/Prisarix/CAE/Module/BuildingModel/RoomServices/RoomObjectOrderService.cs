using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel.RoomServices;

/// <summary>
/// The order of the objects in their rooms: the user picks objects one after another, each gets its index in the room
/// in that order (<see cref="IRoomSlave.RoomIndex"/>), and the room's objects are sorted by it when they are numbered.
/// </summary>
[Component]
public sealed class RoomObjectOrderService : IRoomObjectOrderService
{
	private readonly IAcadHighlightManager _highlightManager;
	private readonly IScaledSelectionService _scaledSelectionService;
	private readonly IAcadNetFactory _netFactory;

	public RoomObjectOrderService(IAcadHighlightManager highlightManager, IScaledSelectionService scaledSelectionService, IAcadNetFactory netFactory)
	{
		Guard.ThrowIf.Argument.IsNull(highlightManager, nameof(highlightManager));
		Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
		Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));

		_highlightManager = highlightManager;
		_scaledSelectionService = scaledSelectionService;
		_netFactory = netFactory;
	}

	/// <summary>
	/// Numbers the room objects the user picks, from 1 in the order picked; other picked objects take no number.
	/// Nothing picked changes nothing.
	/// </summary>
	public void SelectOrderByUser()
	{
		_highlightManager.UnhighlightObjects();
		GlobalId[] picked = _scaledSelectionService.SelectWoSet("\n" + CaeProjectLocalizationDictionary.УкажитеПоследовательностьОбъектов.GetLocalizedString());
		if (picked == null)
		{
			return;
		}

		IAcadNet net = _netFactory.NewNet();
		var roomIndex = 1;
		foreach (GlobalId id in picked)
		{
			if (net.OpenObject(id) is IRoomSlave roomSlave)
			{
				roomSlave.RoomIndex = roomIndex++;
				roomSlave.SaveMe();
			}
		}
	}

	/// <summary>
	/// Puts the objects with an index in the room (above 0) first, by that index; the others keep their order after them.
	/// </summary>
	public void SortRoomObjects<T>(List<T> roomObjects)
	{
		Guard.ThrowIf.Argument.IsNull(roomObjects, nameof(roomObjects));

		List<T> sorted = roomObjects.OrderBy(o => o is IRoomSlave { RoomIndex: > 0 } slave ? slave.RoomIndex : int.MaxValue).ToList();
		roomObjects.Clear();
		roomObjects.AddRange(sorted);
	}
}
