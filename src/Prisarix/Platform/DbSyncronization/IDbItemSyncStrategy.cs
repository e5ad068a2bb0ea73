namespace Prisarix.Platform.DbSyncronization;

/// <summary>
/// Стратегия синхронизации объекта из каталога
/// </summary>
public interface IDbItemSyncStrategy
{
	/// <summary>
	/// Запуск стратегии
	/// </summary>
	/// <param name="obj">синхронизируемый объект</param>
	void Run(object obj);
}
