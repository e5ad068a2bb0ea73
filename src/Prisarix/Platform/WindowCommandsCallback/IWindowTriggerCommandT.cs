namespace Prisarix.Platform.WindowCommandsCallback;

/// <summary>
/// Представляет трюггерную команду(команду, которая вызывается при некотором событии при
/// условии, что некоторый объект/некоторая ветка определенного дерева была активизирована).
/// </summary>
/// <typeparam name="T">Тип объекта, вызывающего команду</typeparam>
public interface IWindowTriggerCommandT<in T> : IWindowTriggerCommand where T : class
{
	/// <summary>
	/// Запускает логику команды.
	/// </summary>
	/// <param name="data">Триггер объект для команды</param>
	void Execute(T data);
}
