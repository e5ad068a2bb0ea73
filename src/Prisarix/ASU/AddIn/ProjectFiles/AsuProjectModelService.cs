namespace Prisarix.ASU.AddIn.ProjectFiles
{
    using Prisarix.ASU.Core.ProjectModel;
    using Prisarix.ASU.Core.ProjectModel.Undo;
    using Prisarix.ASU.Core.ProjectModel.Settings;
    using Prisarix.ASU.Core.ProjectModel.Store;
    using Prisarix.ASU.ProjectEditor.Composition;
    using Prisarix.Utils;

    /// <summary>
    /// Открытие модели проекта: открывает проектное хранилище и строит доменную модель на
    /// <see cref="IAsuSettingService"/>-настройках. Кэширует модель: пока настройки
    /// проекта неизменны, отдаёт ту же модель; при их смене (или после <see cref="Close"/>)
    /// закрывает прежнее хранилище, открывает новое — журнал истории проекта привязан к
    /// открытому хранилищу и переживает обращения к модели, но не смену настроек проекта.
    /// </summary>
    [Component]
    public sealed class AsuProjectModelService : IAsuProjectModelService
    {
        private readonly IProjectStoreFactory _stores;
        private readonly IAsuSettingService _settings;
        private readonly IDeferredActions _deferred;

        private IOwnedProjectStore? _store;
        private AsuProjectModel? _model;

        /// <summary>Создаёт сервис.</summary>
        /// <param name="stores">Источник проектного хранилища.</param>
        /// <param name="settings">Настройки проекта: единицы, ПК.</param>
        /// <param name="deferred">Отложенные действия: отмена истории переживает обращения к модели.</param>
        public AsuProjectModelService(IProjectStoreFactory stores, IAsuSettingService settings, IDeferredActions deferred)
        {
            Guard.ThrowIf.Argument.IsNull(stores, nameof(stores));
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
            _stores = stores;
            _settings = settings;
            _deferred = deferred;
        }

        /// <inheritdoc/>
        public AsuProjectModel? Model()
        {
            // Settings are compared by reference or equality of the project part only; when they
            // differ, the old store is disposed before a new one opens, so its history journal
            // does not carry over to the new model.
            if (_model is not null && _model.Settings != _settings.Settings.Project)
                Close();

            if (_model is null)
            {
                // Open returns null when no project database is selected; the service then stays
                // empty and Model returns null, retrying on the next call.
                var store = _stores.Open();
                if (store is null)
                    return _model;

                AsuProjectModel model;
                // The store is owned here only after the model is built; if construction throws,
                // the store is disposed so no open handle leaks.
                try
                {
                    model = new AsuProjectModel(new ProjectHistory(store, _deferred), _settings.Settings);
                }
                catch
                {
                    store.Dispose();
                    throw;
                }

                // The fields are set together only on success, so _store and _model are either
                // both null or both set.
                _store = store;
                _model = model;
            }

            return _model;
        }

        /// <inheritdoc/>
        public void Close()
        {
            // Safe to call repeatedly: disposal happens once, then both fields are cleared and the
            // next Model call reopens.
            _store?.Dispose();
            _store = null;
            _model = null;
        }
    }
}
