namespace Prisarix.ASU.AddIn.Hosting;

/// <summary>
/// Пометки
/// </summary>
public interface IAsuNotesInstaller
{
    /// <summary>
    /// Установить пометки по умолчанию
    /// </summary>
    void Install();
}
