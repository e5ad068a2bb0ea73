/*
 * Builds the context-menu entry that triggers the embed-sockets-in-canal command. Support passes
 * the decision on whether the entry applies to the shared
 * EmbedObjectsInCanalCommandSupportChecker. GetContextMenuCommands then returns a single
 * MenuCommand that wraps the injected command, with a localized title and category.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.SCS.CadContextMenu.EmbedWorkPlacesInCanal;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.EmbedSocketsInCanal;

[CommandBuilder]
public sealed class EmbedSocketsInCanalCommandBuilder : ICommandBuilder
{
    private readonly IEmbedSocketsInCanalCadCommand _cadCommand;

    public EmbedSocketsInCanalCommandBuilder(IEmbedSocketsInCanalCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    public string Name => nameof(EmbedSocketsInCanalCommandBuilder);

    /// <summary>
    /// The objects argument is not consulted, so the same one-entry list comes back for any
    /// selection, and filtering is left to Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var category = PlatformLocalizationDictionary.Category_Actions.GetLocalizedString();
        var title = WireCommonLocalizationDictionary.Title_EmbedSocketsInCanal.GetLocalizedString();
        var wpInCanalCommand = new MenuCommand(_cadCommand, title, category);
        return new List<MenuCommand> { wpInCanalCommand };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        return new EmbedObjectsInCanalCommandSupportChecker().Support(objects);
    }
}
