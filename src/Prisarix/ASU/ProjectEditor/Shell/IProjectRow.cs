using Prisarix.ObjectLib.ASU.Db.Rows;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Строка скелета проекта.
/// </summary>
public interface IProjectRow : IKeyedRow<TreeRowKey>
{
    /// <summary>
    /// Текст строки.
    /// </summary>
    string Text { get; }

    /// <summary>
    /// Ключ элемента, содержащего экземпляр
    /// </summary>
    TreeRowKey? ParentKey { get; }

    /// <summary>
    /// Панель редактора
    /// </summary>
    object? CreateProperties();
}
