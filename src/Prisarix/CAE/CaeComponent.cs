/*
 * On Initialize, points the database manager at a "Data" folder under the user data path and
 * installs a CaeTableGenerator as the add-in's Excel generator. The constructor rejects a null for
 * either service, so Initialize can use both without checks.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.DocumentReport;
using Prisarix.ModuleBase;
using static Prisarix.OS;

namespace Prisarix.CAE
{
   /// <summary>
    /// Компонент CAE
    /// </summary>
    [Utils.Component]
    public sealed class CaeComponent: CwComponent
    {
        private readonly IDataBaseManager _dataBaseManager;
        private readonly IGlobVarsService _acadServicesGlobVars;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataBaseManager">Сервис по работе с БД</param>
        /// <param name="acadServicesGlobVars">Служебные параметры </param>
        public CaeComponent(IDataBaseManager dataBaseManager, IGlobVarsService acadServicesGlobVars)
        {
            Guard.ThrowIf.Argument.IsNull(dataBaseManager, "dataBaseManager");
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, "acadServicesGlobVars");
            _dataBaseManager = dataBaseManager;
            _acadServicesGlobVars = acadServicesGlobVars;
        }

        #region Overrides of CwComponent

        public override void Initialize()
        {
            // UserDataPath is read when Initialize runs, not at construction, so the folder
            // follows whatever the globals service reports at that moment.
            var userFolder = _acadServicesGlobVars.UserDataPath;
            _dataBaseManager.LoadDbDirDestination(PathCombiner.Combine(userFolder, "Data"));
            // A new generator is created and assigned on each call to Initialize.
            AddIn.ExcelGenerator = new CaeTableGenerator();
        }

        #endregion
    }
}
