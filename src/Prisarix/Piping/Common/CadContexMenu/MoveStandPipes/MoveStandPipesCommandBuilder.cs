/*
 * Decides whether the move-stand-pipes item appears in the context menu and builds it. Support
 * accepts a selection of exactly one object that is an ITbFloorContour. GetContextMenuCommands
 * then wraps the injected command in a single MenuCommand with a localized caption and the shared
 * block-commands group. Only Support reads the selection.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad.CadCommand;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.MoveStandPipes;

/// <summary>
/// Построитель контекстно-менюшных команд <see cref="IMoveStandPipesCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class MoveStandPipesCommandBuilder : ICommandBuilder
{
    readonly IMoveStandPipesCadCommand _cadCommand;

    public MoveStandPipesCommandBuilder(IMoveStandPipesCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));

        _cadCommand = cadCommand;
    }

    /// <inheritdoc cref="INameable.Name"/>
    public string Name => nameof(MoveStandPipesCommandBuilder);

    /// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands "/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The objects argument is not read here, so the result is the same one-item list whatever
        // was selected.
        var caption = PipingCommonLocalizationDictionary.Перенести_СовместитьСтоякиИзЭтажа.GetLocalizedString();
        var group = PlatformLocalizationDictionary.ГруппаКомандыБлока.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, caption, group);

        return new List<MenuCommand> { command };
    }

    /// <inheritdoc cref="ICommandBuilder.Support "/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

        // Count is tested first, so First() never runs on an empty collection. Two or more objects
        // hide the item even if all are floor contours.
        return objects.Count == 1 && objects.First() is ITbFloorContour;
    }
}
