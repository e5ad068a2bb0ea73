/*
 * Context-menu command that reads the current selection, prompts for an item number, and opens the
 * matching plan row in the project editor. It acts only when the number parses and exactly one
 * plan node is selected. The number is a zero-based index into the rows the locator returns for
 * the node's key.
 */
using System.Globalization;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands;

/// <summary>
/// Открыть строку пункта плана в редакторе проекта.
/// <para>
/// Номер строки запрашивается у пользователя: у одного узла плана строк может быть несколько.
/// </para>
/// </summary>
[CadCommand]
public sealed class ShowInEditor : IShowInEditorCommand, ICadCommand
{
    private readonly ICadOpenService _selection;
    private readonly IAcadHighlightManager _input;
    private readonly IPlanObjectLocator _editor;


    public ShowInEditor(ICadOpenService selection, IAcadHighlightManager input, IPlanObjectLocator editor)
    {
        Guard.ThrowIf.Argument.IsNull(selection);
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(editor);

        _selection = selection;
        _input = input;
        _editor = editor;
    }


    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "ASU_SHOW_IN_EDITOR";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CommandUsePickSet;

    public void Invoke()
    {
        // The selection is read before the prompt.
        var selected = _selection.GetSelectedAcadObjects();

        _input.AcadGetUserInput(
            $"\n{AsuAddinLocalizationDictionary.НомерПункта.GetLocalizedString()}",
            out var number);

        // NumberStyles.None accepts digits only, so "2" gives 2 while "-1" or " 2" fail and end
        // the command; negative indices cannot occur.
        if (!int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out var index) ||
            selected is not [IPlanNode node])
            return;

        var rows = _editor.RowsOf(node.Key);

        // An index past the end is ignored; e.g. with two rows, entering "2" does nothing.
        if (index < rows.Length)
            _editor.ShowRow(rows[index].Row);
    }
}
