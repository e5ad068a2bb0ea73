using System;
using System.Globalization;

namespace Prisarix.AgentChat.Attachments;

/// <summary>Raised when a document package contains more data than permitted.</summary>
[Serializable]
internal sealed class PackageTooLargeException : Exception
{
    /// <summary>Creates the exception.</summary>
    /// <param name="maxUnpackedBytes">The permitted total size of the data inside the package.</param>
    public PackageTooLargeException(long maxUnpackedBytes) :
        base(string.Format(CultureInfo.InvariantCulture, "The file unpacks to more than {0} bytes.", maxUnpackedBytes))
    {
    }
}
