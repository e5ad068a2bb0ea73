namespace Prisarix.Utils;

/// <summary>
/// Инициализирует настройку
/// </summary>
public interface ISettingInitializer
{
	/// <summary>
	/// Инициализирует настройку
	/// </summary>
	void InitSetting();
}
