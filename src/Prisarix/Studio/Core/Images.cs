namespace Prisarix.Studio.Core
{
    /// <summary>
    /// Индексы картинок.
    /// </summary>
    public enum Images
    {
        /// <summary>
        /// Закрытие решения.
        /// </summary>
        CloseSolution = 0,
        /// <summary>
        /// Помощь (Содержание).
        /// </summary>
        HelpContents = 1,
        /// <summary>
        /// Новый файл.
        /// </summary>
        NewFile = 2,
        /// <summary>
        /// Новое решение.
        /// </summary>
        NewSolution = 3,
        /// <summary>
        /// Открыть.
        /// </summary>
        Open = 4,
        /// <summary>
        /// Открыть файл.
        /// </summary>
        OpenFile = 5,
        /// <summary>
        /// Вывод.
        /// </summary>
        Output = 6,
        /// <summary>
        /// Свойства.
        /// </summary>
        Properties = 7,
        /// <summary>
        /// Сохранить файл.
        /// </summary>
        Save = 8,
        /// <summary>
        /// Сохранить все.
        /// </summary>
        SaveAll = 9,
        /// <summary>
        /// Настройки.
        /// </summary>
        Gear = 10,
        /// <summary>
        /// Удалить.
        /// </summary>
        Delete = 11,
        /// <summary>
        /// Открыть вид.
        /// </summary>
        OpenView = 12,
        /// <summary>
        /// Спутниковая навигация.
        /// </summary>
        Dial = 13,
        /// <summary>
        /// Обзор проекта.
        /// </summary>
        folder_view = 14,
        /// <summary>
        /// Workspace.
        /// </summary>
        Workspace = 15,
        /// <summary>
        /// Workspace16.
        /// </summary>
        Workspace16 = 16,
        /// <summary>
        /// Свойства комплекса.
        /// </summary>
        PropImg = 17,
        /// <summary>
        /// Добавить существующий документ.
        /// </summary>
        AddExistDoc = 18,
        /// <summary>
        /// Добавить существующий чертеж.
        /// </summary>
        AddExistDwg = 19,
        /// <summary>
        /// Добавить новый документ.
        /// </summary>
        AddNewDoc = 20,
        /// <summary>
        /// Открыть расположение файла.
        /// </summary>
        ShowFileLocation = 21,
        /// <summary>
        /// Открыть комплекс.
        /// </summary>
        OpenDoc = 22,
        /// <summary>
        /// Удалить комплекс.
        /// </summary>
        RemoveDoc = 23,
        /// <summary>
        /// Новый проект.
        /// </summary>
        BookNew = 24,
        /// <summary>
        /// Закрыть проект.
        /// </summary>
        BookClose = 25,
        /// <summary>
        /// Открыть проект.
        /// </summary>
        OpenBlue = 26,
        /// <summary>
        /// Сохранить проект.
        /// </summary>
        SaveBlue = 27,
        /// <summary>
        /// Чертеж, подложка для документов
        /// </summary>
        DwgBlue = 28, 

    }
}
