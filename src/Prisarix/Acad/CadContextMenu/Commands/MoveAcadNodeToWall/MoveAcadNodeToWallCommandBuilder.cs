/*
 * Menu builder for the move-to-wall command; it binds the injected command to a localized label
 * and the shared help text. It leaves visibility to MoveAcadNodeToWallCommandSupportChecker, which
 * accepts only non-empty selections of opening nodes that do not start with a building-model DWG
 * view. The command reads the selection again when invoked and moves every object in it.
 */
using Prisarix.Acad.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prisarix.Acad.CadContextMenu.Commands.MoveAcadNodeToWall;

[CommandBuilder]
public sealed class MoveAcadNodeToWallCommandBuilder : ICommandBuilder
{
    #region Fields

    private readonly IMoveAcadNodeToWallCadCommand _cadCommand;

    #endregion

    public MoveAcadNodeToWallCommandBuilder(
        IMoveAcadNodeToWallCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => nameof(MoveAcadNodeToWallCommandBuilder);

    #endregion

    #region Implementation of IContextMenuCommandBuilder

    /// <summary>
    /// Always exactly one menu entry, whatever the selection holds.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The label comes from the toolware dictionary, while the help text comes from the
        // platform dictionary.
        var label = CadToolwareLocalizationDictionary.Передвинуть_к_Стене.GetLocalizedString();
        var help = PlatformLocalizationDictionary.Применить_Команду.GetLocalizedString();

        var command = new MenuCommand(_cadCommand, label, help);
        return new List<MenuCommand> { command };
    }

    /// <summary>
    /// A new checker is created per call; it keeps no state between calls.
    /// </summary>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        var checker = new MoveAcadNodeToWallCommandSupportChecker();
        return checker.Support(objects);
    }

    #endregion
}
