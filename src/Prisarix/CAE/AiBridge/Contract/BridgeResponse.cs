using System.Text.Json;

namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>
///   The answer that the add-in sends back to the MCP server for one <see cref="BridgeRequest" />.
/// </summary>
/// <param name="Id">The <see cref="Prisarix.CAE.AiBridge.Contract.BridgeRequest.Id" /> of the request being answered.</param>
/// <param name="Ok">Whether the operation succeeded.</param>
/// <param name="Result">The operation result when <paramref name="Ok" /> is <c>true</c>, otherwise <c>null</c>.</param>
/// <param name="Error">The error when <paramref name="Ok" /> is <c>false</c>, otherwise <c>null</c>.</param>
public sealed record BridgeResponse(string Id, bool Ok, JsonElement? Result, BridgeError? Error)
{
	/// <summary>
	///   Makes a successful answer.
	/// </summary>
	public static BridgeResponse Success(string id, JsonElement result)
	{
		Guard.ThrowIf.Argument.IsNull(id);

		// Result and Error are exclusive: Ok true always carries a result and no error, so a
		// reader can switch on Ok alone.
		return new(id, Ok: true, Result: result, Error: null);
	}

	/// <summary>
	///   Makes a failed answer that carries <paramref name="error" />.
	/// </summary>
	public static BridgeResponse Failure(string id, BridgeError error)
	{
		Guard.ThrowIf.Argument.IsNull(id);
		Guard.ThrowIf.Argument.IsNull(error);

		// Failure always has a non-null Error, which the guard above ensures; Result stays null.
		return new(id, Ok: false, Result: null, Error: error);
	}
}
