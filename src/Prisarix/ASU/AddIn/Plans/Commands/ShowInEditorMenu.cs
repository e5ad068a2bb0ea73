/*
 * Builds the context-menu entries for jumping to the project editor. Support and
 * GetContextMenuCommands both take the plan rows of a single selected plan node through RowsOf.
 * Each row becomes a MenuCommand bound to the show-in-editor command, titled by the row's tab
 * title under a shared heading. The row's zero-based position is passed as its argument.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// Меню перехода в редактор проекта — по одному пункту на каждую строку плана выбранного узла.
/// <para>
/// Меню есть, только если выбран один узел плана и у него есть строки в проекте.
/// </para>
/// </summary>
[CommandBuilder]
public sealed class ShowInEditorMenu : ICommandBuilder
{
    private readonly IShowInEditorCommand _command;
    private readonly IPlanObjectLocator _editor;


    public ShowInEditorMenu(IShowInEditorCommand command, IPlanObjectLocator editor)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(editor);

        _command = command;
        _editor = editor;
    }


    public string Name => nameof(ShowInEditorMenu);

    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // The menu is offered only when exactly one plan node is selected and it has at least one
        // row.
        return !RowsOf(objects).IsEmpty;
    }

    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        var heading = AsuAddinLocalizationDictionary.ПоказатьВРедакторе.GetLocalizedString();

        // The index overload supplies each row's position, e.g. the third row gets "2", written in
        // the invariant culture that ShowInEditor parses with.
        return RowsOf(objects)
            .Select((row, item) => new MenuCommand(
                _command,
                row.TabTitle,
                heading,
                new[] { item.ToString(CultureInfo.InvariantCulture) }));
    }


    private ImmutableArray<PlanObjectRow> RowsOf(IReadOnlyList<IAcadObject> objects)
    {
        // The list pattern matches exactly one element that is a plan node; an empty, multiple or
        // non-node selection gives no rows.
        return objects is [IPlanNode node]
            ? _editor.RowsOf(node.Key)
            : ImmutableArray<PlanObjectRow>.Empty;
    }
}
