using System;

namespace Prisarix.ModuleBase;

/// <summary>
/// Элемент хранения библиотек данных и модулей
/// </summary>
public interface ICwModuleStorage : IDisposable
{
	/// <summary>
	/// Запуск системы
	/// </summary>
	void RunSystem();

	/// <summary>
	/// Остановка системы
	/// </summary>
	void EndSystem();

}
