namespace Prisarix.Utils;

/// <summary>
/// Сервис диагностики
/// </summary>
public interface IDiagnosticsService
{
	/// <summary>
	/// Открыть окно диагностики
	/// </summary>
	void Show();

	/// <summary>
	/// Показывает предупреждение о памяти
	/// </summary>
	bool ShowMemoryWarning();

	/// <summary>
	/// Показывает предупреждение о памяти для архитектуры 32 бит и установленной системе с 3Gb
	/// </summary>
	bool ShowMemoryWarning3G();

	/// <summary>
	/// Показывает предупреждение о необходимости установить флаг LARGEADDRESSAWARE
	/// </summary>
	/// <returns>True, если у процесса есть этот флаг</returns>
	bool Show3GbFlagWarning();
}
