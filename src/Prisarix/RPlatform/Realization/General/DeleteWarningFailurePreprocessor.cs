using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Removes the warnings of the given kinds before the host shows them when a transaction
    /// commits; every other warning and all errors are left to the host's usual handling.
    /// </summary>
    internal sealed class DeleteWarningFailurePreprocessor : IFailuresPreprocessor
    {
        private readonly HashSet<FailureDefinitionId> _definitionIds;

        public DeleteWarningFailurePreprocessor(IEnumerable<FailureDefinitionId> definitionIds, bool forcedModalHandling)
        {
            Guard.ThrowIf.Argument.IsNull(definitionIds, nameof(definitionIds));
            _definitionIds = new HashSet<FailureDefinitionId>(definitionIds);
            ForcedModalHandling = forcedModalHandling;
        }

        /// <summary>
        /// Whether the warnings that remain are to be shown in a modal dialog.
        /// </summary>
        public bool ForcedModalHandling { get; }

        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            Guard.ThrowIf.Argument.IsNull(failuresAccessor, nameof(failuresAccessor));

            foreach (var failure in failuresAccessor.GetFailureMessages(FailureSeverity.Warning)
                                                    .Where(f => _definitionIds.Contains(f.GetFailureDefinitionId()))
                                                    .ToList())
            {
                failuresAccessor.DeleteWarning(failure);
            }

            return FailureProcessingResult.Continue;
        }
    }
}
