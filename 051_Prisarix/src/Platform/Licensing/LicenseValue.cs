using Prisarix.Reflection;


namespace Prisarix.Platform.Licensing;

/// <summary>
/// Лицензия валидна/не валидна
/// </summary>
public enum LicenseValue
{
	/// <summary>
	/// The first member is zero, so default(LicenseValue) and any unset field read as
	/// NotRegistered.
	/// </summary>
	[EnumValue(PlatformLocalizationDictionary.LicenseNotRegistered)]
	NotRegistered,

	/// <summary>
	/// Лицензия без ключа/с истекшим сроком действия
	/// </summary>
	[EnumValue(PlatformLocalizationDictionary.LicenseNotForResale)]
	NotForResale,

	[EnumValue("")]
	Registered,

	/// <summary>
	/// The basic (not registered) licence; the same as <see cref="NotRegistered"/>.
	/// </summary>
	Basic = NotRegistered
}
