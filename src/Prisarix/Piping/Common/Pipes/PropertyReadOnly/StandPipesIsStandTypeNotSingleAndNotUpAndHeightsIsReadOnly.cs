/*
 * Applies the not-Single, not-Up, heights-read-only rule of a twin stand pipe to its first stand
 * pipe only.
 */
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyReadOnly
{
    public partial class PropertyReadOnly
    {
        public sealed class StandPipesIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly :
            IReadOnlyPropertyProvider
        {
            private readonly ITwinStandPipe _pipe;

            public StandPipesIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly(ITwinStandPipe pipe)
            {
                Guard.ThrowIf.Argument.IsNull(pipe, nameof(pipe));
                _pipe = pipe;
            }

            /// <summary>
            /// An empty StandPipes list counts as read-only; otherwise a new single-pipe check is
            /// built on each read, so its heights flag is fresh.
            /// </summary>
            public bool ReadOnly => _pipe.StandPipes.Count == 0
                                    || new PipeIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly(_pipe.StandPipes[0]).ReadOnly;
        }
    }
}
