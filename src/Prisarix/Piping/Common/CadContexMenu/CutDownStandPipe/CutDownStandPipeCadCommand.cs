/*
 * Invoke takes the whole selection, keeps the objects implementing ICuttableStandPipe and calls
 * CutDownStandPipe on each in selection order. Other objects are skipped, an empty selection does
 * nothing and a null one throws.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Pipes;
using Guard;

namespace Prisarix.Piping.Common.CadContexMenu.CutDownStandPipe;

[CadCommand]
public sealed class CutDownStandPipeCadCommand : ICutDownStandPipeCadCommand
{
    private readonly ICadOpenService _openService;

    public CutDownStandPipeCadCommand(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        _openService = openService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CUT_DOWN_STAND_PIPE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);
        objects.OfType<ICuttableStandPipe>().ForEach(p => p.CutDownStandPipe());
    }
}
