using System;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Представляет участок трубопровода на плане воды.
    /// </summary>
    public interface ITbTraceThread : ISystemSegmentThread, IEquatable<ITbTraceThread>
    {
        /// <summary>
        /// Catalogue pipe id of the thread.
        /// </summary>
        int DbId { get; set; }

        int InsulationId { get; set; }

        /// <summary>
        /// Insulation thickness; zero is used when no insulation is set.
        /// </summary>
        double InsulationThickness { get; set; }
    }
}
