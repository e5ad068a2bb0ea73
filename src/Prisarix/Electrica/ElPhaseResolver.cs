/*
 * Decides which phase a consumer is on. Two-pole consumers get None. Otherwise the phase comes
 * from the consumer's own fider, else from its socket's fider, else from the consumer itself. A
 * None result falls back to the consumer's own phase, or to A when that is also None.
 */
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
namespace Prisarix.Electrica
{
    using Prisarix.CAE.IFaces;
    using Prisarix.ObjectLib.ESN.Db;
    using Prisarix.ObjectLib.ESN.Equipment.Fiders;
    using Prisarix.ObjectLib.WireCommon.Db;
    using Prisarix.Utils;

    /// <summary>
    /// Исполнитель определения фазы для потребителя.
    /// </summary>
    [Component]
    public sealed class ElPhaseResolver : IPhaseResolver
    {
        /// <inheritdoc />
        public ElPhaseEnum ResolvePhase(ElConsumer consumer)
        {
            if (consumer.ActualPoleCount() == DbFider.PhaseCountEnum.Two)
            {
                return ElPhaseEnum.None;
            }

            IElFider fider = consumer.GetFider();
            if (fider == null)
            {
                fider = consumer.GetSocket()?.GetFider();
            }

            var phase = fider != null ?
                fider.PhaseVal :
                consumer.PhaseVal;
            if (phase == ElPhaseEnum.None)
            {
                // This is reached when the chosen source reports None. A consumer phase other than
                // None is used, otherwise A, so a non-two-pole consumer never gets None.
                return consumer.PhaseVal == ElPhaseEnum.None ? ElPhaseEnum.A : consumer.PhaseVal;
            }

            return phase;
        }
    }
}
