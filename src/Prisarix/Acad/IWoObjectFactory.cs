using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad
{
    /// <summary>Фабрика создания объектов схемы</summary>
    public interface IWoObjectFactory
    {
        /// <summary>Создает объект по данным УГО (без drawByUser: пустой объект по данным, без рисования)</summary>
        GlobalId CreateObject(IAcadNet net, WoUgoData ugoData, Action<IWsWoWrapper> woParamSetter = null, bool drawByUser = false);

        /// <summary>Создает объект указанного типа по данным УГО (без drawByUser: пустой объект по данным, без рисования)</summary>
        IAcadNode CreateObject(IAcadNet net, WoUgoData ugoData, Type objType, Action<IWsWoWrapper> woParamSetter = null, bool drawByUser = false);

        /// <summary>Создает пустой объект указанного типа по УГО, не размещая его</summary>
        IAcadNode CreateObject(IAcadNet net, ObjectId ugoId, Type objType);

        /// <summary>Создает объект указанного типа в заданной позиции</summary>
        IAcadNode CreateObject(IAcadNet net, ObjectId ugoId, Type objType, Point3d pos, double rotAngle, Point3d rotAxeVector);

        /// <summary>Создает объект указанного типа в заданной позиции</summary>
        T CreateObject<T>(IAcadNet net, ObjectId ugoId, Point3d pos, double rotAngle, Point3d rotAxeVector) where T : AcadNode;

        /// <summary>Создает объект указанного типа по данным УГО в заданной позиции</summary>
        IAcadNode CreateObject(IAcadNet net, WoUgoData ugoData, Type objType, Point3d pos, double rotAngle = 0, Point3d rotAxeVector = default);

        /// <summary>Создает соединитель указанного типа</summary>
        IAcadNode CreateConnector(IAcadNet net, Type objType, Action<IWsWoWrapper> woParamSetter = null, bool drawByUser = true);

        /// <summary>Создает соединитель</summary>
        IAcadNode CreateConnector(IAcadNet net);

        /// <summary>Создает криволинейный соединитель</summary>
        ConstantList<IAcadNode> CreateCurveConnector(IAcadNet net);

        /// <summary>
        /// Создает криволинейный соединитель по одной выбранной кривой; <paramref name="linkSegments"/> связывает
        /// соединители соседних сегментов друг с другом. Возвращает последний созданный соединитель или null,
        /// если пользователь ничего не выбрал.
        /// </summary>
        IAcadNode CreateCurveConnector(IAcadNet net, bool linkSegments);

        /// <summary>Создает контур</summary>
        T CreateContour<T>(IAcadNet net) where T : class, IAcadContour;

        /// <summary>Создает контур по точкам</summary>
        T CreateContour<T>(IAcadNet net, List<Point3d> points) where T : class, IAcadContour;

        /// <summary>Создает контур по точкам</summary>
        TI CreateContour<T, TI>(IAcadNet net, List<Point3d> points) where T : class, IAcadContour where TI : class, IAcadContour;

        /// <summary>Создает составной элемент из подобъектов</summary>
        T CreateComplexElement<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d pos) where T : class, IAcadNode;

        /// <summary>Создает составной элемент</summary>
        T CreateComplexElement<T>(IAcadNet net, Point3d pos) where T : class, IAcadNode;

        /// <summary>Создает составной элемент указанного типа из подобъектов</summary>
        IAcadNode CreateComplexElement(IAcadNet net, Type type, List<ObjectId> subObjIds, Point3d pos);

        /// <summary>Создает пустой составной объект</summary>
        IAcadComplex CreateEmptyComplex(IAcadNet net, Type type);

        /// <summary>Создает точечное поле</summary>
        IAcadNode CreateDotField(IAcadNet net, Type classType);

        /// <summary>Создает блочный объект</summary>
        IAcadNode CreateBlockObject(IAcadNet net, Type classType, List<string> blockNames, List<ObjectId> blockIds, List<ObjectId> blockDatas, List<Point3d> blockPositions);

        /// <summary>Размещает блочный объект</summary>
        IAcadNode PlaceBlockObject(IAcadNet net, Type classType, List<string> blockNames, List<ObjectId> blockIds, List<ObjectId> blockDatas, List<Point3d> blockPositions, Point3d center);

        /// <summary>Создает текстовый элемент</summary>
        T CreateTextElement<T>(IAcadNet net) where T : AcadTextElement;

        /// <summary>Создает текстовый элемент в заданной позиции</summary>
        T CreateTextElement<T>(IAcadNet net, Point3d pos, string text) where T : AcadTextElement;

        /// <summary>Добавляет пустой соединитель</summary>
        IWsWoWrapper AddEmptyConnector(IAcadNet net);

        /// <summary>Добавляет тип режима вращения</summary>
        void AddRotationModeType(Type rotationType);

        /// <summary>Настройки создания объектов</summary>
        WoDataCreatorInfo WoDataSettings { get; }

        /// <summary>Принудительные типы модификаторов</summary>
        List<Type> ForcedModifierTypes { get; }

        /// <summary>Показывать страницу свойств при создании</summary>
        bool IsShowPropPageOnCreate { get; set; }

        /// <summary>Показывать номер контура при создании</summary>
        bool IsShowContourCircleOnCreate { get; set; }

        /// <summary>Размер круглого примечания</summary>
        double CircleSize { get; set; }

        /// <summary>Показывать прямоугольники на контуре</summary>
        bool IsRectOnContour { get; set; }

        /// <summary>Изменяет тип объекта</summary>
        void ChangeWoType(GlobalId id, int newTypeId);

        /// <summary>Отправляет событие о создании объекта</summary>
        void SendCreatedEvent(IAcadNet net, GlobalId objId);

        /// <summary>Обрабатывает созданный объект</summary>
        void CreatedObject(IAcadObject newObj);

        /// <summary>Изменяет тип объекта</summary>
        void ChangeDoType(GlobalId id, int newTypeId);
    }
}
