/*
 * Offers the connect-all-switches command in the context menu. Support accepts exactly one
 * selected switch with exactly one ElSwitchSection child. GetContextMenuCommands returns one item
 * under the switch-group heading when the first selected object is such a switch, and none
 * otherwise. Whether the switch lies in a room contour is checked only when the command runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Electrica;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.ConnectAllSwitches;

[CommandBuilder]
public sealed class ConnectAllSwitchesCommandBuilder : ICommandBuilder
{
    private readonly IConnectAllSwitchesCadCommand _cadCommand;

    public ConnectAllSwitchesCommandBuilder(IConnectAllSwitchesCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    public string Name => nameof(ConnectAllSwitchesCommandBuilder);

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.FirstOrDefault() is not IElSwitch elSwitch)
        {
            return Enumerable.Empty<MenuCommand>();
        }

        List<ElSwitchSection> children = elSwitch.GetChildren<ElSwitchSection>();
        if (children.Count != 1)
        {
            return Enumerable.Empty<MenuCommand>();
        }

        string name = ElsLocalizationDictionary.Connect_all_switches.GetLocalizedString();
        string text = PlatformLocalizationDictionary.Switch_group_cad_command_name.GetLocalizedString();
        // The item shows the localized connect-all-switches label under the same switch-group name
        // the light-calculation builders use.
        MenuCommand menuCommand = new MenuCommand(_cadCommand, name, text, Array.Empty<string>());
        return new List<MenuCommand> { menuCommand };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.Count != 1)
        {
            return false;
        }

        // For example, one switch with two sections returns false, as does a switch selected
        // together with any other object.
        return objects.FirstOrDefault() is IElSwitch elSwitchItem && elSwitchItem.GetChildren<ElSwitchSection>().Count == 1;
    }
}
