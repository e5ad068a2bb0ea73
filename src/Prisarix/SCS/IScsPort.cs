using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using JetBrains.Annotations;

namespace Prisarix.SCS
{
    /// <summary>
    /// Интерфейс для оборудования ГРУППА ПОРТОВ
    /// </summary>
    public interface IScsPort : IPortSlave
    {
         /// <summary>
        /// Длина кабеля канала б - для свойства CabelLength
        /// </summary>
        double CabelLength { get; set; }

        /// <summary>
        /// Длина кабеля канала б - метры
        /// </summary>
        string RealCabelLengthInMeters { get; }

        /// <summary>
        /// Безопасная длина кабеля - допуск
        /// для свойства SafeCabelLength
        /// </summary>
        double SafeCabelLength { get; }

        /// <summary>
        /// Коллекция использованных кабелей в проекте
        /// </summary>
        List<CabelRecord> UsingCords { get; }

        /// <summary>
        /// Коллекция, отображающая путь к порту
        /// </summary>
        [NotNull, ItemNotNull]
        IList<IWcPostObject> PostsWay { get; }

        /// <summary>
        /// определяет нужна ли проверка на соответствие типам подключения ScsPort к TrunkConnectionType при связи эквипмент-тип подключения
        /// </summary>
        ScsThreadType GetThreadType();

        /// <summary>
        /// Вычисляет избыточную длину кабеля, которая не важна для проекта.
        /// <p>Пример: необходимая длина 20.12м, а в db.ScsPort
        ///  запрошенная длина - RequestedFullCableLength=30.1м.
        /// Значит, чтобы получить длину, не важную проекту надо вычесть 20.12 из 30.1.</p>
        /// </summary>
        double GetExtraLength();

        /// <summary>
        /// Поле необходимое для автоматической привязки порта в слоту электрического щита
        /// Индекс порта в соответствующем электрическом щите
        /// </summary>
        int PanelPortIndex { get; set; }

        /// <summary>
        /// Возвращает комнату, в которой лежит <see cref="IScsPort"/>
        /// </summary>
        RoomContour PortRoom { get; }

        /// <summary>
        /// Панель (мастер), к которой подключен порт; null, если порт не подключен ни к одной панели
        /// </summary>
        IAcadMasterSlaveObject Master { get; set; }
    }
}
