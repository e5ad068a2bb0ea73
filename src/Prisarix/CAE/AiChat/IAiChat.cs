namespace Prisarix.CAE.AiChat;

/// Чат с ИИ внутри BIM
public interface IAiChat
{
    /// Запускает чат без окна
    void Start();

    /// Открывает чат
    void Show();

    /// Открывает чат на разделе настроек
    void ShowSettings();
}
