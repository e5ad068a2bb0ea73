/*
 * Names the negative failure codes passed to the failure callback, which casts the raw int to this
 * enum. Each value is set explicitly and the codes are not contiguous. A code without a member
 * here still casts without error, but it matches no named value.
 */
namespace Prisarix.SelreLio;

/// <summary>
/// Members are not listed in numeric order, and some codes in the range, such as -16, -17 and -19,
/// have no member.
/// </summary>
public enum LicenseFailedStatus
{
	NoSuchFeatureExists = -5,
	LicenseFileCorrupted = -2,
	CantFindLicenseFile = -1,
	CannotConnectToALicenseServer = -3,
	MaximumNumberOfUsersReached = -4,
	NoTcpipServiceFleXlm = -6,
	NoSocketToTalkToServerOn = -7,
	BadEncryptionCode = -8,
	HostidDoesntMatchLicense = -9,
	SoftwareExpired = -10,
	BadDateInLicenseFile = -11,
	BadReturnFromServer = -12,
	NoServersSpecifiedInLicenseFile = -13,
	BadServerHostnameInLicenseFile = -14,
	CannotConnectToServer = -15,
	ServerDoesNotSupportThisFeature = -18,
	ApplicationServerBusy = -20,
	ServerBusy = -23,
	VersionNotSupportedAtServerEnd = -25,
	RequestForMoreLicensesThanSupported = -26,
	CannotFindEthernetDevice = -29,
	CannotReadLicenseFile = -30,
	StartDateForFeatureNotReached = -31,
	BadEncryptionHandshakeWithServer = -33,
	ClockDifferenceTooLargeBetweenClientAndServer = -34,
	UserOnExcludeListForFeature = -38,
	UserNotInIncludeListForFeature = -39,
	FleXlmKeyDataHasExpired = -50,
	ServerDidNotRespondToMessage = -52,
	InternalFleXlmErrorPleaseReport = -76,
	ServerFleXlmVersionOlderThanClients = -83,
	CheckoutExceedsMaxSpecifiedInOptionsFile = -87,
	SystemClockHasBeenSetBack = -88,
	ServerRemovedDuringRereadOrServerHostidMismatchWithLicense = -92
}
