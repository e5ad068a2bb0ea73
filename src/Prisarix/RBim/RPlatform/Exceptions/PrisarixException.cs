using System;
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.RBim.RPlatform.Exceptions {
    /// <summary>
    /// Base exception of application.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1710")]
    public class PrisarixException: Exception {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">Error message.</param>
        protected PrisarixException(string message): base(message) { }
    }
}
