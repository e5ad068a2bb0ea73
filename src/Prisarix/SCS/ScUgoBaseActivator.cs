/*
 * On activation, adds sc_ugo_base.dwg from the UgoRootPath of the global variables service to the
 * UGO base component. The constructor throws when either service is null. Activate therefore uses
 * both services without further checks.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.SCS
{
  [ComponentAttribute]
  public sealed class ScUgoBaseActivator : CwComponent
  {
    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IGlobVarsService _acadServicesGlobVars;

    public ScUgoBaseActivator(IUgoBaseComponent ugoBaseComponent,
      IGlobVarsService acadServicesGlobVars)
    {
      Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
      Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
      _ugoBaseComponent = ugoBaseComponent;
      _acadServicesGlobVars = acadServicesGlobVars;
    }

    public override void Activate()
    {
      // The path is built when Activate runs, so it uses the UgoRootPath current at that moment
      // rather than at construction.
      var path = PathCombiner.Combine(_acadServicesGlobVars.UgoRootPath, "sc_ugo_base.dwg");
      _ugoBaseComponent.AddUgoFile(path);
    }
  }
}
