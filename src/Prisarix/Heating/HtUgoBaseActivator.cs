/*
 * On activation, adds the heating symbol drawing file, found under the configured symbol root
 * path, to the symbol base component.
 */
using Prisarix.Common.Guard;
using Prisarix.Acad;
using static Prisarix.OS;
using Prisarix.ModuleBase;

namespace Prisarix.Heating
{
    using Utils;

    [Component]
    public sealed class HtUgoBaseActivator : CwComponent, IHtUgoBaseActivator
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IGlobVarsService _acadServicesGlobVars;

        public HtUgoBaseActivator(IUgoBaseComponent ugoBaseComponent, IGlobVarsService acadServicesGlobVars)
        {
            // Both dependencies are checked here, so Activate can use them without null checks.
            Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));
            _ugoBaseComponent = ugoBaseComponent;
            _acadServicesGlobVars = acadServicesGlobVars;
        }

        public override void Activate()
        {
            // The file name is fixed, and only the root path comes from the global variables
            // service.
            string path = PathCombiner.Combine(_acadServicesGlobVars.UgoRootPath, "wh_ugo_base.dwg");
            _ugoBaseComponent.AddUgoFile(path);
        }
    }
}
