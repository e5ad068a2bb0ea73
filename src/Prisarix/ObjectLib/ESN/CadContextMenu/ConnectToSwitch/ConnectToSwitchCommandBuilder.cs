/*
 * Builds the context-menu entries for connecting a switch section. It creates one entry per
 * ElSwitchSection child of the selected switch, and each entry is bound to the same CAD command,
 * differing only in its label and its argument string. Support allows the menu only for a single
 * selected switch that has at least one section.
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

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectToSwitch;

[CommandBuilder]
public sealed class ConnectToSwitchCommandBuilder :
    ICommandBuilder
{
    private readonly IConnectToSwitchCadCommand _cadCommand;

    public ConnectToSwitchCommandBuilder(
        IConnectToSwitchCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
    }

    public string Name => "ConnectToSwitchCommandBuilder";

    public IEnumerable<MenuCommand> GetContextMenuCommands(
        ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // Only the first object is inspected here; the single-selection rule is checked in
        // Support.
        if (objects.FirstOrDefault() is not IElSwitch elSwitch)
        {
            return Enumerable.Empty<MenuCommand>();
        }

        var countSection = elSwitch
            .GetChildren<ElSwitchSection>()
            .Count;

        var commands = new List<MenuCommand>();

        var defaultCategoryName = PlatformLocalizationDictionary.Switch_group_cad_command_name.GetLocalizedString();

        // Runs from 1 to the section count, so labels and argument strings are 1-based, matching
        // the 1-based sectionIndex that the switch actions expect. A switch with 3 sections yields
        // entries with arguments "1", "2" and "3", labelled through ConvertArabicNumbersToRome(1),
        // (2) and (3).
        for (var i = 1; i <= countSection; i++)
        {
            var displayName = string.Format(
                ElsLocalizationManager.ConnectToSwitch,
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
