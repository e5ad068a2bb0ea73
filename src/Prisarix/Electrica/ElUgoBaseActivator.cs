/*
 * On activation, adds the el_ugo_base.dwg file from the UgoRootPath folder to the UGO base
 * component. Both dependencies arrive through the constructor and are checked for null there.
 * Activate only combines the path and passes it on.
 */
using Guard;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Активирует интерфейс управления УГО - Базовые элементы.
    /// </summary>
    [Component]
    public sealed class ElUgoBaseActivator : CwComponent
    {
        private readonly IUgoBaseComponent _ugoBaseComponent;
        private readonly IGlobVarsService _acadServicesGlobVars;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public ElUgoBaseActivator(IUgoBaseComponent ugoBaseComponent, IGlobVarsService acadServicesGlobVars)
        {
            ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
            ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));

            _ugoBaseComponent = ugoBaseComponent;
            _acadServicesGlobVars = acadServicesGlobVars;
        }

        /// <inheritdoc />
        public override void Activate()
        {
            // The path is recomputed on each activation from the current UgoRootPath value.
            string ugoBasePath = PathCombiner.Combine(_acadServicesGlobVars.UgoRootPath, @"el_ugo_base.dwg");
            _ugoBaseComponent.AddUgoFile(ugoBasePath);

        }
    }
}
