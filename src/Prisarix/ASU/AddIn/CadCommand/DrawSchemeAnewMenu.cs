/*
 * Offers the redraw command in the context menu only when everything selected belongs to an
 * automation scheme sheet: sheet, line or symbol nodes.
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
public sealed class DrawSchemeAnewMenu : ICommandBuilder
{
    private readonly IDrawSchemeAnewCommand _command;

    public DrawSchemeAnewMenu(IDrawSchemeAnewCommand command)
    {
        Guard.ThrowIf.Argument.IsNull(command);

        _command = command;
    }

    public string Name => nameof(DrawSchemeAnewMenu);

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // The Count check is needed because All is true for an empty selection.
        return objects.Count > 0 && objects.All(item => item is SchemeSheetNode or SchemeLinesNode or SchemeSymbolNode);
    }

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> _)
    {
        // The entry does not depend on the selection; Support has already filtered it.
        return new[] { new MenuCommand(_command, AsuAddinLocalizationDictionary.ПостроитьСхемуЗаново.GetLocalizedString()) };
    }
}
