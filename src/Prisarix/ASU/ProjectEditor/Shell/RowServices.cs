using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.ProjectEditor.Shell
{
    /// <summary>
    /// Сервисы, а также проект, которые требуют строки навигационного дерева, чтобы
    /// узнать полный список возможных для этих строк операций. Список будет разным для
    /// каждой отдельной строки.
    /// </summary>
    /// <param name="Model"> Проект. </param>
    /// <param name="Dialogs"> Диалоги редактора проектов. </param>
    /// <param name="Commands"> Команды редактора проектов. </param>
    public sealed record RowServices
        (AsuProjectModel Model, IProjectEditorDialogs Dialogs, IProjectEditorCommands Commands)
    {
    }
}
