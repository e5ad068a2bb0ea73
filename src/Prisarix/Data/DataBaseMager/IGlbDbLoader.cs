using System;
using System.Reflection;

using Prisarix.Studio.Tree;

namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Интервейс загрузчика баз данных
    /// </summary>
    public interface IGlbDbLoader
    {
        /// <summary>
        /// Объект общей базы данных.
        /// </summary>
        IDataBase DataBase { get; set; }

        /// <summary>
        /// Сборка базы данных
        /// </summary>
        Assembly DbAssembly { get; set; }

        /// <summary>
        /// Состояние синхронизаии
        /// </summary>
        SynchronizationState SyncState { get; }

        /// <summary>Дерево информации о базах данных</summary>
        DbComposite DBComposite { get; }

        /// <summary>Дерево информации о базах данных</summary>
        IItemComposite ItemComposite { get; }

        /// <summary>
        /// Chooses a local or remote load from the folder settings; deleteLocalFiles applies only
        /// to remote loads.
        /// </summary>
        void OpenGlobalDataBase(bool deleteLocalFiles = false);

        /// <summary>
        /// Удалить запись о базе данных.
        /// </summary>
        /// <param name="record"> Запись</param>
        void RemoveDataBaseInfoRecord(DataBaseInfoRecord record);

        /// <summary>
        /// Получить данные для базы базы данных.
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        IDataBaseInfo GetDataBaseWrapper(IDataSource dataSource);

        /// <summary>
        /// Принудительно добавляет в дерево еще не загруженные БД
        /// </summary>
        void RefreshDataBaseList();

        /// <summary>Событие загрузки источников данных</summary>
        event EventHandler DataSourcesReloaded;

        /// <summary>
        /// Returns null when no data source can be created or the user lacks write access; throws
        /// on an unsupported extension.
        /// </summary>
        DataBaseInfoRecord OpenDataBase(string path);
    }
}
