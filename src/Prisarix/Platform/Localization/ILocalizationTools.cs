namespace Prisarix.Platform.Localization;

/// <summary>
/// Помощник для операций с локализацией
/// </summary>
public interface ILocalizationTools
{
	/// <summary>
	/// Сохранить не переведенные строки в файл localizationNotTranslated.txt
	/// </summary>
	void SaveNotLocalizedData();

	/// <summary>
	/// Загрузить новые локализованные строки вместо переведенных
	/// </summary>
	void LoadNewLocalizedData();
}
