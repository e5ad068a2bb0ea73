/*
 * Command that takes the selected scheme objects back to their place in the table and then redraws
 * the automation scheme on their paper. It runs only when the selection maps to a paper, a scheme
 * can be collected for it, and ReturnHome reports success.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.AutomationScheme;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.CadCommand;

[global::Prisarix.Acad.CadCommand.CadCommand]
public sealed class ReturnToTable : IReturnToTableCommand
{
    private readonly ICadOpenService _selection;
    private readonly ISchemeSheetObjects _objects;
    private readonly IProjectAutomationScheme _scheme;
    private readonly IAutomationSchemeDrawing _drawing;

    public ReturnToTable(ICadOpenService selection, ISchemeSheetObjects objects, IProjectAutomationScheme scheme, IAutomationSchemeDrawing drawing)
    {
        Guard.ThrowIf.Argument.IsNull(selection);
        Guard.ThrowIf.Argument.IsNull(objects);
        Guard.ThrowIf.Argument.IsNull(scheme);
        Guard.ThrowIf.Argument.IsNull(drawing);

        _selection = selection;
        _objects = objects;
        _scheme = scheme;
        _drawing = drawing;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "ASU_SCHEME_RETURN_TO_TABLE";

    /// <summary>
    /// Flags combined, so the command is offered both in the menu and on the toolbar.
    /// </summary>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.Menu | CadCommandTypeEnum.Toolbar;

    public void Invoke()
    {
        var selected = _selection.GetSelectedAcadObjects();
        var paper = _objects.PaperOf(selected);
        
        // A null paper means the selection is not on one scheme sheet, and nothing is done.
        if (paper is int id)
        {
            var scheme = _scheme.CollectOnPaper(id);

            // ReturnHome runs only once a scheme is found, and the redraw only when it returns
            // true.
            if (scheme is not null && _objects.ReturnHome(selected))
            {
                _drawing.DrawOn(id, scheme);
            }
        }
    }
}
