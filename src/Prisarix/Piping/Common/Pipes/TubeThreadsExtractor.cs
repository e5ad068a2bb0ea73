/*
 * Thread extractor for twin stand pipes, traces, stand pipes and vertical trace objects; it
 * returns every ITbTraceThread found among the object's descendants.
 */
using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    [Component]
    internal class TubeThreadsExtractor : ITubeThreadsExtractor
    {
        public bool IsSupport(IAcadObject acadObject)
        {
            // These are plain type tests, so subclasses of the listed types are accepted too.
            return acadObject is TbTwinStandPipe
                || acadObject is TbTrace
                || acadObject is TbStandPipe
                || acadObject is Base.TbVerticalTraceObject;
        }

        public IReadOnlyList<ITbTraceThread> Extract(IAcadObject acadObject)
        {
            Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

            return acadObject.GetChildrenRecursively<ITbTraceThread>();
        }
    }
}
