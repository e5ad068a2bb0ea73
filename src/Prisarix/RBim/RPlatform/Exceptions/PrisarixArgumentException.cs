using System.Diagnostics.CodeAnalysis;

namespace Prisarix.RBim.RPlatform.Exceptions {
    /// <summary>
    /// Exception associated with argument.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710")]
    public sealed class PrisarixArgumentException: PrisarixException {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Error message.</param>
        public PrisarixArgumentException(string message): base(message) { }
    }
}
