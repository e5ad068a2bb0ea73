// A stand-in for the Revit API, written from the callers in the Revit parts.
namespace Autodesk.Revit.Exceptions
{
    /// <summary>The base of the host's exceptions.</summary>
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }

    public class ArgumentsInconsistentException : ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }

    public class FileArgumentAlreadyExistsException : ArgumentException
    {
        public FileArgumentAlreadyExistsException(string fileName) : base($"The file {fileName} already exists.") { }
    }

    /// <summary>The user cancelled a pick (pressed Esc); the stand-in raises it when there is nothing to pick.</summary>
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}
