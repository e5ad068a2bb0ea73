using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.Spatial;
using Prisarix.Studio.Tree;
using static Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Команды условных обозначений строк на плане: выбор УГО из контекстного меню дерева; на
/// панели команд ничего нет.
/// </summary>
public sealed class PlaceSignCommands : ICommandSet
{
    private readonly IEditorSelection _selection;
    private readonly IProjectPlans _plans;
    private readonly EditorCommand _chooseSign;

    internal PlaceSignCommands(CommandServices services, IProjectPlans plans)
    {
        Guard.ThrowIf.Argument.IsNull(services);
        Guard.ThrowIf.Argument.IsNull(plans);

        _selection = services.Selection;
        _plans = plans;
        // The command is enabled only when the whole selection shares one non-null sign type.
        _chooseSign = new EditorCommand(
            new MenuLabel("_chooseSign", ВыбратьУго), CommandGroup.Location,
            rows => SignTypeOf(rows) is not null, ChooseSign);
    }

    /// <inheritdoc/>
    public ImmutableArray<object> Bar => ImmutableArray<object>.Empty;

    /// <inheritdoc/>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows) =>
        EditorCommand.EntriesFor(rows, _chooseSign);

    /// <summary>
    /// Выбирает УГО для всех выделенных строк разом.
    /// </summary>
    public void ChooseSign()
    {
        var rows = _selection.SelectedItems;
        // The enable check is repeated because the selection may have changed since the menu was
        // built.
        if (SignTypeOf(rows) is null) return;

        // Capacity is the row count; rows without a placeable key are skipped, so the result may
        // be shorter.
        var keys = ImmutableArray.CreateBuilder<SpatialKey>(rows.Length);
        foreach (var placed in rows.OfType<IPlacedRow>())
        {
            if (placed.Placeable is { } key) keys.Add(key);
        }

        _plans.ChooseSign(keys.ToImmutable());
    }

    /// <summary>
    /// Тип УГО выделения, если у всех строк он один, иначе <c>null</c>: они бывают разными, и
    /// тогда выбор лишь одного из них пометил бы остальные строки записью другого типа.
    /// </summary>
    private static int? SignTypeOf(ImmutableArray<IItem> rows)
    {
        // Rows that are not placed rows give null, so mixing them with placed rows yields two
        // distinct values and disables the command.
        var types = rows.Select(row => (row as IPlacedRow)?.SignType).Distinct().ToList();
        // A selection whose only value is null, such as unplaced rows or rows without a sign type,
        // also gives null, as does an empty selection.
        return types.Count == 1 ? types[0] : null;
    }
}
