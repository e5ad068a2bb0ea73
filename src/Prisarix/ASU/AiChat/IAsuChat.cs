namespace Prisarix.ASU.AiChat;

/// <summary>
/// Чат и его вход в evviVel.
/// </summary>
public interface IAsuChat
{
    /// <summary>
    /// Запускает чат.
    /// </summary>
    void Start();

    /// <summary>
    /// Показывает панель чата.
    /// </summary>
    void Show();

    /// <summary>
    /// Показывает настройки чата.
    /// </summary>
    void ShowSettings();
}
