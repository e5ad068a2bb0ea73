/*
 * Command that passes the AcId of the single selected object, with the flag false, to the same
 * CopyDataCommand the vertical object command calls with true.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.Module;
using Guard;

namespace Prisarix.Piping.Common.CadContexMenu.CopyStructureStandpipe;

[CadCommand]
public sealed class CopyStructureVerticalTraceObjectCadCommand : ICopyStructureVerticalTraceObjectCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IVerticalObjectCopyCommandService _service;

    public CopyStructureVerticalTraceObjectCadCommand(IVerticalObjectCopyCommandService service, ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(service);
        _service = service;
        _openService = openService;
    }

    public string Group => "CONTEX_MENU_COMMANDS";

    public string Name => "COPY_STRUCTURE_VERTICAL_TRACE_OBJECT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        // A null selection throws. With zero or several selected objects nothing is copied, so
        // First below always sees a single element.
        Guard.ThrowIf.Variable.IsNull(objects);
        if (objects.Count != 1)
        {
            return;
        }

        IAcadObject acadObject = objects.First();
        _service.CopyDataCommand(acadObject.AcId, false);
    }
}
