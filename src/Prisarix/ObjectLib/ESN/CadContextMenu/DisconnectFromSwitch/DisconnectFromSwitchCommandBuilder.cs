/*
 * Builds the disconnect-from-switch context-menu entries, one per ElSwitchSection of the selected
 * switch. Each entry is bound to the shared disconnect CAD command, with a 1-based section number
 * as its argument string and a label formatted from DisconnectFromSwitch. Support restricts the
 * menu to exactly one selected switch with at least one section.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Electrica;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.DisconnectFromSwitch;

[CommandBuilder]
public sealed class DisconnectFromSwitchCommandBuilder :
    ICommandBuilder
{
    private readonly IDisconnectFromSwitchCadCommand _cadCommand;

    public DisconnectFromSwitchCommandBuilder(
        IDisconnectFromSwitchCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
    }

    public string Name => "DisconnectFromSwitchCommandBuilder";

    public IEnumerable<MenuCommand> GetContextMenuCommands(
        ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // Only the first object is checked here; a multi-object selection makes Support return
        // false.
        if (objects.FirstOrDefault() is not IElSwitch elSwitch)
        {
            return Enumerable.Empty<MenuCommand>();
        }

        var countSection = elSwitch
            .GetChildren<ElSwitchSection>()
            .Count;

        var commands = new List<MenuCommand>();

        var defaultCategoryName = PlatformLocalizationDictionary.Switch_group_cad_command_name.GetLocalizedString();

        // i starts at 1 to match the section numbering of the actions, which subtract 1. With 2
        // sections, the arguments are "1" and "2", and the labels come from
        // ConvertArabicNumbersToRome(1) and (2).
        for (var i = 1; i <= countSection; i++)
        {
            var displayName = string.Format(
                ElsLocalizationManager.DisconnectFromSwitch,
                ElSwitchSection.ConvertArabicNumbersToRome(i));

            commands.Add(new MenuCommand(
                _cadCommand,
                displayName,
                defaultCategoryName,
                $"{i}"));
        }

        return commands;
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        if (objects.Count != 1)
        {
            return false;
        }

        var obj = objects.FirstOrDefault() as IElSwitch;

        if (obj is null)
        {
            return false;
        }

        return !obj.GetChildren<ElSwitchSection>().IsEmpty();
    }
}
