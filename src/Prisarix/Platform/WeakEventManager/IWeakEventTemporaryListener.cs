namespace Prisarix.Platform.WeakEventManager;

/// <summary>
/// Интерфейс для слабого приемника событий, который полагается на периодический запуск алгоритмов 
/// обработки/чистки.
/// Для классов таких классов характерно то, что время жизни объекта заранее не определимо и может 
/// варьироватьсяи в некоторых случаях у экземпляров таких классов происходит утечка памяти.
/// Это объекты которые получают события отрисовки и .т.д!!!
/// </summary>
public interface IWeakEventTemporaryListener : ICwWeakEventListener
{
	/// <summary>
	/// According to the summary, periodic cleanup relies on this. The result decides whether the
	/// listener is treated as dead, and OnRemoveDeadListener covers that case.
	/// </summary>
	bool IsAlive();
	void OnRemoveDeadListener();
}
