namespace Prisarix.ASU.AddIn.ProjectFiles
{
    using Prisarix.CAE.Db.DatabaseProxyComponent;
    using Prisarix.Data;
    using Prisarix.ObjectLib.ASU.Db.Project;
    using Prisarix.Utils;

    /// <summary>Расширения <see cref="IDatabaseProxyComponent"/> для проектной базы АСУ.</summary>
    public static class DatabaseProxyExtensions
    {
        /// <summary>Источник данных проектной базы АСУ; <see langword="null"/> без выбранного проекта.</summary>
        /// <param name="databaseProxy">Прокси для доступа к базам данных.</param>
        public static IDataSource? GetAsuDb(this IDatabaseProxyComponent databaseProxy)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxy, nameof(databaseProxy));
            // The project database is located by the type of one of its element tables; a null
            // result means no project is selected.
            return databaseProxy.GetDb(typeof(DbAsuSystemElement));
        }
    }
}
