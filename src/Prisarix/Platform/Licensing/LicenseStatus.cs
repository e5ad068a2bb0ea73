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
	Success = Valid,

	/// <summary>
	/// A status fixed by the delivery without a check (full edition); not <see cref="Valid"/>, so
	/// nothing that asks for a checked licence accepts it.
	/// </summary>
	Unlimited = 2,

	/// <summary>
	/// A status fixed by the delivery without a check (demonstration edition).
	/// </summary>
	Demo = 3
}
