namespace Prisarix.ASU.AddIn.Plans;

/// <summary>
/// Жизнь проекта: запуск, открытие и закрытие.
/// </summary>
public interface IAsuPlanLifetime
{
    /// <summary>
    /// Студия запущена.
    /// </summary>
    void Started();

    /// <summary>
    /// Проект открыт.
    /// </summary>
    void ProjectOpened();

    /// <summary>
    /// Проект закрывается.
    /// </summary>
    void ProjectClosing();
}
