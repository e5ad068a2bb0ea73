using System.Collections.Generic;
using Prisarix.Acad.BuildingModel.ModelObjects;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.BuildingModel
{
    /// <summary>Объект модели здания</summary>
    public interface IBuildingModelObject
    {
        /// <summary>Преобразование объекта отностиельно бокса</summary>
        /// <param name="shift">Смещение</param>
        /// <param name="rotation">Вращение</param>
        void TransformBy(Point3d shift, Point3d rotation);

        /// <summary>Используется для адоптации к изменениям проекции</summary>
        /// <param name="markerPoint">Точка, в которой установлен маркер</param>
        /// <param name="absolutHeight">Абсолютная высота этажа, или положение внешней системы координат для жк</param>
        void MoveToRealPosition(Point3d markerPoint, double absolutHeight);

        /// <summary>
        /// Перемещает объект на новую позицию
        /// </summary>
        /// <param name="position">Новое положение центра объекта</param>
        /// <param name="rotation">Углы поворота вокруг точек</param>
        void MoveToPosition(Point3d position, Point3d rotation);
        
        /// <summary>
        /// Признак наличия локальных трансформаций (центра привязки или локальной системы координат)
        /// - вращение
        /// - трансформация объекта в целом (масштабирование)
        /// </summary>
        bool HasLocalTransformation { get;  }
        /// <summary>Центр объекта</summary>
        Point3d Center { get; set; }
        /// <summary>Ось X объекта</summary>
        Point3d AxisX { get; set; }
        /// <summary>Ось Y объекта</summary>
        Point3d AxisY { get; set; }
        /// <summary>Ось Z объекта</summary>
        Point3d AxisZ { get; set; }
        /// <summary>Вращение вокруг точки привязки</summary>
        /// <param name="rotation">Углы поворота, где X - угол поворота вокруг оси X и т.д.</param>
        void Rotate(Point3d rotation);
        /// <summary>Вращение вокруг одной из точек</summary>
        /// <param name="angle">Угол поворота в градусах</param>
        /// <param name="axe">Ось, по которой выполняется вращение</param>
        void Rotate(double angle, Point3d axe);

        /// <summary>
        /// Контрольные точки - могут использоваться для отрисовки объекта в 2D.
        /// </summary>
        List<Point3d> CpPoints { get; }

        /// <summary>
        /// Создает 3D представление объекта модели
        /// </summary>
        IBuildingModelObjectViewCreator ViewCreator { get; }

        /// <summary>
        /// Владелец
        /// Может использоваться для выполнения операций с объектов в родительском контексте (создания, удаления новых объектов по ID).
        /// </summary>
        GlobalId Owner { get; }

        /// <summary>
        /// Список координат соединений объекта с трассой в контексте данного объекта. Первое значение - индекс соединения. Второе значение - координата.
        /// </summary>
        Dictionary<int, LinkPointModel> Connections { get; }

        /// <summary>
        /// Признак, что у объекта есть трассы, выходящие за его пределы
        /// </summary>
        bool ExistWay { get; }


        /// <summary>
        /// Read-only and not set anywhere in this contract, so its value comes from the
        /// implementing type alone.
        /// </summary>
        bool Virtual { get; }

        /// <summary>Объект-отметка пола, на который распространяется действие данного элемента модели</summary>
        IBuildingModelFloorContour Floor { get; }

        /// <summary>Установить объект-отметку пола</summary>
        /// <param name="floor">Объект-контур поэтажа</param>
        void SetFloor(IBuildingModelFloorContour floor);

        /// <summary>
        /// Все объекты 3D модели (граф сцены).
        /// </summary>
        List<IViewPart> ViewParts { get; }

        /// <summary>
        /// Слой изделия. Определяет цвет отрисовки 3D объекта в сцене
        /// </summary>
        AcadSystemLayer Layer { get; set; }

        /// <summary>
        /// Объект, используемый для отображения свойств (настройка изображения) в PropertyGrid.
        /// </summary>
        object PropertiesObject { get; }

        /// <summary>
        /// Родитель 3Д объекта с точки зрения сцены 3Д уровня
        /// </summary>
        GlobalId? ParentOwner { get; set; }
    }
}
