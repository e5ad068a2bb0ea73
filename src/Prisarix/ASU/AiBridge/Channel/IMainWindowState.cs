namespace Prisarix.ASU.AiBridge.Channel;

/// <summary>
/// Главное окно: можно ли сейчас трогать проект.
/// </summary>
public interface IMainWindowState
{
    /// <summary>
    /// Доступно ли главное окно для работы.
    /// </summary>
    bool IsEnabled { get; }
}
