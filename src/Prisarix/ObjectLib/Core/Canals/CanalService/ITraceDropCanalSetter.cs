using Prisarix.CAE.Module;
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.SCS;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;

namespace Prisarix.ObjectLib.Core.Canals.CanalService
{
    /// <summary>
    /// Hook that sets a drop canal on a trace while it is being routed.
    /// </summary>
    public interface ITraceDropCanalSetter
    {
        /// <summary>
        /// Попытать установку в момент, когда новый вертикальный участок добавлен на трассу.
        /// </summary>
        /// <param name="verticalTrace">Вертикальный трасса.</param>
        /// <param name="routedTraceId">Id проложенной трассы.</param>
        /// <param name="canalDataSetter">Настройки трассы.</param>
        /// <returns>ИСТИНА, если установили, ЛОЖЬ - если нет.</returns>
        bool TrySet(IAcadVerticalTrace verticalTrace, GlobalId routedTraceId, ITraceDataSetter canalDataSetter);
    }
}
