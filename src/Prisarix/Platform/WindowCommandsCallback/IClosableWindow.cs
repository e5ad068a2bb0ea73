namespace Prisarix.Platform.WindowCommandsCallback;

/// <summary>
/// Предоставляет возможность закрыть окно.
/// </summary>
public interface IClosableWindow
{
	/// <summary>
	/// Закрывает окно.
	/// </summary>
	void CloseWindow();
}
