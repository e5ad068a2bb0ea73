/*
 * Locks a stand pipe property when the pipe's stand type is neither Single nor Up and its heights
 * are read-only. The stand type is read live, but the heights flag is taken once at construction.
 */
using Prisarix.Acad.Net.VerticalObjects;
using Prisarix.Acad.Net.VerticalObjects.PropertyReadOnly;
using Prisarix.Kit.Reflection;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes.PropertyReadOnly
{
    public partial class PropertyReadOnly
    {
        public sealed class PipeIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly : IReadOnlyPropertyProvider
        {
            private readonly ITbStandPipe _pipe;
            private readonly bool _showHeight;

            public PipeIsStandTypeNotSingleAndNotUpAndHeightsIsReadOnly(ITbStandPipe pipe)
            {
                Guard.ThrowIf.Argument.IsNull(pipe, nameof(pipe));
                _pipe = pipe;
                // Fixed for this instance's lifetime; the twin-pipe checks build a fresh instance
                // per read, so for them it is re-evaluated.
                _showHeight = IsVerticalStructureObjectHeightsReadOnly.IsHeightsReadOnly(pipe);
            }

            /// <summary>
            /// A Down pipe with read-only heights gives true; a Single or Up pipe gives false
            /// whatever its heights.
            /// </summary>
            public bool ReadOnly => _pipe.StandType != VerticalStandType.Single
                                    && _pipe.StandType != VerticalStandType.Up
                                    && _showHeight;
        }
    }
}
