/*
 * Offers the CutDownStandPipe command in a context menu when the selection is non-empty and made
 * only of ICuttableStandPipe objects. The item wraps the injected command with a fixed localized
 * name and group.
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

namespace Prisarix.Piping.Common.CadContexMenu.CutDownStandPipe;

[CommandBuilder]
public sealed class CutDownStandPipeCommandBuilder : ICommandBuilder
{
    private readonly ICutDownStandPipeCadCommand _cadCommand;

    public CutDownStandPipeCommandBuilder(ICutDownStandPipeCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => "CutDownStandPipeCommandBuilder";

    #endregion

    #region Implementation of ICommandBuilder

    /// <summary>
    /// Objects are not read here; Support does all the filtering.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string name = PipingCommonLocalizationDictionary.ПодрезатьСнизу.GetLocalizedString();
        string group = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, name, group);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A null collection throws. A mixed selection, such as two cuttable stand pipes and one
        // other object, gives false even though the command would simply skip the other object.
        Guard.ThrowIf.Argument.IsNull(objects);
        // All alone is true for an empty selection, so a selection is required too: with nothing
        // selected the item is not offered.
        return objects.Count > 0 && objects.All(o => o is ICuttableStandPipe);
    }

    #endregion
}
