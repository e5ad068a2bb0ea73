/*
 * Offers the swap-pipes-in-3D item only when exactly one ITbTrace with two threads is selected
 * while the 3D view is current. GetContextMenuCommands returns one MenuCommand over the injected
 * command with a localized caption and the shared block-commands group. The objects it receives
 * are not read there.
 */
using System; 
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Acad.CadCommand;
using Prisarix.CAE;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.CadContexMenu.Revert3DTrace;

/// <summary>
/// Построитель контекстного меню в форме 3D для команды <see cref="IRevert3DTraceCadCommand"/>
/// </summary>
[CommandBuilderAttribute]
public sealed class Revert3DTraceCommandBuilder : ICommandBuilder
{
    readonly IRevert3DTraceCadCommand _cadCommand;
    /// <summary>
    /// Read on every Support call rather than cached, so the same selection shows the item in the
    /// 3D view and hides it in any other view.
    /// </summary>
    private readonly IView3DService _service;

    public Revert3DTraceCommandBuilder(IRevert3DTraceCadCommand cadCommand, IView3DService service)
    {
        Guard.ThrowIf.Argument.IsNull(service, nameof(service));
        Guard.ThrowIf.Argument.IsNull(cadCommand, nameof(cadCommand));
        
        _cadCommand = cadCommand;
        _service = service;
    }
    
    /// <inheritdoc cref="INameable.Name"/>
    public string Name => nameof(Revert3DTraceCommandBuilder);

    /// <inheritdoc cref="ICommandBuilder.GetContextMenuCommands "/>
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var caption = PipingCommonLocalizationDictionary.ПоменятьМестамиТрубыВ3D.GetLocalizedString();
        var group = PlatformLocalizationDictionary.ГруппаКомандыБлока.GetLocalizedString();
        var command = new MenuCommand(_cadCommand, caption, group);
        
        return new List<MenuCommand> { command };
    }

    /// <inheritdoc cref="ICommandBuilder.Support "/>
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
        if (objects.Count != 1)
        {
            return false;
        }
        
        // A single object that is not a trace refuses the item before the threads or view are
        // examined.
        if(objects.FirstOrDefault() is not ITbTrace trace) return false;
        // Exactly two threads are required, so one or three threads refuse the item even in 3D.
        // Because of &&, the view service is queried only for a two-thread trace.
        return trace.Threads.Count() == 2 && _service.CurrentView == ViewsEnum.ShomView3D;
    }
}
