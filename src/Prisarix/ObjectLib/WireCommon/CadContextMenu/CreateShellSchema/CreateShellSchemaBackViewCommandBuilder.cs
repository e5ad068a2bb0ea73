/*
 * Supplies the context-menu entry for the back-view shell schema command. Support decides whether
 * the entry applies to the selection, and GetContextMenuCommands wraps the injected command in a
 * single MenuCommand with localized text.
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
public sealed class CreateShellSchemaBackViewCommandBuilder : ICommandBuilder
{
    private readonly ICreateShellSchemaBackViewCadCommand _cadCommand;

    public CreateShellSchemaBackViewCommandBuilder(ICreateShellSchemaBackViewCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        _cadCommand = cadCommand;
    }

    public string Name => nameof(CreateShellSchemaBackViewCommandBuilder);

    /// <summary>
    /// Builds a new one-item list on every call, and the header and description are localized at
    /// call time.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string menuHeader = WireCommonLocalizationDictionary.CreateShellSchemaBackViewMenuHeader.GetLocalizedString();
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
        // The selection must hold exactly one object, and it must be a shell distribution. This
        // matches the object the command itself takes from the first selected item when invoked.
        return objects.Count == 1 && objects.First() is IScsShellDistr;
    }
}
