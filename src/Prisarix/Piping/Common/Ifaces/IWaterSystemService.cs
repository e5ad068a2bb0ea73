using Prisarix.Acad;
using Prisarix.Platform;
using Prisarix.Piping.Common.Base;
using Prisarix.Utils;
using System;
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Ifaces
{
    /// <summary>
    /// Сервис доступа к сетям трубопроводов
    /// </summary>
    public interface IWaterSystemService : IWaterSystemBaseService
    {
        /// <summary>
        /// Must run before the other members so the system list is available.
        /// </summary>
        void Init();

        /// <summary>
        /// Перечень названий
        /// </summary>
        /// <returns></returns>
        List<string> GetWaterSystemNames();

        /// <summary>
        /// Событие возникает при изменении списка сетей трубопроводов
        /// </summary>
        event EventHandler WaterSystemsChanged;

        /// <summary>
        /// Возвращает Id сети водопровода по сокращению
        /// </summary>
        /// <param name="id"></param>
        int GetSystemIdByName(string id);

        /// <summary>
        /// Returns the name of system by specified id
        /// </summary>
        /// <param name="id">system identifier</param>
        /// <returns></returns>
        string GetSystemNameById(int id);

        /// <summary>
        /// Short designation of the system, as opposed to its full name.
        /// </summary>
        string GetSystemShortNameById(int id);

        /// <summary>
        /// Возвращает Id системы подходящей для соединения (если нужно) трубы.
        /// </summary>
        int GetSuitableSecondTubeId(int systemId);

        /// <summary>
        /// Network kind of the system with this id.
        /// </summary>
        TbNetType GetWaterSystemType(int id);

        /// <summary>
        /// Puts the node on the layer of the given system.
        /// </summary>
        void SetLayerForObject(IAcadNode node, int id);

        /// <summary>
        /// Возвращает клонированный слой для объекта манипулирования
        /// </summary>
        /// <param name="nodeType">Тип объекта работы</param>
        /// <param name="id">Id слоя</param>
        /// <returns>Имя нового слоя</returns>
        string GetLayerNameForType(Type nodeType, int id);

        /// <summary>
        /// Возвращает клонированный слой для объекта и присваивает объекту
        /// </summary>
        /// <param name="node">Объект работы</param>
        /// <param name="id">Id слоя</param>
        /// <param name="layerType">Тип слоя</param>
        /// <returns>Имя нового слоя</returns>
        string SetLayerForObject(IAcadNode node, int id, Type layerType);

        /// <summary>
        /// True when the id names an existing system.
        /// </summary>
        bool IsSystemId(int id);

        /// <summary>
        /// Settings of the system with this id.
        /// </summary>
        IWsSystemBaseSettings GetSystem(int id);

        /// <summary>
        /// Systems marked as feed, per FeadSystem.
        /// </summary>
        IEnumerable<IWsSystemBaseSettings> GetFeadSystems();

        /// <summary>
        /// Systems not marked as feed.
        /// </summary>
        IEnumerable<IWsSystemBaseSettings> GetReturnSystems();

        /// <summary>
        /// Systems whose WaterSystemType matches the given kind.
        /// </summary>
        IEnumerable<IWsSystemBaseSettings> GetSystemsByType(TbNetType systemType);

        /// <summary>
        /// Id used when no system is chosen.
        /// </summary>
        int GetDefaultSystemId();

        /// <summary>
        /// Loads the systems from the given path.
        /// </summary>
        void Load(string path);
    }
}
