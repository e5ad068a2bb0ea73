namespace Prisarix.Data.DataBaseMager;

/// <summary>
/// Менеджер баз данных
/// </summary>
public interface IDataBaseManager
{
    /// <summary>
    /// Папка по умолчанию для базы данных
    /// </summary>
    string DefaultDbFileName { get; }

    /// <summary>
    /// Импортируемый файл
    /// </summary>
    string DbNewFile { set; }

    /// <summary>
    /// Отображать диалог в таскбаре
    /// </summary>
    bool ShowInTaskBar { get; set; }

    /// <summary>
    /// Режим формы
    /// </summary>
    FormModeEnum Mode { get; set; }

    /// <summary>
    /// Элемент для сортировки баз данных
    /// </summary>
    DbSorter DbSorter { get; set; }

    /// <summary>
    /// Показать менеджер БД
    /// </summary>
    void ShowDataBaseManager();

    /// <summary>
    /// Загрузить параметры папки, содержащей необходимые файлы для работы
    /// </summary>
    void LoadDbDirDestination(string settingsFolder);

    /// <summary>
    /// Сохранить параметры папки, содержащей необходимые файлы для работы
    /// </summary>
    void SaveDbDirDestination();

    /// <summary>
    /// Изменить порядок отображения баз данных
    /// </summary>
    void EditDbOrder();

    /// <summary>
    /// Выполнить изменение расположения директории удаленных файлов
    /// </summary>
    void ChangeRemoteDbDirectory();

    /// <summary>
    /// Выполнить изменение расположения директории локальных файлов
    /// </summary>
    void ChangeLocalDbDirectory();
}
