using System.Collections.Generic;
using Prisarix.Acad.FloatingPropertyPage;
using Prisarix.CAE.Module;
using Prisarix.CAE.Module.TraceRouter;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.ModuleBase;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    /// <summary>
    /// Router commands for cable canals; each command takes trace settings and the floating window
    /// it reports into.
    /// </summary>
    public interface IScsCableCanalRouterService : ITraceRouterService, ICwComponent, IEmptyTraceCanalCreatorService
    {
        /// <summary>
        /// Устанавливает фитинги на трассе.
        /// </summary>
        /// <param name="cableCanalLaySettings">Настройки кабельного канала.</param>
        /// <param name="connector">Трасса.</param>
        /// <returns>Список глобальных id-объектов.</returns>
        List<GlobalId> InstallFittings(ITraceDataSetter cableCanalLaySettings, AcadTrace connector);

        /// <summary>
        /// Команда для трассировки между двумя объектами.
        /// </summary>
        /// <param name="canalRouteOptions">Настройки трассы.</param>
        /// <param name="floatingWnd">Плавающее окно.</param>
        void TraceRouteTwoObjectsCommand(ITraceDataSetter canalRouteOptions, FloatingPropertyPage floatingWnd);

        /// <summary>
        /// Команда для прокладки канала.
        /// </summary>
        /// <param name="canalDataSetter">Настройки трассы.</param>
        /// <param name="floatingWindow">Плавающее окно.</param>
        void RouteCanalCommand(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow);

        /// <summary>
        /// Команда для снятия канала трассой.
        /// </summary>
        void UnrouteCanal();

        /// <summary>
        /// Команда для прокладки канала вертикальными участками. 
        /// </summary>
        /// <param name="canalDataSetter">Настройки трассы.</param>
        /// <param name="floatingWindow">Плавающее окно.</param>
        void RouteVerticalTracesCommand(ITraceDataSetter canalDataSetter, FloatingPropertyPage floatingWindow);
    }
}
