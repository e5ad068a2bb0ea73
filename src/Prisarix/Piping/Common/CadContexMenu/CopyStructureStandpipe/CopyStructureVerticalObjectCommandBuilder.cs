/*
 * Offers the vertical object copy command in a context menu. Support accepts exactly one selected
 * object of type TbVerticalTraceObject, TbVerticalPipe, ITbStandPipe or ITwinStandPipe. The menu
 * item wraps the injected command and always carries the same localized name and group, whatever
 * the selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.CopyStructureStandpipe;

[CommandBuilder]
public sealed class CopyStructureVerticalObjectCommandBuilder : ICommandBuilder
{
    private readonly ICopyStructureVerticalObjectCadCommand _cadCommand;

    public CopyStructureVerticalObjectCommandBuilder(ICopyStructureVerticalObjectCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => "CopyStructureVerticalObjectCommandBuilder";

    #endregion

    #region Implementation of ICommandBuilder

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string name = PipingCommonLocalizationDictionary.КопироватьДанные.GetLocalizedString();
        string groupName = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, name, groupName);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // A null collection throws above. Multiple selections are refused because the command
        // reads a single object's AcId.
        if (objects.Count != 1)
        {
            return false;
        }

        IAcadObject acadObject = objects.First();
        // A TbVerticalTraceObject also passes the trace builder's Support, so for such an object
        // both builders report support.
        return acadObject is TbVerticalTraceObject or TbVerticalPipe or ITbStandPipe or ITwinStandPipe;
    }

    #endregion
}
