using Prisarix.ASU.Core.ProjectModel.Store;

namespace Prisarix.ASU.Core.ProjectModel.Undo;

/// <summary>Изменение одной строки проекта в шаге истории: образ до и после (null — для добавления или удаления).</summary>
/// <param name="Table">Таблица строки.</param>
/// <param name="Id">Номер строки.</param>
/// <param name="Before">Состояние до команды; null для добавленной строки.</param>
/// <param name="After">Состояние после команды; null для удалённой строки.</param>
internal readonly record struct ProjectChange(IProjectTable Table, int Id, RowImage? Before, RowImage? After)
{
    /// <summary>Ключ таблицы и номера строки.</summary>
    public ProjectRowKey Key => new(Table.Type, Id);

    /// <summary>Изменение с переставленными образами — для шага отмены.</summary>
    public ProjectChange Reversed => this with { Before = After, After = Before };
}
