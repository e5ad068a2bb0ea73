namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Кнопка строки меню, чья доступность зависит от выбранного.
/// </summary>
public interface IStatefulBarItem
{
    /// <summary>
    /// Обновляет состояние кнопки.
    /// </summary>
    void Refresh();
}
