namespace Prisarix.API;

/// <summary>
/// Объект доступа к API.
/// </summary>
public interface IPrisarixProduct
{
    /// <summary>
    /// Открыть проект.
    /// </summary>
    bool OpenProject(string slnPath);

    /// <summary>
    /// Закрыть проект.
    /// </summary>
    void CloseSolution(bool saveall);

    /// <summary>
    /// Открытие плана.
    /// </summary>
    bool OpenPlan(string name);

    /// <summary>
    /// Создать новый проект.
    /// </summary>
    bool NewProject(string projectDirectory, string projectName, string dataBasePath = null);

    /// <summary>
    /// Отключить отображения окон ошибок.
    /// </summary>
    void DisableEscOnExcLogger();

    /// <summary>
    /// Включить отображения окон ошибок.
    /// </summary>
    void EnableEscOnExcLogger();

    /// <summary>
    /// Создать план.
    /// </summary>
    bool CreatePlan(string planName);
}
