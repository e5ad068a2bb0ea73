/*
 * Supplies the context-menu entry for the rectangular-zone visibility command. Support decides
 * from the selection through a new ChangeRoomRectZoneVisibilityCommandSupportChecker, and
 * GetContextMenuCommands wraps the injected command with its localized caption.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Guard;

namespace Prisarix.CAE.CadContextMenu.ChangeRoomRectZoneVisibility;

[CommandBuilder]
public sealed class ChangeRoomRectZoneVisibilityCommandBuilder : ICommandBuilder
{
    private readonly IChangeRoomRectZoneVisibilityCadCommand _cadCommand;

    public ChangeRoomRectZoneVisibilityCommandBuilder(IChangeRoomRectZoneVisibilityCadCommand cadCommand)
    {
        ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }

    #region Implementation of INameable

    public string Name => nameof(ChangeRoomRectZoneVisibilityCommandBuilder);

    #endregion

    #region Implementation of ICommandBuilder

    /// <summary>
    /// The objects argument is not read: exactly one entry is returned whatever selection is
    /// passed, so any filtering by selection happens in Support.
    /// </summary>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var text = CaeProjectLocalizationDictionary.Отображать_СкрытьПрямоугольныеЗоны.GetLocalizedString();
        MenuCommand menuCommand = new(_cadCommand, text);
        return new List<MenuCommand>(1) { menuCommand };
    }

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new checker per call keeps no state between selections.
        ChangeRoomRectZoneVisibilityCommandSupportChecker checker = new();
        return checker.Support(objects);
    }
    #endregion
}
