/*
 * Passes transaction lifecycle calls straight to a Revit Transaction, so Revit's own rules on the
 * order of Start, Commit, RollBack and Dispose apply unchanged. It can also install a failure
 * preprocessor built from a set of failure definition ids.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    internal sealed class RevitTransaction : ITransaction
    {
        private readonly Transaction _transaction;

        public RevitTransaction(Transaction transaction)
        {
            ThrowIf.Argument.IsNull(transaction, nameof(transaction));

            _transaction = transaction;
        }

        public void Dispose()
        {
            _transaction.Dispose();
        }

        public void Start()
        {
            _transaction.Start();
        }

        public void Commit()
        {
            _transaction.Commit();
        }

        public void Rollback()
        {
            _transaction.RollBack();
        }

        public void AddDeleteWarningFailurePreprocesor(IEnumerable<IFailureDefinitionId> definitionIds,
            bool forcedModalHandling)
        {
            ThrowIf.Argument.IsNull(definitionIds, nameof(definitionIds));

            // The options are fetched, changed and then set back on the transaction. Setting them
            // back is the step that applies the preprocessor.
            var options = _transaction.GetFailureHandlingOptions();
            // Each id must be a RevitFailureDefinitionId. The Select is deferred, so a cast
            // failure shows up wherever the sequence is first enumerated, not here.
            options.SetFailuresPreprocessor(new DeleteWarningFailurePreprocessor(
                definitionIds.Select(id => ((RevitFailureDefinitionId)id).DefinitionId), forcedModalHandling));

            _transaction.SetFailureHandlingOptions(options);
        }
    }
}
