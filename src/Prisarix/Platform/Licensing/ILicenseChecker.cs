namespace Prisarix.Platform.Licensing;

/// <summary>
/// Средство проверки лицензии
/// </summary>
public interface ILicenseChecker
{
	/// <summary>
	/// Проверяет лицензию
	/// </summary>
	/// <returns>Значение лицензии: валидна/не валидна</returns>
	/// <exception cref="InvalidLicenseTypeConfigurationException">
	/// Исключение, возникающее, если тип лицензионной проверки не задан или не поддерживается
	/// </exception>
	LicenseValue Check();
}
