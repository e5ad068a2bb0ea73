/*
 * Supplies the properties context-menu entry and shares ComplexElementsCommandsSupportChecker with
 * the note builder, so both entries accept the same selections.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ElementProperties;

[CommandBuilder]
public sealed class ElementPropertiesCommandBuilder : ICommandBuilder
{
	private readonly IElementPropertiesCadCommand _cadCommand;

	public ElementPropertiesCommandBuilder(IElementPropertiesCadCommand cadCommand)
	{
		ThrowIf.Argument.IsNull(cadCommand);
		_cadCommand = cadCommand;
	}

	#region Implementation of ICommandBuilder

	public string Name => nameof(ElementPropertiesCommandBuilder);

	/// <summary>
	/// Returns one entry with the localized caption whatever objects are passed.
	/// </summary>
	public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
	{
		var text = PlatformLocalizationDictionary.Свойства.GetLocalizedString();
		MenuCommand menuCommand = new(_cadCommand, text);
		return new List<MenuCommand>(1) { menuCommand };
	}

	public bool Support(ReadOnlyCollection<IAcadObject> objects)
	{
		// A fresh checker per call holds no state between calls.
		ComplexElementsCommandsSupportChecker checker = new();
		return checker.Support(objects);
	}
    #endregion
}
