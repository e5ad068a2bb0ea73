/*
 * Offers the direct stand connection in a device's context menu. Support decides whether the entry
 * appears, and GetContextMenuCommands then yields one MenuCommand bound to the injected command.
 * Choosing the entry runs that command's Invoke on the current selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Heating.Nets.Radiators;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.ConnectToStandDirectly;

/// <summary>
/// Содержит список команд контекстного меню прибора,
/// подключающего прибор на схеме к стояку напрямую.
/// </summary>
[CommandBuilder]
public sealed class ConnectToStandDirectlyCommandBuilder : ICommandBuilder
{
    /// <summary>
    /// The command that the menu entry runs.
    /// </summary>
    private readonly IConnectToStandDirectlyCadCommand _cadCommand;

    /// <summary> Инициализирует класс.  </summary>
    public ConnectToStandDirectlyCommandBuilder(IConnectToStandDirectlyCadCommand cadCommand)
    {
        ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    /// <inheritdoc/>
    public string Name => nameof(ConnectToStandDirectlyCommandBuilder);

    /// <inheritdoc/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The selection is not inspected here; the caption and the group both come from localized
        // dictionaries, and the group is the shared standard-commands one.
        var menuCommand = new MenuCommand(_cadCommand, ПодключитьКСтояку_ПоПрямой.GetLocalizedString(),
            СтандартныеКоманды.GetLocalizedString());

        return new List<MenuCommand> { menuCommand };
    }

    /// <inheritdoc/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        ThrowIf.Argument.IsNull(objects);
        // True only for exactly one selected object that implements IHeatingReDrawableDevice. The
        // Count check short-circuits before First, so an empty collection returns false instead of
        // throwing, and two selected devices also give false.
        return objects.Count == 1 && objects.First() is IHeatingReDrawableDevice;
    }
}
