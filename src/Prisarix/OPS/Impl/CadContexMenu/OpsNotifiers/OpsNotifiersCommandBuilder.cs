/*
 * Offers one context-menu item that runs the injected notifier-monitoring command. Support decides
 * whether the item is shown, and only a non-empty selection made entirely of notifiers qualifies;
 * GetContextMenuCommands then returns that single item without inspecting the objects.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Impl.TreeFloatingPpServices;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.OPS.Impl.CadContexMenu.OpsNotifiers;

[CommandBuilder]
public sealed class OpsNotifiersCommandBuilder : ICommandBuilder
{
    private readonly IOpsNotifiersCadCommand _cadCommand;

    public OpsNotifiersCommandBuilder(IOpsNotifiersCadCommand cadCommand)
    {
        cadCommand.NotNull();

        _cadCommand = cadCommand;
    }
    public string Name => "OpsNotifiersCommandBuilder";

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var name = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.МониторингИзвещателей);
        var category = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.ПрочиеКоманды);
        // The objects argument is not read here; one item is built for any selection that Support
        // has accepted.
        return new List<MenuCommand> { new (_cadCommand, name, category) };
    }

    /// <summary>
    /// For example, a notifier selected together with any other object gives false, so the item is
    /// hidden for mixed selections.
    /// </summary>
    public bool Support(ReadOnlyCollection<IAcadObject> objects) 
    {
        objects.NotNull();

        // An empty selection gives false on purpose, since All would otherwise be true for no
        // objects.
        return objects.IsEmpty()
            ? false
            : objects.All(o => o is IOpsNotifier);
    }

}
