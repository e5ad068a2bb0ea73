/*
 * Adds a context-menu entry that computes heating-device loads for the room contours the user has
 * selected. The builder offers the entry only when the selection is non-empty and every object in
 * it is an IRoomContour. It wraps the injected command in a single MenuCommand with localized text
 * and header. When the command runs, it reads the current selection again from ICadOpenService,
 * skips anything that is not a room contour, and asks each contour's IHeatingRoomExtension to
 * share its heat among the devices.
 */
using Prisarix.Acad;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using static Guard.ThrowIf;

namespace Prisarix.Heating.Nets.Calc.Extensions.CadContextMenu.CalcHeatForDevices
{
	/// <summary>
	/// Команда расчета тепловых нагрузок отопительных приборов в выбранных помещениях.
	/// Помещения выбираются на двг-виде
	/// </summary>
	[CadCommand]
	public sealed class CalcHeatForDevicesCadCommand : ICalcHeatForDevicesCadCommand
	{
		private readonly ICadOpenService _openService;

		public CalcHeatForDevicesCadCommand( ICadOpenService openService )
		{
			Argument.IsNull( openService, nameof(openService) );

			_openService = openService;
		}

		public string Group => "CONTEXT_MENU_COMMANDS";

		public string Name => "CALC_HEAT_FOR_DEVICES";

		public CadCommandTypeEnum Type => CadCommandTypeEnum.Cad;

		public void Invoke()
		{
			// The selection is fetched at invoke time rather than taken from the objects the menu
			// was built for, so what is selected when the command runs is what gets processed.
			var objects = _openService.GetSelectedAcadObjects();
			Variable.IsNull( objects, nameof(objects) );
			// OfType drops objects that are not room contours, so a mixed selection still
			// processes the rooms in it.
			foreach ( var roomContour in objects.OfType<IRoomContour>() )
			{
				var extension = roomContour.GetExtension<IHeatingRoomExtension>();
				// If GetExtension yields null for a contour, the null-conditional call skips that
				// contour without error.
				extension?.CalcHeatForHeatingDevices();
			}
		}
	}

	/// <summary>
	/// Добавляем команду в контекстное меню для дополнительных расчетов
	/// </summary>
	[CommandBuilder]
	public sealed class CalcHeatForDevicesCommandBuilder : ICommandBuilder
	{
		private readonly ICalcHeatForDevicesCadCommand _cadCommand;

		public CalcHeatForDevicesCommandBuilder( ICalcHeatForDevicesCadCommand cadCommand )
		{
			Argument.IsNull( cadCommand, nameof(cadCommand) );
			_cadCommand = cadCommand;
		}

		public string Name => nameof(CalcHeatForDevicesCommandBuilder);

		/// <summary>
		/// The objects argument is ignored because Support has already decided whether the menu
		/// applies; the result is always a list with exactly one command.
		/// </summary>
		public IEnumerable<MenuCommand> GetContextMenuCommands( ReadOnlyCollection<IAcadObject> objects )
		{
			var commandText = HtNetsLocalizationDictionary.ПосчитатьТепловыеНагрузкиПриборов
				.GetLocalizedString();
			var header = PlatformLocalizationDictionary.БольшеНе.GetLocalizedString();
			var command = new MenuCommand( _cadCommand, commandText, header );
			return new List<MenuCommand> { command };
		}

		public bool Support( ReadOnlyCollection<IAcadObject> objects )
		{
			Argument.IsNull( objects, nameof(objects) );
			// An empty selection is rejected explicitly because All returns true on an empty
			// sequence.
			return objects.IsEmpty() == false &&
			       objects.All( o => o is IRoomContour );
		}
	}
}
