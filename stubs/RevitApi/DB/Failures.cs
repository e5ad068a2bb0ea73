// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum FailureSeverity { None, Warning, Error, DocumentCorruption }
    public enum FailureProcessingResult { Continue, ProceedWithRollBack, ProceedWithCommit, WaitForUserInput }

    /// <summary>The id of a kind of failure (warning or error) the model can report.</summary>
    public class FailureDefinitionId : IEquatable<FailureDefinitionId>
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public bool Equals(FailureDefinitionId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as FailureDefinitionId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(FailureDefinitionId left, FailureDefinitionId right) => left is null ? right is null : left.Equals(right);
        public static bool operator !=(FailureDefinitionId left, FailureDefinitionId right) => !(left == right);
    }

    /// <summary>The built-in failure definitions the callers name.</summary>
    public static class BuiltInFailures
    {
        public static class InaccurateFailures
        {
            public static FailureDefinitionId InaccurateCurveBasedFamily { get; } = new FailureDefinitionId(new Guid("b4176cef-6086-45a8-a066-c3fd424c9412"));
            public static FailureDefinitionId InaccurateRefPlane { get; } = new FailureDefinitionId(new Guid("9e18e7ce-f6f5-4fdb-9a3b-5be0b18f2cd3"));
        }

        public static class OverlapFailures
        {
            public static FailureDefinitionId DuplicateInstances { get; } = new FailureDefinitionId(new Guid("8f7fa6a2-4b8e-4a0c-b2a5-0a49b4a7b7c4"));
        }
    }

    /// <summary>A failure posted to the document during a transaction.</summary>
    public class FailureMessage
    {
        private readonly List<ElementId> _failingElements = new List<ElementId>();

        public FailureMessage(FailureDefinitionId id) : this(id, FailureSeverity.Warning) { }
        public FailureMessage(FailureDefinitionId id, FailureSeverity severity) { Id = id; Severity = severity; }
        internal FailureDefinitionId Id { get; }
        internal FailureSeverity Severity { get; }
        public FailureMessage SetFailingElement(ElementId id) { _failingElements.Add(id); return this; }
        public FailureMessage SetFailingElements(ICollection<ElementId> ids) { _failingElements.AddRange(ids); return this; }
        internal IList<ElementId> FailingElements => _failingElements;
    }

    /// <summary>A posted failure as the preprocessor sees it.</summary>
    public class FailureMessageAccessor
    {
        private readonly FailureMessage _message;
        internal FailureMessageAccessor(FailureMessage message) { _message = message; }
        internal FailureMessage Message => _message;
        public FailureDefinitionId GetFailureDefinitionId() => _message.Id;
        public FailureSeverity GetSeverity() => _message.Severity;
        public ICollection<ElementId> GetFailingElementIds() => _message.FailingElements.ToList();
        /// <summary>
        /// Gives the definition's GUID as text, whereas Revit gives the failure's readable
        /// description.
        /// </summary>
        public string GetDescriptionText() => _message.Id.Guid.ToString();
        /// <summary>
        /// Always false in this stub, whereas Revit reports whether the failure's definition offers
        /// resolutions.
        /// </summary>
        public bool HasResolutions() => false;
    }

    /// <summary>The failures of the transaction being committed; deleting a warning drops it.</summary>
    public class FailuresAccessor
    {
        private readonly List<FailureMessageAccessor> _messages;
        private FailureHandlingOptions _options = new FailureHandlingOptions();

        internal FailuresAccessor(Document document, IEnumerable<FailureMessage> failures)
        {
            Document = document;
            _messages = failures.Select(f => new FailureMessageAccessor(f)).ToList();
        }

        internal Document Document { get; }
        public Document GetDocument() => Document;
        public IList<FailureMessageAccessor> GetFailureMessages() => _messages.ToList();
        public IList<FailureMessageAccessor> GetFailureMessages(FailureSeverity severity) => _messages.Where(m => m.GetSeverity() == severity).ToList();
        public FailureSeverity GetSeverity() => _messages.Count == 0 ? FailureSeverity.None : _messages.Max(m => m.GetSeverity());

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning)
                throw new ArgumentException("Only a warning can be deleted.", nameof(failure));
            _messages.Remove(failure);
        }

        public void DeleteAllWarnings() => _messages.RemoveAll(m => m.GetSeverity() == FailureSeverity.Warning);

        /// <summary>
        /// Only drops the failure from the list, whereas Revit applies the failure's current
        /// resolution.
        /// </summary>
        public void ResolveFailure(FailureMessageAccessor failure) => _messages.Remove(failure);

        public FailureHandlingOptions GetFailureHandlingOptions() => _options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>How a transaction handles its failures on commit.</summary>
    public class FailureHandlingOptions
    {
        private IFailuresPreprocessor _preprocessor;

        public bool ForcedModalHandling { get; private set; } = true;
        public bool ClearAfterRollback { get; private set; }

        public IFailuresPreprocessor GetFailuresPreprocessor() => _preprocessor;

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            _preprocessor = preprocessor;
            return this;
        }

        public FailureHandlingOptions SetForcedModalHandling(bool value)
        {
            ForcedModalHandling = value;
            return this;
        }

        public FailureHandlingOptions SetClearAfterRollback(bool value)
        {
            ClearAfterRollback = value;
            return this;
        }
    }
}
