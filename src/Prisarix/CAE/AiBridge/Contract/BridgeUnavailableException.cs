using System;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   It was not possible to have a talk with the SOLIDWORKS assistent: maybe it is not running, or the MCP server is still
///   waiting for it.
/// </summary>
public sealed class BridgeUnavailableException : Exception
{
	/// <summary>
	/// Both arguments are required: the cause of the failed contact is always kept as the inner
	/// exception.
	/// </summary>
	public BridgeUnavailableException(string message, Exception innerException) : base(message, innerException)
	{
		Guard.ThrowIf.Argument.IsNull(message);
		Guard.ThrowIf.Argument.IsNull(innerException);
	}
}
