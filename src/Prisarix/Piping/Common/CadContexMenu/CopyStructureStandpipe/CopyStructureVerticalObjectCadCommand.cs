/*
 * Command that passes the AcId of the single selected object, with the flag true, to the vertical
 * object copy service's CopyDataCommand. The trace object command in this namespace makes the same
 * call with false, and that flag is the only difference between the two.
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
public sealed class CopyStructureVerticalObjectCadCommand : ICopyStructureVerticalObjectCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly IVerticalObjectCopyCommandService _service;

    public CopyStructureVerticalObjectCadCommand(IVerticalObjectCopyCommandService service, ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(service);
        _service = service;
        _openService = openService;
    }

    public string Group => "CONTEX_MENU_COMMANDS";

    public string Name => "COPY_STRUCTURE_VERTICAL_OBJECT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        // A null selection throws; zero or several selected objects return without copying.
        Guard.ThrowIf.Variable.IsNull(objects);
        if (objects.Count != 1)
        {
            return;
        }

        IAcadObject acadObject = objects.First();
        _service.CopyDataCommand(acadObject.AcId, true);
    }
}
