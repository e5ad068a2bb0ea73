/*
 * Adds a parameters entry to the context menu of a single heating device or trace. Support filters
 * the selection, and GetContextMenuCommands returns one MenuCommand bound to the injected
 * pipe-settings command. Choosing the entry runs that command on the current selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using static Prisarix.Piping.Common.Localization.PipingCommonLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.PipeSettings;

/// <summary>
/// Содержит список команд контекстного меню трубы, открывающий диалог с параметрами трассы.
/// </summary>
[CommandBuilder]
public sealed class PipeSettingsCommandBuilder : ICommandBuilder
{
    private readonly IPipeSettingsCadCommand _cadCommand;

    /// <summary> Инициализирует класс.  </summary>
    public PipeSettingsCommandBuilder(IPipeSettingsCadCommand cadCommand)
    {
        ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    /// <inheritdoc/>
    public string Name => nameof(PipeSettingsCommandBuilder);

    /// <inheritdoc/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The caption is the Параметры entry from the piping-common dictionary and the group is
        // standard commands; the objects argument is not used.
        var menuCommand = new MenuCommand(_cadCommand, Параметры.GetLocalizedString(),
            СтандартныеКоманды.GetLocalizedString());

        return new List<MenuCommand> { menuCommand };
    }

    /// <inheritdoc/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        ThrowIf.Argument.IsNull(objects);
        // Empty selections and multi-selections are rejected here, so First below always has an
        // element to return.
        if (objects.Count != 1)
            return false;
        var obj = objects.First();
        // Only an IHeatingReDrawableDevice or an ITbTrace is accepted; any other single object
        // gives false.
        return obj is IHeatingReDrawableDevice or ITbTrace;
    }
}
