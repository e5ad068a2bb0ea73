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
	/// The licence was checked and is lost (the protection refused it); the work stops until a
	/// later check passes.
	/// </summary>
	[EnumValue(PlatformLocalizationDictionary.LicenseNotRegistered)]
	AccessLost,

	/// <summary>
	/// The licence check passed: the same as <see cref="Registered"/>.
	/// </summary>
	Ok = Registered,

	/// <summary>
	/// The basic (not registered) licence; the same as <see cref="NotRegistered"/>.
	/// </summary>
	Basic = NotRegistered,

	/// <summary>
	/// The licence is not activated (not registered): the activation window is offered.
	/// </summary>
	[EnumValue(PlatformLocalizationDictionary.LicenseNotRegistered)]
	NotActivated = NotRegistered
}
