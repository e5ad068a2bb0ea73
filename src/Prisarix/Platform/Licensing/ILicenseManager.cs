using Prisarix.Platform.Licensing.Terms;


namespace Prisarix.Platform.Licensing;

/// <summary>
/// Представление менеджера лицензий
/// </summary>
public interface ILicenseManager
{
	/// <summary>
	/// Проверяет лицензионный ключ
	/// </summary>
	/// <param name="licenseKey">Лицензионный ключ</param>
	/// <param name="validationInfo">Сведения о программе для проверки соответствия лицензии</param>
	LicenseStatusResult ValidateLicense(string licenseKey, ProductInfo validationInfo);

	/// <summary>
	/// Получает имя пользователя из лицензионного ключа
	/// </summary>
	/// <param name="licenseKey">Лицензионный ключ</param>
	/// <returns>Имя пользователя</returns>
	string GetUserName(string licenseKey);

	/// <summary>
	/// Получает условия лицензионного ключа
	/// </summary>
	/// <param name="licenseKey">Лицензионный ключ</param>
	/// <returns>Условия лицензионного ключа</returns>
	LicenseTerms GetTerms(string licenseKey);
}
