/*
 * Collects context menu commands for a set of object ids. It opens each id as a CAD object and
 * asks every builder, in the sorter's order, whether it supports those objects. It then
 * concatenates the commands of the builders that do, so menu order follows builder order.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.Acad.CadContextMenu;

[Component]
public sealed class MenuBuilder : IMenuBuilder
{
    private readonly IReadOnlyList<ICommandBuilder> _builders;

    private readonly IAcadObjectOpenService _openService;

    public MenuBuilder(IBuilderSorter sorter,
        IAcadObjectOpenService openService,
        ICollection<ICommandBuilder> builders)
    {
        Guard.ThrowIf.Argument.IsNull(builders, nameof(builders));
        Guard.ThrowIf.Argument.IsNull(sorter, nameof(sorter));
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

        // Sorting happens once in the constructor, so later edits to the order file only apply to
        // a new instance.
        _builders = sorter.Sort(builders);
        _openService = openService;
    }

    public IReadOnlyList<MenuCommand> GetSupportedContextMenuCommands(IReadOnlyCollection<GlobalId> objIds)
    {
        Guard.ThrowIf.Argument.IsNull(objIds, nameof(objIds));

        var commands = new List<MenuCommand>();

        var acadObjects = objIds
            .Select(_openService.OpenObject<IAcadObject>)
            .Where(o => o != null)
            .ToList()
            .AsReadOnly();

        var suitableBuilders = _builders
            .Where(b => b.Support(acadObjects));

        foreach (var builder in suitableBuilders)
        {
            commands.AddRange(builder.GetContextMenuCommands(acadObjects));
        }

        return commands;
    }
}
