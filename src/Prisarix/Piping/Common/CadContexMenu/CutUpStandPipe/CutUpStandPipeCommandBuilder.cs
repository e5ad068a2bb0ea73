/*
 * Offers the CutUpStandPipe command in a context menu when the selection is non-empty and every
 * object is an ICuttableStandPipe. The item wraps the injected command and always has the same
 * localized name and group.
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

namespace Prisarix.Piping.Common.CadContexMenu.CutUpStandPipe;

[CommandBuilder]
public sealed class CutUpStandPipeCommandBuilder : ICommandBuilder
{
    private readonly ICutUpStandPipeCadCommand _cadCommand;

    public CutUpStandPipeCommandBuilder(ICutUpStandPipeCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => "CutUpStandPipeCommandBuilder";

    #endregion

    #region Implementation of ICommandBuilder

    /// <summary>
    /// Objects are not read here; the filtering lives entirely in Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string name = PipingCommonLocalizationDictionary.ПодрезатьСверху.GetLocalizedString();
        string group = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, name, group);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A null collection throws. One non-cuttable object among cuttable ones makes the whole
        // selection unsupported, although the command would only skip it.
        Guard.ThrowIf.Argument.IsNull(objects);
        // All alone is true for an empty selection, so a selection is required too: with nothing
        // selected the item is not offered.
        return objects.Count > 0 && objects.All(o => o is ICuttableStandPipe);
    }

    #endregion
}
