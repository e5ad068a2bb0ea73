/*
 * Runs the inherited check of equipment connection to traces only when OpsBusBuilder's routing
 * method is DimensionerRouting. Otherwise nothing is checked and no counts change.
 */
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.OPS.BusBuilder;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib.Checks;

namespace Prisarix.OPS.CheckModule
{
    /// <summary>
    /// Проверка подключения оборудования к трассам
    /// </summary>
    public sealed class OpsObjectConnectedWithTraceCheck : CaeObjectConnectedWithTraceCheck
    {
        public OpsObjectConnectedWithTraceCheck(IAcadNet net)
            : base(net)
        {
        }

        protected override void Check()
        {
            if (OpsBusBuilder.TraceRoutingMethod == TraceRoutingMethodEnum.DimensionerRouting)
                base.Check();
        }
    }
}
