/*
 * Registers the ops_ugo_base.dwg file with the shared UGO base component when the component is
 * activated. Both dependencies are injected and checked for null in the constructor. Activate
 * builds the file path from the global UgoRootPath and passes it to AddUgoFile.
 */
using Prisarix.Acad;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.OPS;

[Component]
public sealed class OpsUgoBaseActivator : CwComponent
{
    #region Конструкторы

    public OpsUgoBaseActivator(IUgoBaseComponent ugoBaseComponent, IGlobVarsService acadServicesGlobVars)
    {
        // Fails fast on a missing dependency, so Activate can use both fields without null checks.
        Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars);
        Guard.ThrowIf.Argument.IsNull(ugoBaseComponent);

        _ugoBaseComponent = ugoBaseComponent;
        _acadServicesGlobVars = acadServicesGlobVars;
    }

    #endregion

    #region Поля и константы

    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IGlobVarsService _acadServicesGlobVars;

    #endregion

    #region Методы (переопределение CwComponent)

    public override void Activate()
    {
        // UgoRootPath is read on every Activate call, so a changed root is picked up the next time
        // the component is activated.
        string fnugoBaseOps = _acadServicesGlobVars.UgoRootPath;
        fnugoBaseOps = PathCombiner.Combine(fnugoBaseOps, "ops_ugo_base.dwg");
        _ugoBaseComponent.AddUgoFile(fnugoBaseOps);
    }

    #endregion
}
