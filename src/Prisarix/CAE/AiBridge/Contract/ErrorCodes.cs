/*
 * String codes the bridge reports for failed calls. The ASU instructions tell the assistant to
 * retry with a listed candidate after not_found or ambiguous, and to ask the user when no
 * candidate fits.
 */
namespace Prisarix.CAE.AiBridge.Contract;

//! Коды ошибок моста. Error codes of the bridge
public static class ErrorCodes
{
	public const string ContractMismatch = "contract_mismatch";
	public const string BridgeBusy = "bridge_busy";
	public const string NoProject = "no_project";
	public const string NotFound = "not_found";
	public const string Ambiguous = "ambiguous";
	public const string InvalidArgument = "invalid_argument";
	public const string Refused = "refused";
	public const string Internal = "internal";
	public const string DeadlinePassed = "deadline_passed";
	public const string NotAllowed = "not_allowed";
}
