/*
 * Offers one fixed context-menu entry bound to the copy-lighting-parameters CAD command, labelled
 * with the CalcLight text under the shared switch-group category. Whether the entry applies is
 * decided by a CopyLightParamsSupportChecker created on each Support call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.ESN.CadContextMenu.CopyLightParams;

[CommandBuilder]
public sealed class CopyLightParamsCommandBuilder :
    ICommandBuilder
{
    private readonly ICopyLightParametersCadCommand _cadCommand;

    public CopyLightParamsCommandBuilder(
        ICopyLightParametersCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);

        _cadCommand = cadCommand;
    }

    public string Name => "CopyLightParamsCommandBuilder";

    public IEnumerable<MenuCommand> GetContextMenuCommands(
        ReadOnlyCollection<IAcadObject> objects)
    {
        // The entry does not depend on the selection, so objects is neither read nor null-checked
        // here.
        var displayName = WireCommonLocalizationManager
            .CalcLight;

        var defaultCategoryName = PlatformLocalizationDictionary.Switch_group_cad_command_name.GetLocalizedString();

        var command = new MenuCommand(
            _cadCommand,
            displayName,
            defaultCategoryName);

        return new List<MenuCommand>
        {
            command
        };
    }

    public bool Support(
        ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // The checker has no fields, so a fresh instance per call carries no state between calls.
        var checker = new CopyLightParamsSupportChecker();

        return checker.Support(objects);
    }
}
