/*
 * Resolves an object's thread list by delegating to the first registered extractor that supports
 * it. The injected extractor list is scanned in its given order on every call, so when two
 * extractors accept the same object, the earlier one wins.
 */
using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Pipes
{
    [Component]
    internal class TubeThreadsProvider : ITubeThreadsProvider
    {
        private readonly IReadOnlyList<ITubeThreadsExtractor> _tubeTraceThreadsExtractors;

        public TubeThreadsProvider(IReadOnlyList<ITubeThreadsExtractor> tubeTraceThreadsExtractors)
        {
            Guard.ThrowIf.Argument.IsNull(tubeTraceThreadsExtractors, nameof(tubeTraceThreadsExtractors));

            _tubeTraceThreadsExtractors = tubeTraceThreadsExtractors;
        }

        public IReadOnlyList<ITbTraceThread> GetTraceThreads(IAcadObject acadObject)
        {
            Guard.ThrowIf.Argument.IsNull(acadObject, nameof(acadObject));

            // An object that no extractor accepts ends in a NotSupportedException rather than an
            // empty list.
            if (!TryGetThreadInfoExtractor(acadObject, out var extractor))
                throw new NotSupportedException();
            
            return extractor.Extract(acadObject);
        }

        /// <summary>
        /// A linear scan that stops at the first match; when it returns false, extractor is left
        /// null.
        /// </summary>
        private bool TryGetThreadInfoExtractor(IAcadObject acadObject, out ITubeThreadsExtractor extractor)
        {
            extractor = null;
            foreach (var tubeTraceThreadsExtractor in _tubeTraceThreadsExtractors)
            {
                if (tubeTraceThreadsExtractor.IsSupport(acadObject))
                {
                    extractor = tubeTraceThreadsExtractor;
                    return true;
                }
            }

            return false;
        }
    }
}
