namespace Prisarix.ASU.ProjectEditor.Shell.Checks;

/// <summary>
/// Память включённых проверок.
/// </summary>
public interface IProjectCheckSettings
{
    /// <summary>
    /// Включена ли проверка.
    /// </summary>
    bool IsOn(string checkId);

    /// <summary>
    /// Запоминает, включена ли проверка.
    /// </summary>
    void Switch(string checkId, bool on);
}
