/*
 * Provides a shared base for context-menu builders that each expose one room-import command under
 * a fixed label. Four sealed builders each bind a specific import command interface to its own
 * localized label and menu name. Each label is resolved in the call to the base constructor, so it
 * reflects the localization active when the builder is created. Every builder shows its item only
 * when exactly one object is selected and that object is an IBuildingModelFloorContour, as decided
 * by ImportRoomsSupportChecker.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.CadCommand.Commands.ImportRooms;
using Prisarix.CAE.CadCommand.Commands.ImportRooms.Interfaces;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.ImportRoomsCommand
{
	/// <summary>
	/// Subclasses supply only the command, the label and Name. The support check and the building
	/// of the menu item are shared here.
	/// </summary>
	public abstract class ImportRoomsContextMenuCommand : ICommandBuilder, INameable
	{
		private readonly IImportRoomsCommand _importRoomsPipeCommand;
		private readonly string _label;

		protected ImportRoomsContextMenuCommand(IImportRoomsCommand importRoomsPipeCommand,
												string label)
		{
			Guard.ThrowIf.Argument.IsNull(importRoomsPipeCommand, nameof(importRoomsPipeCommand));
			// A null label is rejected, but an empty label is accepted and shown as it is.
			Guard.ThrowIf.Argument.IsNull(label, nameof(label));
			
			_importRoomsPipeCommand = importRoomsPipeCommand;
			_label = label;
		}

		public abstract string Name { get; }

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var support = new ImportRoomsSupportChecker();

			return support.Support(objects);
		}

		/// <summary>
		/// The objects argument is not used. The menu always holds exactly one item, made from the
		/// stored command and label.
		/// </summary>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			var command = new MenuCommand(_importRoomsPipeCommand, _label);
			
			return new List<MenuCommand>{command};
		}
	}

	[CommandBuilder]
	public sealed class ImportRoomsFromEvosContextMenuCommand : ImportRoomsContextMenuCommand, IImportRoomsFromEvosContextMenuCommand
	{
		/// <summary>
		/// The label is computed once per builder instance, while the base constructor call is
		/// evaluated.
		/// </summary>
		public ImportRoomsFromEvosContextMenuCommand(IImportRoomsFromEvosCommand importRoomsFromEvosCommand) :
			base(importRoomsFromEvosCommand, LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ЗамыкатьПомещенияИзКонтуровEVOS))
		{
		}
	
		public override string Name => "ImportRoomsFromEvosCommand";
	}
	
	[CommandBuilder]
	public sealed class ImportFloorFromIfcContextMenuCommand : ImportRoomsContextMenuCommand, IImportFloorFromIfcContextMenuCommand
	{
		public ImportFloorFromIfcContextMenuCommand(IImportRoomsFromIfcCommand importRoomsFromIfcCommand) :
			base(importRoomsFromIfcCommand, LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ЗамыкатьПомещенияИзIFCФайла))
		{
		}
	
		public override string Name => nameof(ImportRoomsFromIfcCommand);
	}
	
	[CommandBuilder]
	public sealed class ImportRoomsFromRevitContextMenuCommand : ImportRoomsContextMenuCommand, IImportRoomsFromRevitContextMenuCommand
	{
		public ImportRoomsFromRevitContextMenuCommand(IImportRoomsFromRevitCommand importRoomsFromRevitCommand) :
			base(importRoomsFromRevitCommand, LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ЗамыкатьПомещенияИзRevit))
		{
		}
	
		public override string Name => nameof(ImportRoomsFromRevitCommand);
	}
	
	[CommandBuilder]
	public sealed class ImportRoomsFromRevitPipeContextMenuCommand : ImportRoomsContextMenuCommand, IImportRoomsFromRevitPipeContextMenuCommand
	{
		public ImportRoomsFromRevitPipeContextMenuCommand(IImportRoomsFromRevitPipeCommand importRoomsFromRevitPipeCommand) :
			base(importRoomsFromRevitPipeCommand, LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ЗамыкатьПомещенияИзRevitТрубой))
		{
		}
	
		public override string Name => nameof(IImportRoomsFromRevitPipeCommand);
	}

	public sealed class ImportRoomsSupportChecker
	{
		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			// Zero objects and several objects both yield false; for example, a selection of two
			// floor contours is rejected.
			if( objects.Count != 1 )
			{
				return false;
			}

			return objects[0] is IBuildingModelFloorContour;
		}
	}
}
