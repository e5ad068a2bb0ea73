namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Параметры папки, содержащей БД
    /// </summary>
    public interface IDatabaseFolderSettings
    {
        /// <summary>
        /// Путь к папке с БД
        /// </summary>
        string DbFolder { get; }

        /// <summary>
        /// Параметры папки, содержащей БД
        /// </summary>
        DataBaseManager.DirDestClass DbFolderSettings { get; set; }

        /// <summary>
        /// Путь к папке с базами
        /// </summary>
        string LocalFolderPath { get; }
    }
}
