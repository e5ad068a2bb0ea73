// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    /// <summary>
    /// One transaction on a document. While it is started, every change of the document's model records an undo
    /// step; Commit keeps the changes, RollBack (or disposing a started transaction) undoes them in reverse order.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly List<Action> _undo = new List<Action>();
        private FailureHandlingOptions _failureHandlingOptions = new FailureHandlingOptions();
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private string _name;

        public Transaction(Document document) : this(document, string.Empty) { }

        public Transaction(Document document, string name)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            _name = name ?? throw new ArgumentNullException(nameof(name));
        }

        internal Document Document { get; }
        public bool IsValidObject => Document.IsValidObject;

        public string GetName() => _name;
        public void SetName(string name) => _name = name ?? throw new ArgumentNullException(nameof(name));
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status == TransactionStatus.Started;
        public bool HasEnded() => _status == TransactionStatus.Committed || _status == TransactionStatus.RolledBack;

        public TransactionStatus Start()
        {
            if (_status != TransactionStatus.Uninitialized)
                throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (string.IsNullOrEmpty(_name))
                throw new Exceptions.InvalidOperationException("The transaction has no name.");
            if (Document.OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("Another transaction is already open on the document.");
            Document.OpenTransaction = this;
            _status = TransactionStatus.Started;
            return _status;
        }

        public TransactionStatus Start(string name)
        {
            SetName(name);
            return Start();
        }

        /// <summary>Ends the transaction keeping its changes. Posted failures go first to the preprocessor; an error it does not resolve rolls the transaction back.</summary>
        public TransactionStatus Commit()
        {
            EnsureStarted();
            var failures = Document.TakePostedFailures();
            if (failures.Count > 0)
            {
                var accessor = new FailuresAccessor(Document, failures);
                var preprocessor = _failureHandlingOptions.GetFailuresPreprocessor();
                var result = preprocessor?.PreprocessFailures(accessor) ?? FailureProcessingResult.Continue;
                if (result == FailureProcessingResult.ProceedWithRollBack
                    || accessor.GetFailureMessages().Any(f => f.GetSeverity() == FailureSeverity.Error))
                    return RollBack();
            }
            End(TransactionStatus.Committed);
            return _status;
        }

        public TransactionStatus RollBack()
        {
            EnsureStarted();
            for (int i = _undo.Count - 1; i >= 0; i--)
                _undo[i]();
            Document.TakePostedFailures();
            End(TransactionStatus.RolledBack);
            return _status;
        }

        /// <summary>
        /// The options are ignored, so this behaves the same as the RollBack without arguments.
        /// Revit applies the given failure handling options to the rollback.
        /// </summary>
        public TransactionStatus RollBack(FailureHandlingOptions options) => RollBack();

        public FailureHandlingOptions GetFailureHandlingOptions() => _failureHandlingOptions;

        public void SetFailureHandlingOptions(FailureHandlingOptions options) =>
            _failureHandlingOptions = options ?? throw new ArgumentNullException(nameof(options));

        internal void RecordUndo(Action undo) => _undo.Add(undo);

        private void EnsureStarted()
        {
            if (_status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
        }

        private void End(TransactionStatus status)
        {
            _undo.Clear();
            _status = status;
            Document.OpenTransaction = null;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started)
                RollBack();
        }
    }

    /// <summary>A group of transactions; Assimilate and Commit keep them, RollBack undoes them.</summary>
    public class TransactionGroup : IDisposable
    {
        public TransactionGroup(Document document, string name) { Document = document; Name = name; }
        private Document Document { get; }
        private string Name { get; }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;
        public TransactionStatus Start() => Status = TransactionStatus.Started;
        public TransactionStatus Assimilate() => Status = TransactionStatus.Committed;
        public TransactionStatus Commit() => Status = TransactionStatus.Committed;
        /// <summary>
        /// Only Status changes in this stub: the group does not hold the transactions' changes, and
        /// disposing a started group does nothing. Revit rolls back a started group when it is
        /// disposed.
        /// </summary>
        public void Dispose() { }
    }
}
