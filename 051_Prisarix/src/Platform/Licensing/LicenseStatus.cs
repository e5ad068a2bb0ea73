namespace Prisarix.Platform.Licensing;

public enum LicenseStatus
{
	/// <summary>
	/// Valid is the zero value, so an unset LicenseStatus reads as Valid.
	/// </summary>
	Valid,
	Invalid,

	/// <summary>
	/// The licence was checked and is valid; the same as <see cref="Valid"/>.
	/// </summary>
	Success = Valid
}
