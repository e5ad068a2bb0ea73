using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Интерфейс, описывающий 3D компоненты F
    /// </summary>
    public interface IWoCadView3DParts
    {
        /// <summary>
        /// Очистить все видимые 3D составляющие и кэш F
        /// </summary>
        void ClearViews();

        /// <summary>
        /// Получить графический блок из кэша 3D составляющих F
        /// </summary>
        /// <param name="graphicsNameId">Уникальное имя сохранённое вместе с блоком</param>
        ObjectId GetGraphicBlock(string graphicsNameId);

        /// <summary>
        /// Создать чистый графический блок F
        /// </summary>
        /// <param name="graphicsNameId">Уникальное имя сохраняемое вместе с блоком</param>
        ObjectId CreateGraphicBlock(string graphicsNameId);

        /// <summary>
        /// Проверим, обновлён ли блок F
        /// </summary>
        /// <param name="viewId">Идентификатор блока BlockTableRecord</param>
        bool IsGraphicBlockUpdated(ObjectId viewId);

        /// <summary>
        /// Обновить графический блок F
        /// </summary>
        /// <param name="viewId">Идентификатор блока</param>
        /// <param name="graphicsEntities">Графическая сцена для объекта</param>
        void UpdateGraphicBlock(ObjectId viewId, IReadOnlyList<IShellEntity> graphicsEntities);

        /// <summary>
        /// Добавить составляющую 3D объекта отображаемую графикой F
        /// </summary>
        /// <param name="center">Местоположение</param>
        /// <param name="grEntities">Графическая сцена для объекта</param>
        /// <param name="handle">Локальный идентификатор</param>
        /// <param name="is3DRotateByUgo">Истина - условное обозначение</param>
        /// <param name="xRot">Наклон отображения х</param>
        /// <param name="yRot">Наклон отображения y</param>
        /// <param name="zRot">Наклон отображения z</param>
        /// <param name="layerName">Имя слоя</param>
        void AddGraphicView(Point3d center,
            IReadOnlyList<IShellEntity> grEntities, HandleId handle,
            bool is3DRotateByUgo, double xRot, double yRot, double zRot, string layerName);

        /// <summary>
        /// Получить или создать графический блок по заданному графическому имени и добавить графику в 3d составляющие F
        /// </summary>
        /// <param name="center">Центр объекта на котором располагается блок</param>
        /// <param name="viewId">Идентификатор блока BlockTableRecord</param>
        /// <param name="handle">Локальный идентификатор объекта-владельца</param>
        /// <param name="is3DRotateByUgo">Отображен ли объект в условном обозначении</param>
        /// <param name="xRot">Градус расположения элемента по оси Х</param>
        /// <param name="yRot">Градус расположения элемента по оси Y</param>
        /// <param name="zRot">Градус расположения элемента по оси Z</param>
        /// <param name="layerName">Имя слоя для размещения блока</param>
        void AddGraphicView(Point3d center, ObjectId viewId, HandleId handle,
            bool is3DRotateByUgo, double xRot, double yRot, double zRot, string layerName);

        /// <summary>
        /// Добавить элемент в форме квадра на карте 3D компонент F
        /// </summary>
        /// <param name="pnt1">Верхняя левая точка</param>
        /// <param name="x">Координата по х (размер квадра)</param>
        /// <param name="y">Координата по y (размер квадра)</param>
        /// <param name="z">Координата по z (размер квадра)</param>
        /// <param name="handle">Внутренний идентификатор объекта владельца</param>
        /// <param name="rotate3DByUgo">Истина если показывать объект в условном обозначении</param>
        /// <param name="xRot">Градус расположения элемента по оси Х</param>
        /// <param name="yRot">Градус расположения элемента по оси Y</param>
        /// <param name="zRot">Градус расположения элемента по оси Z</param>
        /// <param name="layerName">Имя слоя - для AutoCad</param>
        void AddBoxView(Point3d pnt1, double x, double y, double z, HandleId handle,
            bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        /// <summary>
        /// Добавить элемент в форме конуса на карте 3D компонент F
        /// </summary>
        /// <param name="pnt1">Верхняя левая точка</param>
        /// <param name="radius1">Размер конуса (внутренний радиус)</param>
        /// <param name="radius2">Размер конуса (внешний радиус)</param>
        /// <param name="height">Размер конуса (высота)</param>
        /// <param name="handle">Внутренний идентификатор объекта владельца</param>
        /// <param name="rotate3DByUgo">Истина если показывать объект в условном обозначении</param>
        /// <param name="xRot">Градус расположения элемента по оси Х</param>
        /// <param name="yRot">Градус расположения элемента по оси Y</param>
        /// <param name="zRot">Градус расположения элемента по оси Z</param>
        /// <param name="layerName">Имя слоя - для AutoCad</param>
        void AddConeView(Point3d pnt1, double radius1, double radius2, double height, HandleId handle,
            bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        /// <summary>
        /// Добавить элемент в форме сферы на карте 3D компонент F
        /// </summary>
        /// <param name="pnt1">Центр сферы</param>
        /// <param name="radius">Радиус сферы</param>
        /// <param name="handle">Внутренний идентификатор объекта владельца</param>
        /// <param name="layerName">Имя слоя - для AutoCad</param>
        void AddSphereView(Point3d pnt1, double radius, HandleId handle, string layerName);

        /// <summary>
        /// Создать вид объекта сущности в графической системе F
        /// </summary>
        /// <param name="center">Центровка объекта</param>
        /// <param name="height">Высота</param>
        /// <param name="entityId">Идентификатор сущности объекта</param>
        /// <param name="handle">Внутренний идентификатор объекта владельца</param>
        /// <param name="layerName">Имя слоя - для AutoCad</param>
        void AddEntityView(Point3d center, double height, ObjectId entityId, HandleId handle, string layerName);

        /// <summary>
        /// Добавить элемент в форме линии на карте 3D компонент F
        /// </summary>
        /// <param name="pnt1">Первая точка линии</param>
        /// <param name="pnt2">Вторая точка линии</param>
        /// <param name="center">Центровка объекта</param>
        /// <param name="handle">Внутренний идентификатор объекта владельца</param>
        /// <param name="rotate3DByUgo">Истина если показывать объект в условном обозначении</param>
        /// <param name="xRot">Градус расположения элемента по оси Х</param>
        /// <param name="yRot">Градус расположения элемента по оси Y</param>
        /// <param name="zRot">Градус расположения элемента по оси Z</param>
        /// <param name="layerName">Имя слоя - для AutoCad</param>
        void AddLineView(Point3d pnt1, Point3d pnt2, Point3d center, HandleId handle,
            bool rotate3DByUgo, double xRot, double yRot, double zRot, string layerName);

        /// <summary>
        /// Добавить эскиз по которому строится прямоугольный сечения расширения линии F
        /// </summary>
        void AddSectionTraceView(TraceViewInfo sectionTraceViewInfo, string layerName);

        /// <summary>
        /// Добавить квадратное сечение расширения линии F
        /// </summary>
        /// <param name="x">Длина</param>
        /// <param name="y">Высота</param>
        /// <param name="shiftX">Смещение по оси X</param>
        /// <param name="shiftY">Смещение по оси Y</param>
        void AddBoxSectionItem(double x, double y, double shiftX, double shiftY);
        /// <summary>
        /// Добавить прямоугольное сечение расширения линии F
        /// </summary>
        /// <param name="points">Сечения точек</param>
        /// <param name="shiftX">Смещение по оси X</param>
        /// <param name="shiftY">Смещение по оси Y</param>
        void AddPolyLineSectionItem(Point3d[] points, double shiftX, double shiftY);

        /// <summary>
        /// Добавить круглый сечение линии расширения F
        /// </summary>
        /// <param name="radius">Радиус по V</param>
        /// <param name="shiftX">Смещение по оси X</param>
        /// <param name="shiftY">Смещение по оси Y</param>
        void AddCircleSectionItem(double radius, double shiftX, double shiftY);

        /// <summary>
        /// Назначим кривая предшественника F
        /// </summary>
        void SetPathCurve(Point3d[] pnts);

        /// <summary>
        /// Установить перерыв вдоль направляющей F
        /// </summary>
        /// <param name="startPoint">Начальная точка</param>
        /// <param name="endPoint">Конечная точка</param>
        /// <param name="startGapSize">Возможное искажение для начальной точки</param>
        /// <param name="endGapSize">Возможное искажение для конечной точки </param>
        void SetSectionTraceGap(Point3d startPoint, Point3d endPoint, double startGapSize, double endGapSize);
    }
}
