using System.Diagnostics.CodeAnalysis;

namespace Prisarix.RBim.RPlatform.Exceptions {
    /// <summary>
    /// Exception associated with invalid operation.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710")]
    public sealed class PrisarixInvalidOperationException: PrisarixException {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Error message.</param>
        public PrisarixInvalidOperationException(string message): base(message) { }
    }
}
