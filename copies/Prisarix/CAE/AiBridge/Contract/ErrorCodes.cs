namespace Prisarix.CAE.AiBridge.Contract;

/// <summary>The <see cref="BridgeError.Code"/> values that a protocol is known by.</summary>
public static class ErrorCodes
{
	/// <summary>
	/// These codes cross the bridge as plain strings, so changing one breaks every side that
	/// compares against it.
	/// </summary>
	public const string ContractMismatch = "contract_mismatch";
	public const string BridgeBusy = "bridge_busy";
	public const string NoProject = "no_project";
	public const string NotFound = "not_found";
	public const string Ambiguous = "ambiguous";
	public const string InvalidArgument = "invalid_argument";
	public const string Refused = "refused";
	public const string Internal = "internal";

	/// <summary>The deadline of a call that had it lapsed before the message was read.</summary>
	public const string DeadlinePassed = "deadline_passed";

	/// <summary>
	/// Given when access denies a tool that is called even though it is not listed.
	/// </summary>
	public const string NotAllowed = "not_allowed";
}
