/*
 * Contributes one context-menu item that runs the injected element spec note command under a
 * localized header. Whether the item appears is decided by ComplexElementsCommandsSupportChecker.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.ElementSpecNote
{
	[CommandBuilder]
	public sealed class ElementSpecNoteCommandBuilder : ICommandBuilder, INameable
	{
		public ElementSpecNoteCommandBuilder(IElementSpecNoteCadCommand cadCommand)
		{
			Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
			
			_cadCommand = cadCommand;
		}

		private readonly IElementSpecNoteCadCommand _cadCommand;

		public string Name => nameof(ElementSpecNoteCommandBuilder);

		/// <summary>
		/// The objects argument is not used. Every call returns a list with exactly one item built
		/// from the same command.
		/// </summary>
		public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
		{
			string header = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ЭлеметКартограммыИлиДиаграммы);
			var command = new MenuCommand(_cadCommand, header);

			return new List<MenuCommand>{command};
		}

		public bool Support(ReadOnlyCollection<IAcadObject> objects)
		{
			var support = new ComplexElementsCommandsSupportChecker();

			return support.Support(objects);
		}
	}
}
