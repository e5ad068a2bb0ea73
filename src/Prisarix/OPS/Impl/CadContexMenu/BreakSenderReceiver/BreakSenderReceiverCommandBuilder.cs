/*
 * Offers the break-connection context-menu entry for the command above. Support accepts a
 * selection only when it is non-empty and every object is a linear, two-block optoelectronic
 * active or two-block radio complex. GetContextMenuCommands then wraps the injected command in one
 * localized menu item under the device group.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prisarix.OPS.Impl.CadContexMenu.BreakSenderReceiver;

[CommandBuilder]
public sealed class BreakSenderReceiverCommandBuilder : ICommandBuilder
{
    private readonly IBreakSenderReceiverCadCommand _cadCommand;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="cadCommand">Команда</param>
    public BreakSenderReceiverCommandBuilder(IBreakSenderReceiverCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

        _cadCommand = cadCommand;
    }

    /// <inheritdoc/>
    public string Name => nameof(BreakSenderReceiverCommandBuilder);

    /// <summary>
    /// The objects argument is not read here. The method always returns a one-item list and relies
    /// on Support having filtered the selection first.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var group = LocalizationManagerExtension.GetLocalizedString(PlatformLocalizationDictionary.GROUP_DEVICE);
        var menuHeader = LocalizationManagerExtension.GetLocalizedString(ObjectLibOpsLocalizationDictionary.DEVICE_BREAK_CONNECTION_COMMAND);
        var menuCommand = new MenuCommand(_cadCommand, menuHeader, group);
        return new List<MenuCommand>
        {
            menuCommand
        };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        // IsEmpty guards this check because All returns true on an empty collection. A mixed
        // selection, such as one radio two-block complex plus an unrelated object, fails All and
        // hides the entry.
        return !objects.IsEmpty() && objects.All(o => o is IOpsLinearFpsComplex or IOpsOptoelectronicActiveTwoBlockComplex or IOpsRadioTwoBlockComplex);
    }
}
