using System;
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.DataContainers
{
    /// <summary>
    /// Интерфейс доступа к данным системы соединений
    /// </summary>
    public interface IWoConnectionController
    {
        /// <summary>
        /// Native pointer to the connection data.
        /// </summary>
        IntPtr ToIntPtr { get; }
        /// <summary>
        /// Копирует данные из другого контроллера соединений
        /// </summary>
        /// <param name="ci"></param>
        void CopyFrom(IWoConnectionController ci);

        /// <summary>
        /// Добавляет точку соединения
        /// </summary>
        /// <param name="point">Координаты точки соединения</param>
        /// <param name="type">Тип точки соединения</param>
        /// <param name="idUser">Идентификатор</param>
        /// <param name="linkLimit">Максимально допустимое количество ссылок</param>
        /// <returns>Возвращает глобальный идентификатор точки внутри объекта</returns>
        int AddConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit);
        /// <summary>
        /// Удаление точки соединения
        /// </summary>
        /// <param name="id"></param>
        void RemConnectionPoint(int id);
        /// <summary>
        /// Получение списка точек соединения. Для получения входных типов или выходных типов
        /// </summary>
        /// <param name="type">Тип</param>
        /// <returns>Возвращает список точек</returns>
        List<int> GetConnPointList(ConnectionType type);
        /// <summary>
        /// Получение свойства по пользовательскому индексу
        /// </summary>
        /// <param name="index">Пользовательский индекс</param>
        /// <param name="type">Тип</param>
        /// <returns>Возвращает глобальный id точки</returns>
        int GetCpIndexByUserIndex(int index, ConnectionType type);
        /// <summary>
        /// Возвращает id по координатам
        /// </summary>
        /// <param name="point">Координаты</param>
        /// <param name="type">Тип</param>
        /// <returns>Возвращает id</returns>
        int GetCpIndexByPosition(Point3d point, ConnectionType type);
        /// <summary>
        /// Returns the global id of the point that holds the given link.
        /// </summary>
        int GetCpIndexByLink(Link link);
        /// <summary>
        /// Reverse of GetCpIndexByUserIndex.
        /// </summary>
        int GetUserIndexByCpIndex(int id);
        /// <summary>
        /// Возвращает индекс для добавления.
        /// Создается путем добавления максимального индекса сгруппированного по типу + 1
        /// </summary>
        /// <param name="type">Тип точки для которого заргашивается индекс</param>
        /// <returns></returns>
        int GetNewCpUserIndex(ConnectionType type);
        /// <summary>
        /// True when id names an existing connection point.
        /// </summary>
        bool IsConnectionPoint(int id);

        /// <summary>
        /// Position in the object's own space; SetCpPositionByWcs takes world coordinates instead.
        /// </summary>
        Point3d GetCpPosition(int id);
        void SetCpPosition(int id, Point3d pos);
        /// <summary>
        /// Устанавливает новое положение точки привязки в мире
        /// </summary>
        /// <param name="id">глобальный id точки привязки</param>
        /// <param name="pos">Положение в мире</param>
        void SetCpPositionByWcs(int id, Point3d pos);

        /// <summary>
        /// Thread id kept per point as a string.
        /// </summary>
        string GetThreadId(int id);
        void SetThreadId(int id, string threadId);

        /// <summary>
        /// Maximum number of links the point accepts, as set by AddConnectionPoint.
        /// </summary>
        int GetCpLimit(int id);
        void SetCpLimit(int id, int limit);

        /// <summary>
        /// Установка положения точки на выходных линиях соединения
        /// </summary>
        /// <param name="id">Идентификатор точки</param>
        /// <param name="vertexId">Индекс сегмента</param>
        /// <param name="pos">Позиция (0.0 - 1.0)</param>
        void SetCpSegPosition(int id, int vertexId, double pos);

        /// <summary>
        /// Получить положения точки на выходных линиях
        /// </summary>
        /// <param name="id">Идентификатор точки</param>
        /// <param name="vertexId">Индекс сегмента</param>
        /// <param name="pos">Позиция</param>
        void GetCpSegPosition(int id, out int vertexId, out double pos);

        /// <summary>
        /// Input or output type of the point.
        /// </summary>
        ConnectionType GetType(int id);

        /// <summary>
        /// AddLink and RemLink return false when the link wasn't added or removed, for example when
        /// the point limit is reached.
        /// </summary>
        bool AddLink(int id, Link link);
        bool RemLink(int id, Link link);
        List<Link> GetLinks(int id);
        bool IsLinked(int id);
        /// <summary>
        /// DoEmptyCpCheck switches whether empty connection points are checked.
        /// </summary>
        void CheckEmptyLinks();
        void DoEmptyCpCheck(bool value);
        void ClearLinks();

        /// <summary>
        /// Set by changes to points and links; the owner resets it.
        /// </summary>
        bool IsModified { get; set; }
        /// <summary>
        /// признак что данные точек и ссылок полностью загружены
        /// </summary>
        /// <returns></returns>
        bool IsTrueLoaded();
        /// <summary>
        /// устанавливает режим працы ndr точек - либо как Weak hardptr, либо как weak ptr
        /// </summary>
        /// <param name="isNodeRefHp"></param>
        void WorkWithNodeRefAsHardPointer(bool isNodeRefHp);

        /// <summary>
        /// Возвращает список id всех незаполеннных ссылок 
        /// </summary>
        List<ObjectId> NodeIds { get; }

        /// <summary>
        /// Устанавливает матриыцу трансформации точек привязки А/Д
        /// </summary>
        /// <param name="orig"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <param name="zAxis"></param>
        void SetTransformMatrix(Point3d orig, Point3d xAxis, Point3d yAxis, Point3d zAxis);
        /// <summary>
        /// Возвращает матрицу трансформации точек привязки А/Д
        /// </summary>
        /// <param name="orig"></param>
        /// <param name="xAxis"></param>
        /// <param name="yAxis"></param>
        /// <param name="zAxis"></param>
        /// <returns></returns>
        bool GetTransformMatrix(out Point3d orig, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis);
        /// <summary>
        /// Matrix form of the four-point overload above.
        /// </summary>
        void SetTransformMatrix(Matrix3d matrix);
        bool GetTransformMatrix(out Matrix3d matrix);

        /// <summary>
        /// Underlying container, typed as object.
        /// </summary>
        object DataContainer { get; }
    }
}
