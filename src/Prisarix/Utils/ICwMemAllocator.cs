namespace Prisarix.Utils;

/// <summary>
/// Returns nothing, so any result of the check shows up only through side effects.
/// </summary>
public interface ICwMemAllocator
{
	/// <summary>
	/// Тестирование памяти на случай доступных 4GB 
	/// (после этого уже возможны себстоялетльные релакции программы)
	/// </summary>
	void TestMemoryWarning();
}
