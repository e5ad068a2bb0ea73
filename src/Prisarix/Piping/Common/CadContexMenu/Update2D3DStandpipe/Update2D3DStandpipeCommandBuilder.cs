using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadCommand;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.CadContexMenu.Update2D3DStandpipe;

/// <summary>
/// Построитель контекстного меню "Обновить 2D/3D вид".
/// </summary>
[CommandBuilderAttribute]
public sealed class Update2D3DStandpipeCommandBuilder : ICommandBuilder
{
    readonly IUpdate2D3DStandpipeCadCommand _cadCommand;
    
    public Update2D3DStandpipeCommandBuilder(IUpdate2D3DStandpipeCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        
        _cadCommand = cadCommand;
    }
    
    /// <inheritdoc cref="INameable.Name"/>
    public string Name => nameof(Update2D3DStandpipeCommandBuilder);

    /// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands "/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        // The caption and group are looked up again on every call, so they follow the current
        // localization.
        var caption = PipingCommonLocalizationDictionary.Обновить2D_3DВид.GetLocalizedString();
        var group = PlatformLocalizationDictionary.ГруппаКомандыБлока.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, caption, group);
        
        return new List<MenuCommand> { command };
    }

    /// <inheritdoc cref="ICommandBuilder.Support "/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

        // All() alone is true for an empty collection, so a selection is required too: with
        // nothing selected the item is not offered. Any object that is neither ITbStandPipe nor
        // ITwinStandPipe hides it.
        return objects.Count > 0 && objects.All(o => o is ITbStandPipe or ITwinStandPipe);
    }
}
