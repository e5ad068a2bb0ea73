using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE
{
    /// <summary>
    /// Класс, отвечающий за размещение оборудования по конкретному оборудованию-мастеру. 
    /// Интерфейс добавили для проверки соединений в соответствии с кабелями.
    /// </summary>
    public interface IMasterDeviceConnecting
    {
        /// <summary>
        /// Returns the id of the selected master object.
        /// </summary>
        GlobalId Select();

        /// <summary>
        /// Получает все основное оборудование.
        /// </summary>
        /// <param name="objectList"> Список всех объектов.</param>
        /// <param name="acadNet">Задача.</param>
        void GetDD(out List<IAcadObject> objectList, IAcadNet acadNet);

        /// <summary>
        /// AddDevice and RemoveDevice change the master's device list, while RemoveAll takes a
        /// port.
        /// </summary>
        void AddDevice(IAcadObject obj);
        void RemoveDevice(IAcadObject obj);
        string[] GetSlavesString(IAcadMasterSlaveObject portObj);
        void RemoveAll(IPort port);
        Type DefaultMasterType { get; set; }
        /// <summary>
        /// The resolver decides which masters are offered when slaves are added or removed.
        /// </summary>
        IMasterDeviceConnectingResolver ConnectingResolver { set; get; }
        void ShowConnectingMasterWizard(GlobalId objIds);
        void ResetWizard();
        void ShowWizard();
        void SetTreeFilter(Predicate<IItem> filter);

        /// <summary>
        /// Добавление ссылки на "раба".
        /// </summary>
        /// <param name="master">Объект.</param>
        /// <param name="slavesId">Слэйв.</param>
        void AddReference(IAcadMasterSlaveObject master, GlobalId[] slavesId);

        /// <summary>
        /// Highlights the master's structure before a connection is made.
        /// </summary>
        void HightlightObjectStructureBefor(IAcadObject master);
    }
}
