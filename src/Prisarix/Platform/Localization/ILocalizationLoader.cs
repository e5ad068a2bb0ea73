namespace Prisarix.Platform.Localization;

/// <summary>
/// Загрузчик локализации
/// </summary>
public interface ILocalizationLoader
{
	/// <summary>
	/// Создание дефолтных словарей локализации для указанной приставки
	/// </summary>
	/// <param name="localizationPath">путь к локализациям приставки</param>
	void CreateDefaultDictionaries(string localizationPath);

	/// <summary>
	/// Сохранить информацию о локализации в реестр
	/// </summary>
	void SaveLocalizationSettings();

	/// <summary>
	/// Текущий путь локализации
	/// </summary>
	string CurrentLocalizationPath
	{
		// Settable at runtime; according to its summary, SaveLocalizationSettings is what writes
		// localization settings to the registry.
		get;
		set;
	}
}
