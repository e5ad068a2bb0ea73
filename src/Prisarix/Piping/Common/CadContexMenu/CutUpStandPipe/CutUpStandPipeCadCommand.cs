/*
 * Invoke filters the selection to ICuttableStandPipe objects and calls CutUpStandPipe on each in
 * selection order, ignoring everything else. An empty selection does nothing and a null one
 * throws. It mirrors the CutDownStandPipe command except for the method called.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Pipes;
using Guard;

namespace Prisarix.Piping.Common.CadContexMenu.CutUpStandPipe;

[CadCommand]
public sealed class CutUpStandPipeCadCommand : ICutUpStandPipeCadCommand
{
    private readonly ICadOpenService _openService;

    public CutUpStandPipeCadCommand(ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        _openService = openService;
    }

    public string Group => "CONTEXT_MENU_COMMANDS";

    public string Name => "CUT_UP_STAND_PIPE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);
        objects.OfType<ICuttableStandPipe>().ForEach(p => p.CutUpStandPipe());
    }
}
