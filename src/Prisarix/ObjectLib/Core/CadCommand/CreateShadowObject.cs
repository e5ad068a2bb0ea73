/*
 * Exposes shadow-complex creation as a modal toolbar command: the lighting service passed in at
 * construction is stored and then called once on each invocation.
 */
using Prisarix.ObjectLib.WireCommon.Module.RayTracing;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ObjectLib.Core.CadCommand;

/// <summary>
/// Creates shadow complexes through the lighting service, with no space check here.
/// </summary>
[CadCommand]
public sealed class CreateShadowObject : ICadCommand
{
    private readonly ILightingShadowingService _lightingShadowingService;
    
    /// <summary>
    /// The service is stored without a null check, so a missing dependency shows up only when
    /// Invoke runs.
    /// </summary>
    public CreateShadowObject(ILightingShadowingService lightingShadowingService)
    {
        _lightingShadowingService = lightingShadowingService;
    }

    public string Group => "CWP_EL_TOOLBAR_CMDS";

    public string Name => "CW_CREATE_SHADOW_OBJECT";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        _lightingShadowingService.CreateShadowComplexes();
    }
}
