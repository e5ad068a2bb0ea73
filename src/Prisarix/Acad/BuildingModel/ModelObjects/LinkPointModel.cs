using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel.ModelObjects
{
    /// <summary>
    ///     форма соединения осветительных трасс (присоединительная точка) для модели.
    /// </summary>
    public sealed class LinkPointModel
    {
        /// <summary>
        ///     координаты точки соединения в глобальной системе координат.
        /// </summary>
        public Point3d Position;

        // соединительные точки элементов типа <Prisarix.Acad.BuildingModel.ModelObjects.ElementModelBase/>
        private readonly Dictionary<IBuildingModelObject, int> _connectedObjectsCpPoints =
            new Dictionary<IBuildingModelObject, int>();


        /// <summary>
        ///     создает новый объект <Prisarix.Acad.BuildingModel.ModelObjects.LinkPointModel/>
        /// </summary>
        /// <param name="position"></param>
        public LinkPointModel(Point3d position)
        {
            Position = position;
        }


        /// <summary>
        ///     коллекция подключенных осветительных трасс (<Prisarix.Acad.BuildingModel.ModelObjects.ConnectorModel/>)
        ///     и осветительных элементов (<Prisarix.Acad.BuildingModel.ModelObjects.ElementModelBase/>).
        /// </summary>
        public IEnumerable<IBuildingModelObject> ModelObjects => _connectedObjectsCpPoints.Keys;


        /// <summary>
        ///     коллекция подключенных осветительных элементов (<Prisarix.Acad.BuildingModel.ModelObjects.ElementModelBase/>).
        /// </summary>
        public IEnumerable<ElementModelBase> Elements => _connectedObjectsCpPoints.Keys.OfType<ElementModelBase>();


        /// <summary>
        ///     коллекция подключенных осветительных трасс (<Prisarix.Acad.BuildingModel.ModelObjects.ConnectorModel/>).
        /// </summary>
        public IEnumerable<ConnectorModel> Traces => _connectedObjectsCpPoints.Keys.OfType<ConnectorModel>();


        #region pubic methods

        /// <summary>
        ///     добавляет новый объект строительной модели.
        /// </summary>
        /// <param name="modelObject">объект строительной модели.</param>
        /// <param name="cpInd">индекс присоединительной точки.</param>
        public void AddNewObject(IBuildingModelObject modelObject, int cpInd)
        {
            // Indexer assignment, so adding the same object again only replaces its stored
            // connection-point index and never duplicates it in the key set.
            _connectedObjectsCpPoints[modelObject] = cpInd;
            // Sets the back link on the object, so the object's connection slot and this point's
            // dictionary always name each other after the call.
            modelObject.Connections[cpInd] = this;
        }


        /// <summary>
        ///     возращает индекс присоединительной точки объекта строительной модели.
        /// </summary>
        /// <param name="modelObject">объект строительной модели.</param>
        /// <returns>индекс присоединительной точки.</returns>
        public int GetObjectCpIndex(IBuildingModelObject modelObject)
        {
            // An object that is not connected yields the default int, 0, which cannot be told
            // apart from a real connection point at index 0.
            _connectedObjectsCpPoints.TryGetValue(modelObject, out var res);
            return res;
        }

        #endregion
    }
}
