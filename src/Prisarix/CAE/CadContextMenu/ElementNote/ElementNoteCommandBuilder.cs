/*
 * Supplies the element note context-menu entry. Support delegates to a new
 * ComplexElementsCommandsSupportChecker, and GetContextMenuCommands wraps the injected command
 * with its localized caption.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Extensions;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ElementNote;

[CommandBuilder]
public sealed class ElementNoteCommandBuilder : ICommandBuilder
{
	private readonly IElementNoteCadCommand _cadCommand;

	public ElementNoteCommandBuilder(IElementNoteCadCommand cadCommand)
	{
		ThrowIf.Argument.IsNull(cadCommand);
		_cadCommand = cadCommand;
	}

	#region Implementation of INameable

	public string Name => nameof(ElementNoteCommandBuilder);

	#endregion

	#region Implementation of ICommandBuilder

	/// <summary>
	/// The objects argument is not read; the list always holds this one entry.
	/// </summary>
	public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
	{
		var text = PlatformLocalizationDictionary.Примечание.GetLocalizedString();
		MenuCommand menuCommand = new(_cadCommand, text);
		return new List<MenuCommand>(1) { menuCommand };
	}

	public bool Support(ReadOnlyCollection<IAcadObject> objects)
	{
		// The properties builder uses the same checker, so both entries accept the same
		// selections.
		ComplexElementsCommandsSupportChecker checker = new();
		return checker.Support(objects);
	}

	#endregion
}
