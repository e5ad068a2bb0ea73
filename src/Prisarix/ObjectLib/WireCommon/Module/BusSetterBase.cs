using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Module;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Platform.DbSyncronization;

namespace Prisarix.ObjectLib.WireCommon.Module
{
    /// <summary>
    /// Базовый класс для установщиков подключения к базе данных.
    /// </summary>
    public abstract class BusSetterBase: IBusSetterBase
    {
        #region Поля

        /// <summary>
        /// Компонент по работе с WO, UGO
        /// </summary>
        private readonly IWoUgoManager _woUgoManager;

        /// <summary>
        /// Компонент по работе с БД.
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        protected BusSetterBase(IWoUgoManager woUgoManager,
            IDatabaseProxyComponent databaseProxyComponent)
        {
            Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
            Guard.ThrowIf.Argument.IsNull(databaseProxyComponent, nameof(databaseProxyComponent));

            _woUgoManager = woUgoManager;
            _databaseProxyComponent = databaseProxyComponent;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Обновляет технические параметры объекта, в соответствии с найденной записью в БД.
        /// </summary>
        /// <param name="objList">Список объектов схемы.</param>
        /// <param name="syncStrategy">Стратегия синхронизации объекта с БД.</param>
        public void UpdateItem(List<IAcadDbIdObject> objList, IDbItemSyncStrategy syncStrategy)
        {
            var changerList = BuildChangerList(objList);
            // Nothing happens for an empty list; the first object and its changer decide which
            // database record is chosen.
            if (changerList.Count == 0 || objList.Count == 0) return;
            var acadObj = objList[0];
            var woUgoData = new WoUgoData();
            string dbFilter = null;
            // The database filter comes from WO/UGO data only for nodes whose lookup succeeds;
            // otherwise the selection is unfiltered.
            if (acadObj is AcadNode && _woUgoManager.GetWoUgoData(acadObj.AcId, out woUgoData) == ErrCode.Success)
                dbFilter = woUgoData.DbFilter;
            var primaryChanger = changerList[0];
            // One record is selected through the primary changer's suitability check and then
            // applied to all objects in the list.
            var dbObj = _databaseProxyComponent.SelectDbObject(primaryChanger.DbObjectType, dbFilter,
                new UserSelectPredicate(primaryChanger.IsSuitable), acadObj.DbId);
            if (dbObj == null)
            {
                // When no record is selected, nothing is changed; derived classes may react in
                // ProcessNotSelectedDb.
                ProcessNotSelectedDb(objList, syncStrategy);
                return;
            }
            foreach (var changer in changerList)
            {
                changer.Change(dbObj);
            }
        }

        /// <summary>
        /// Обработка случая, когда объект не найден в справочнике.
        /// </summary>
        /// <param name="objList">Список объектов схемы</param>
        /// <param name="syncStrategy">Стратегия синхронизации объекта с БД.</param>
        protected virtual void ProcessNotSelectedDb(List<IAcadDbIdObject> objList, IDbItemSyncStrategy syncStrategy)
        {
        }

        /// <summary>
        /// Создает список обработчиков объектов.
        /// </summary>
        /// <param name="objList">Список объект для обработки.</param>
        /// <returns>Список обработчиков объектов.</returns>
        private List<IBusChanger> BuildChangerList(IEnumerable<IAcadDbIdObject> objList)
        {
            // One changer per object, in list order, so changer 0 belongs to objList[0].
            return objList.Select(CreateBusChanger).ToList();
        }

        /// <summary>
        /// Создает объект, изменяющий шину.
        /// </summary>
        /// <param name="acadObject">Объект схемы.</param>
        /// <returns>Объект, изменяющий шину.</returns>
        protected abstract IBusChanger CreateBusChanger(IAcadObject acadObject);

        #endregion
    }
}
