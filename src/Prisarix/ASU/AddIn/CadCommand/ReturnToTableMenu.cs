/*
 * Offers the return-to-table command only when the selection is made up of scheme symbol nodes
 * alone and at least one of the picked symbols has been moved.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.CadCommand;

[CommandBuilder]
public sealed class ReturnToTableMenu : ICommandBuilder
{
    private readonly IReturnToTableCommand _command;
    private readonly ISchemeSheetObjects _objects;

    public ReturnToTableMenu(IReturnToTableCommand command, ISchemeSheetObjects objects)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(objects);

        _command = command;
        _objects = objects;
    }

    public string Name => nameof(ReturnToTableMenu);

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // The Count check is needed because All is true for an empty list; the Moved test keeps
        // the entry hidden when nothing needs to go back.
        return objects.Count > 0 && objects.All(item => item is SchemeSymbolNode) && _objects.Picked(objects).Any(symbol => symbol.Moved);
    }

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> _)
    {
        return new[] { new MenuCommand(_command, AsuAddinLocalizationDictionary.ВернутьВПодвал.GetLocalizedString()) };
    }
}
