namespace Prisarix.ASU.AddIn.ProjectFiles
{
    using Prisarix.ASU.Core.ProjectModel.Store;
    using Prisarix.ASU.Core.ProjectModel.Tables;
    using Prisarix.CAE.Db.DatabaseProxyComponent;
    using Prisarix.Utils;

    /// <summary>
    /// Открытие проектного хранилища на базе АСУ активного проекта; без базы проекта открытия
    /// нет. Журнал истории отмен связывается отложенными действиями приложения, работу с
    /// хранилищем ведёт внешний владелец.
    /// </summary>
    [Component]
    public sealed class ProjectStoreFactory : IProjectStoreFactory
    {
        private readonly IDatabaseProxyComponent _databaseProxy;
        private readonly IDeferredActions _deferred;

        /// <summary>Создаёт источник хранилища.</summary>
        /// <param name="databaseProxy">Прокси для доступа к базам данных.</param>
        /// <param name="deferred">Отложенные действия приложения.</param>
        public ProjectStoreFactory(IDatabaseProxyComponent databaseProxy, IDeferredActions deferred)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
            Guard.ThrowIf.Argument.IsNull(deferred, nameof(deferred));
            _databaseProxy = databaseProxy;
            _deferred = deferred;
        }

        /// <inheritdoc/>
        public IOwnedProjectStore? Open()
            => _databaseProxy.GetAsuDb() is { } db
                ? AsuTables.OpenStore(db, _deferred)
                : null;
    }
}
