namespace Prisarix.Platform.Licensing.NetworkCheck;

/// <summary>
/// internal, so it is visible only inside its own assembly; NotUsed is zero and therefore the
/// default.
/// </summary>
internal enum UsedOnAnotherComputerResult
{
	NotUsed,

	/// <summary>
	/// Имеется использование на другой машине
	/// </summary>
	Used
}
