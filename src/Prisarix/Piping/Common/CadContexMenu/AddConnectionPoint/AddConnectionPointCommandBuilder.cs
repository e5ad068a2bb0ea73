/*
 * Builds the context-menu item that adds a connection point to a twin standpipe. Support accepts
 * only a selection of exactly one twin standpipe. GetContextMenuCommands then wraps the injected
 * command in one localized menu item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.CadCommand;

namespace Prisarix.Piping.Common.CadContexMenu.AddConnectionPoint;

/// <summary>
/// Offers the add-connection-point item for a single selected twin standpipe.
/// </summary>
[CommandBuilder]
public sealed class AddConnectionPointCommandBuilder : ICommandBuilder
{
    private readonly IAddConnectionPointCadCommand _command;

    public AddConnectionPointCommandBuilder(IAddConnectionPointCadCommand command)
    {
        // A null command is rejected here, so every menu item built later wraps a real command.
        Guard.ThrowIf.Argument.IsNull(command);
        _command = command;
    }

    #region Implementation of INameable

    public string Name => "AddConnectionPointCommandBuilder";

    #endregion

    #region Implementation of ICommandBuilder

    /// <summary>
    /// The objects argument is not read: the method always returns exactly one item, so the
    /// selection rule lives only in Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string name = PipingCommonLocalizationDictionary.ДобавитьТочкуПодключения.GetLocalizedString();
        string group = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        // Each call creates a new MenuCommand, but every one of them shares the same injected
        // command instance.
        var command = new MenuCommand(_command, name, group);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // Exactly one twin standpipe must be selected; Invoke looks only at the first selected
        // object.
        return objects.Count == 1 && objects.First() is ITwinStandPipe;
    }

    #endregion
}
