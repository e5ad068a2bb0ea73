/*
 * Offers the trace copy command in a context menu only when the selection is one
 * TbVerticalTraceObject. The item wraps the injected command and always carries the same localized
 * name and group, whatever the selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.CopyStructureStandpipe;

[CommandBuilder]
public sealed class CopyStructureVerticalTraceObjectCommandBuilder : ICommandBuilder
{
    private readonly ICopyStructureVerticalTraceObjectCadCommand _cadCommand;

    public CopyStructureVerticalTraceObjectCommandBuilder(ICopyStructureVerticalTraceObjectCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => "CopyStructureVerticalTraceObjectCommandBuilder";

    #endregion

    #region Implementation of ICommandBuilder

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        string name = PipingCommonLocalizationDictionary.КопироватьДанныеПодводки.GetLocalizedString();
        string groupName = PlatformLocalizationDictionary.ИнструментыПодключенияПроводников.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, name, groupName);
        return new List<MenuCommand> { command };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // A null collection throws; zero or several objects give false before the type test.
        if (objects.Count != 1)
        {
            return false;
        }
        IAcadObject acadObject = objects.First();
        // This is narrower than the vertical object builder, which accepts this type and three
        // others. A TbVerticalPipe alone, for example, gets only that builder's item.
        return acadObject is TbVerticalTraceObject;
    }

    #endregion
}
