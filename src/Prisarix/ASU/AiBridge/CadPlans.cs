/*
 * Exposes plan sheets, sign names and sheet creation to the assistant by wrapping four injected
 * services. Sheets walks the drawing's papers and keeps only those for which the plan service
 * reports a name. The remaining members forward directly to the sign and sheet services.
 */
using System.Collections.Immutable;
using Prisarix.ASU.Assistant;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.Utils;
using PlanSheet = Prisarix.ASU.Assistant.PlanSheet;

namespace Prisarix.ASU.AiBridge;

/// <summary>Листы планов и условные обозначения чертежа.</summary>
[Component]
public sealed class CadPlans : ICadPlans
{
    private readonly IPlanDrawing _drawing;

    private readonly IProjectPlans _plans;

    private readonly IPlanSigns _signs;

    private readonly IProjectSheets _sheets;

    public CadPlans(IPlanDrawing drawing, IProjectPlans plans, IPlanSigns signs, IProjectSheets sheets)
    {
        Guard.ThrowIf.Argument.IsNull(drawing, nameof(drawing));
        Guard.ThrowIf.Argument.IsNull(plans, nameof(plans));
        Guard.ThrowIf.Argument.IsNull(signs, nameof(signs));
        Guard.ThrowIf.Argument.IsNull(sheets, nameof(sheets));

        _drawing = drawing;
        _plans = plans;
        _signs = signs;
        _sheets = sheets;
    }

    /// <summary>Листы чертежа, у которых есть имя плана.</summary>
    public ImmutableArray<PlanSheet> Sheets()
    {
        var builder = ImmutableArray.CreateBuilder<PlanSheet>();
        // Result order follows the order in which the drawing lists its papers. Each view index is
        // looked up in the plan service separately.
        foreach (int viewIndex in _drawing.Papers())
        {
            string? name = _plans.PaperName(viewIndex);
            // A paper with no plan name is skipped. An empty drawing, or one without named papers,
            // gives an empty array rather than null.
            if (name is not null)
            {
                builder.Add(new PlanSheet(viewIndex, name));
            }
        }

        return builder.ToImmutable();
    }

    /// <summary>
    /// Returns whatever the sign service gives for this type; no filtering or caching happens here.
    /// </summary>
    public ImmutableArray<string> SignsOf(int signType) => _signs.Names(signType);

    public bool IsSheetNameTaken(string name) => _sheets.Has(name);

    /// <summary>
    /// Does not call IsSheetNameTaken itself, so checking for duplicate names is left to the caller
    /// or to the sheet service.
    /// </summary>
    public int? CreateSheet(string name) => _sheets.Create(name);
}
