/*
 * Adds an entry that swaps collector outputs to the context menu. Unlike the other builders,
 * Support accepts a selection of several objects as long as every one of them is an ICollector.
 * GetContextMenuCommands returns one MenuCommand bound to the injected reverse-outputs command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Extensions;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;
using static Prisarix.PlatformLocalizationDictionary;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.Guard;

namespace Prisarix.Heating.Nets.CadContextMenu.ReverseCollectorOutputs;

/// <summary>
/// Содержит список команд контекстного меню для коллектора, выполняющий разворот выводов.
/// </summary>
[CommandBuilder]
public sealed class ReverseCollectorOutputsCommandBuilder : ICommandBuilder
{
    private readonly IReverseCollectorOutputsCadCommand _cadCommand;

    /// <summary> Инициализирует класс.  </summary>
    public ReverseCollectorOutputsCommandBuilder(IReverseCollectorOutputsCadCommand cadCommand)
    {
        ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    /// <inheritdoc/>
    public string Name => nameof(ReverseCollectorOutputsCommandBuilder);

    /// <inheritdoc/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // One entry is returned no matter how many collectors are selected; the caption and the
        // standard-commands group come from localized dictionaries.
        var menuCommand = new MenuCommand(_cadCommand, ПоменятьМестамиВыводы.GetLocalizedString(),
            СтандартныеКоманды.GetLocalizedString());

        return new List<MenuCommand> { menuCommand };
    }

    /// <inheritdoc/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        ThrowIf.Argument.IsNull(objects);
        // The IsEmpty check is required because All returns true for an empty sequence. For
        // example, three collectors give true, two collectors plus a pipe give false, and an empty
        // selection gives false.
        return !objects.IsEmpty() && objects.All(o => o is ICollector);
    }
}
