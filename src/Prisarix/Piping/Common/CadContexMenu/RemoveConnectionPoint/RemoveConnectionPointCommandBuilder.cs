/*
 * Decides whether the remove-connection-point item appears and builds it. Support accepts exactly
 * one selected object that is an ITwinStandPipe with at least two connection points.
 * GetContextMenuCommands returns one MenuCommand over the injected command, with a localized
 * caption and the shared block-commands group, without reading the selection.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadCommand;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.RemoveConnectionPoint;

/// <summary>
/// Построитель контекстного меню "Удалить точку подключения".
/// </summary>
[CommandBuilderAttribute]
public sealed class RemoveConnectionPointCommandBuilder : ICommandBuilder
{
    private readonly IRemoveConnectionPointCadCommand _cadCommand;
    
    public RemoveConnectionPointCommandBuilder(IRemoveConnectionPointCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        
        _cadCommand = cadCommand;
    }
    
    /// <inheritdoc cref="INameable.Name"/>
    public string Name => nameof(RemoveConnectionPointCommandBuilder);

    /// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands "/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var caption = PipingCommonLocalizationDictionary.УдалитьТочкуПодключения.GetLocalizedString();
        var group = PlatformLocalizationDictionary.ГруппаКомандыБлока.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, caption, group);
        
        return new List<MenuCommand> { command };
    }

    /// <inheritdoc cref="ICommandBuilder.Support "/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        // Several selected objects are refused even when each one would qualify on its own.
        if (objects.Count != 1)
        {
            return false;
        }

        var stand = objects.FirstOrDefault() as ITwinStandPipe;
        // If the cast fails, stand?. produces a null int?, and null >= 2 is false in C#, so other
        // types hide the item. A count of 1 also hides it, while 2 or more shows it.
        return stand?.ConnectionPoints.Count >= 2;
    }
}
