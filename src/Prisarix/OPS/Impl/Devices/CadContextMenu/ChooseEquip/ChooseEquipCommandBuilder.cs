/*
 * Offers the choose-equipment command in the CAD context menu. Support decides whether the item
 * appears: there must be exactly one selected object, and it must be a controller, a control
 * device, a control-and-operation device or a short-circuit protection device.
 * GetContextMenuCommands then returns one menu entry, with localized text and group, that wraps
 * the injected command; it does not look at the objects passed in.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using JetBrains.Annotations;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Common.Guard;

namespace Prisarix.OPS.Impl.Devices.CadContextMenu.ChooseEquip;

[CommandBuilder]
public sealed class ChooseEquipCommandBuilder : ICommandBuilder
{
    private readonly IChooseEquipCadCommand _cadCommand;

    public ChooseEquipCommandBuilder([NotNull] IChooseEquipCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    public string Name => "ChooseEquipCommandBuilder";

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var text = ObjectLibOpsLocalizationDictionary.ChooseEquip.GetLocalizedString();
        var group = PlatformLocalizationDictionary.Commands.GetLocalizedString();
        var chooseEquip = new MenuCommand(_cadCommand, text, group, Array.Empty<string>());
        return new List<MenuCommand>() { chooseEquip };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // An empty selection or one with several objects gives false; for example, two selected
        // controllers still hide the item.
        if (objects.Count != 1)
        {
            return false;
        }

        var firstObj = objects.First();
        if (firstObj is IOpsController)
        {
            return true;
        }

        if (firstObj is IOpsControlDevice)
        {
            return true;
        }

        if (firstObj is IOpsControlAndOperationDevice)
        {
            return true;
        }

        if (firstObj is IOpsShortCircuitProtectionDevice)
        {
            return true;
        }

        return false;
    }
}
