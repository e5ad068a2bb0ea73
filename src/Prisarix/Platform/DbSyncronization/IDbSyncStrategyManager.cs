using System;

namespace Prisarix.Platform.DbSyncronization;

/// <summary>
/// Представление менеджера стратегий синхронизации
/// </summary>
public interface IDbSyncStrategyManager
{
	/// <summary>
	/// Возвращает стратегию для указанного типа синхронизированного объекта
	/// </summary>
	/// <param name="forObjectType">тип объекта</param>
	IDbItemSyncStrategy GetStrategy(Type forObjectType);
}
