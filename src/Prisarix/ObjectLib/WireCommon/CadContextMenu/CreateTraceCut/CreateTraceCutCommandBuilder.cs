/*
 * Supplies the context-menu entry for the trace cut command. Support hands the selection test to a
 * new CreateTraceCutCommandSupportChecker, and GetContextMenuCommands wraps the injected command
 * in one MenuCommand with localized text.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel;
using Prisarix.Platform.Localization;
using IAcadObject = Prisarix.Acad.IAcadObject;

namespace Prisarix.ObjectLib.WireCommon.CadContextMenu.CreateTraceCut;

[CommandBuilder]
public sealed class CreateTraceCutCommandBuilder : ICommandBuilder
{
    private readonly ICreateTraceCutCadCommand _cadCommand;
    public CreateTraceCutCommandBuilder(ICreateTraceCutCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        _cadCommand = cadCommand;
    }
    public string Name => nameof(CreateTraceCutCommandBuilder);
    /// <summary>
    /// Builds a new single-item list on each call, localizing the header and description when
    /// called.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {

        string menuHeader = WireCommonLocalizationDictionary.CreateTraceCutMenuHeader.GetLocalizedString();
        string description = PlatformLocalizationDictionary.AcException_ErrMsgHeadTxt.GetLocalizedString();

        var command = new MenuCommand(_cadCommand, menuHeader, description);

        return new List<MenuCommand>
        {
            command
        };
    }

    /// <summary>
    /// A new checker is created on each call; it has no fields. A null collection throws inside the
    /// checker's guard, not here.
    /// </summary>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        var checker = new CreateTraceCutCommandSupportChecker();
        return checker.Support(objects);
    }
}
