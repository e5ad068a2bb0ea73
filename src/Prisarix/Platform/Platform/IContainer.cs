using System;

namespace Prisarix.Platform.Platform;

/// <summary>
/// Обертка для контейнера autofac
/// </summary>
public interface IContainer
{
	/// <summary>
	/// Получает экземпляр объекта указанного типа из контейнера
	/// </summary>
	/// <typeparam name="T">Тип запрашиваемого объекта</typeparam>
	/// <returns>Экземпляр запрашиваемого объекта</returns>
	T Resolve<T>();

	/// <summary>
	/// Получает экземпляр объекта указанного типа из контейнера; возвращает null, если тип объекта не был зарегистрирован
	/// </summary>
	/// <typeparam name="T">Тип запрашиваемого объекта</typeparam>
	/// <returns>Экземпляр запрашиваемого объекта</returns>
	T ResolveNotNull<T>();

	/// <summary>
	/// Runtime-type counterpart of Resolve&lt;T&gt;(). The result comes back as object, so callers
	/// cast it themselves, and a mismatched cast throws InvalidCastException at the caller rather
	/// than in the container. No null-on-unregistered behaviour is documented for this overload,
	/// unlike ResolveNotNull&lt;T&gt;.
	/// </summary>
	object Resolve(Type type);

	/// <summary>
	/// Получает экземпляр объекта указанного типа(реализация интерфейса T) из контейнера
	/// </summary>
	/// <typeparam name="T">Тип запрашиваемого объекта</typeparam>
	/// <param name="args">Аргументы</param>
	/// <returns>Экземпляр запрашиваемого объекта</returns>
	T Resolve<T>(params object[] args);

	/// <summary>
	/// Получает экземпляр объекта указанного типа(реализация интерфейса T) из контейнера
	/// </summary>
	/// <returns>Экземпляр запрашиваемого объекта</returns>
	object Resolve(Type type, params object[] args);

	/// <summary>
	/// Признак того, что компонент с заданным типом был зарегистрирован
	/// </summary>
	/// <typeparam name="T">Тип регистрируемого компонента</typeparam>
	bool IsRegistered<T>();

	/// <summary>
	/// Начало синхронизационной области
	/// </summary>
	/// <typeparam name="T">Выбранный тип атрибута</typeparam>
	void BeginLifetimeScope<T>() where T : ScopeComponentAttribute;

	/// <summary>
	/// Окончание синхронизационной области
	/// </summary>
	/// <typeparam name="T">Выбранный тип атрибута</typeparam>
	void EndLifetimeScope<T>() where T : ScopeComponentAttribute;
}
