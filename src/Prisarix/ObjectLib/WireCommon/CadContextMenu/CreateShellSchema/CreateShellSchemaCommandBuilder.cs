/*
 * Supplies the context-menu entry for the shell schema command. Support accepts only a single
 * selected shell distribution, and GetContextMenuCommands wraps the injected command in one
 * MenuCommand with localized text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateShellSchema;

[CommandBuilder]
public sealed class CreateShellSchemaCommandBuilder : ICommandBuilder
{
    private readonly ICreateShellSchemaCadCommand _cadCommand;

    public CreateShellSchemaCommandBuilder(ICreateShellSchemaCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        _cadCommand = cadCommand;
    }

    public string Name => nameof(CreateShellSchemaCommandBuilder);

    /// <summary>
    /// Creates a new single-item list each call, with the header and description localized when
    /// called.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string menuHeader = WireCommonLocalizationDictionary.CreateShellSchemaMenuHeader.GetLocalizedString();
        string description = PlatformLocalizationDictionary.AcException_ErrMsgHeadTxt.GetLocalizedString();

        var command = new MenuCommand(_cadCommand, menuHeader, description);

        return new List<MenuCommand>
        {
            command
        };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        // Requires exactly one selected object that is a shell distribution, the same object the
        // command later reads as the first selected item.
        return objects.Count == 1 && objects.First() is IScsShellDistr;
    }
}
