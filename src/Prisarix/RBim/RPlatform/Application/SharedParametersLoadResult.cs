/*
 * Holds the strings reported as loaded and those reported as failed for a shared parameters load.
 */
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.RBim.RPlatform.Application {
    public sealed class SharedParametersLoadResult {
        public SharedParametersLoadResult(IEnumerable<string> successed, IEnumerable<string> failed) {
            Guard.ThrowIf.Argument.IsNull(successed, nameof(successed));
            Guard.ThrowIf.Argument.IsNull(failed, nameof(failed));
            
            // ToList snapshots both inputs, so later changes to the source sequences do not affect
            // the result.
            Successed = successed.ToList();
            Failed = failed.ToList();
        }

        public IEnumerable<string> Successed { get; }

        public IEnumerable<string> Failed { get; }
    }
}
