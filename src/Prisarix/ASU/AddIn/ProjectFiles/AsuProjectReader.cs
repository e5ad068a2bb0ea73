namespace Prisarix.ASU.AddIn.ProjectFiles
{
    using System;
    using Prisarix.ASU.AddIn.ProjectReading;
    using Prisarix.ASU.Core.ProjectModel;
    using Prisarix.ASU.Core.ProjectModel.Settings;
    using Prisarix.ASU.Core.ProjectModel.Store;
    using Prisarix.ASU.Core.ProjectModel.Tables;
    using Prisarix.CAE.Db.DatabaseProxyComponent;
    using Prisarix.Utils;

    /// <summary>
    /// Чтение из модели проекта: открывает проектное хранилище по запросу, строит доменную
    /// модель на текущих настройках приложения и отдаёт её делегату.
    /// </summary>
    [Component]
    public sealed class AsuProjectReader : IAsuProjectReader, Prisarix.ASU.AddIn.ProjectReading.IAsuProjectReader
    {
        private readonly IDatabaseProxyComponent _databaseProxy;
        private readonly IAsuSettingService _settings;
        private readonly IDeferredActions _deferred;

        /// <summary>Создаёт читатель.</summary>
        /// <param name="databaseProxy">Прокси для доступа к базам данных.</param>
        /// <param name="settings">Настройки проекта.</param>
        /// <param name="deferred">Отложенные действия приложения.</param>
        public AsuProjectReader(IDatabaseProxyComponent databaseProxy, IAsuSettingService settings, IDeferredActions deferred)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
            _databaseProxy = databaseProxy;
            _settings = settings;
            _deferred = deferred;
        }

        /// <summary>
        /// Выполняет делегат чтения модели. Проектное хранилище открывается на короткое
        /// чтение.
        /// </summary>
        /// <typeparam name="T">Тип значения чтения.</typeparam>
        /// <param name="read">Чтение модели без побочных эффектов на хранилище.</param>
        /// <param name="none">Значение, отдаваемое при отсутствии базы проекта.</param>
        /// <returns>Результат <paramref name="read"/> либо <paramref name="none"/>.</returns>
        public T Read<T>(Func<AsuProjectModel, T> read, T none)
        {
            Guard.ThrowIf.Argument.IsNull(read, nameof(read));
            // Without a project database the delegate is never invoked and the caller's fallback
            // value is returned.
            if (_databaseProxy.GetAsuDb() is not { } db)
                return none;

            // The store lives only for the delegate call and is disposed on return or exception,
            // so read must not keep the model or anything tied to the store past its return.
            using var store = AsuTables.OpenStore(db, _deferred);
            // A fresh model on the current settings is built on each call; nothing is cached
            // between reads, unlike the model service.
            return read(new AsuProjectModel(store, _settings.Settings));
        }
    }
}
