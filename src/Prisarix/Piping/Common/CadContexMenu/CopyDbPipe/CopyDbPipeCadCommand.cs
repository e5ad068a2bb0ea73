/*
 * Command that hands the single selected object to the parameter copy service's CopyFrom. The
 * builder in this namespace wraps it in a menu item only for a one-object selection that some
 * extractor supports.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Piping.Common.Module;
using Guard;

namespace Prisarix.Piping.Common.CadContexMenu.CopyDbPipe;

[CadCommand]
internal sealed class CopyDbPipeCadCommand : ICopyDbPipeCadCommand
{
    private readonly ICadOpenService _openService;
    private readonly ICopyDbPipeParametersService _copyDbPipeParametersService;

    public CopyDbPipeCadCommand(ICadOpenService openService,
                                ICopyDbPipeParametersService copyDbPipeParametersService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(copyDbPipeParametersService);
        _openService = openService;
        _copyDbPipeParametersService = copyDbPipeParametersService;
    }

    public string Group => "CONTEX_MENU_COMMAND";

    public string Name => "COPY_DB_PIPE_TO_OBJECTS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.SelectedAcadObject;

    public void Invoke()
    {
        IReadOnlyList<IAcadObject> objects = _openService.GetSelectedAcadObjects();
        // Any selection other than exactly one object ends the command silently, which also keeps
        // Single below from throwing.
        if (objects.Count != 1)
        {
            return;
        }
        IAcadObject acadObject = objects.Single();
        _copyDbPipeParametersService.CopyFrom(acadObject);
    }
}
