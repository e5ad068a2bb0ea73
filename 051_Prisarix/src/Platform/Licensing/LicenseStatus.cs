namespace Prisarix.Platform.Licensing;

public enum LicenseStatus
{
	/// <summary>
	/// Valid is the zero value, so an unset LicenseStatus reads as Valid.
	/// </summary>
	Valid,
	Invalid
}
