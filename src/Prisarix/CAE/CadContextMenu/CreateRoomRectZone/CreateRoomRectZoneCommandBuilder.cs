/*
 * Builds the context-menu entry for the room-zone editor command: GetContextMenuCommands wraps the
 * injected CAD command in one localized MenuCommand, and Support passes the selection to
 * CreateRoomRectZoneCommandSupportChecker, which accepts exactly one room contour.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Guard;

namespace Prisarix.CAE.CadContextMenu.CreateRoomRectZone;

/// <summary>
/// Adds the "split room" item to the context menu.
/// </summary>
[CommandBuilder]
public sealed class CreateRoomRectZoneCommandBuilder : ICommandBuilder
{
	private readonly ICreateRoomRectZoneCadCommand _cadCommand;

	public CreateRoomRectZoneCommandBuilder(ICreateRoomRectZoneCadCommand cadCommand)
	{
		ThrowIf.Argument.IsNull(cadCommand);
		_cadCommand = cadCommand;
	}

	#region Implementation of INameable

	public string Name => nameof(CreateRoomRectZoneCommandBuilder);

	#endregion

	#region Implementation of ICommandBuilder

	/// <summary>
	/// The objects argument is never read; one item is returned for any selection, and filtering is
	/// left to Support.
	/// </summary>
	public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
	{
		var text = CaeProjectLocalizationDictionary.РазбитьПомещение.GetLocalizedString();
		MenuCommand menuCommand = new(_cadCommand, text);
		return new List<MenuCommand>(1) { menuCommand };
	}

	public bool Support(ReadOnlyCollection<IAcadObject> objects)
	{
		// The checker has no fields, so creating one per call shares no state between calls.
		CreateRoomRectZoneCommandSupportChecker checker = new();
		return checker.Support(objects);
	}
	#endregion
}
