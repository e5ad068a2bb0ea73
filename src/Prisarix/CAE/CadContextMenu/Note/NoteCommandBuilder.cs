/*
 * Contributes a single localized note item to the context menu. NoteCommandSupportChecker shows it
 * only for a selection of exactly one IAcadNode whose WiseObjectType is EQUIPMENT, NOTATION, ROOM
 * or FRAG_3D.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.Note
{
	[CommandBuilder]
	public sealed class NoteCommandBuilder : ICommandBuilder, INameable
	{
		public NoteCommandBuilder(INoteCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			
			_cadCommand = cadCommand;
		}

		private readonly INoteCadCommand _cadCommand;

		public string Name => nameof(NoteCommandBuilder);
			
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			string header = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.Заметка);
			var command = new MenuCommand(_cadCommand, header);

			return new List<MenuCommand>{command};
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var support = new NoteCommandSupportChecker();

			return support.Support(objects);
		}
	}

	public sealed class NoteCommandSupportChecker
	{
		/// <summary>
		/// A new list is built each time this property is read, and Contains searches its four
		/// entries one by one.
		/// </summary>
		private List<WiseObjectType> SupportedTypes => new()
		{
			WiseObjectType.EQUIPMENT,
			WiseObjectType.NOTATION,
			WiseObjectType.ROOM,
			WiseObjectType.FRAG_3D
		};

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			if( objects.Count != 1 )
			{
				return false;
			}

			// A single selected object that is not an IAcadNode yields false before its type is
			// examined.
			if( objects.First() is not IAcadNode acadObject )
			{
				return false;
			}

			// Any other WiseObjectType yields false, even when the object is a node.
			return SupportedTypes.Contains(acadObject.WiseObjectType);
		}
	}
}
