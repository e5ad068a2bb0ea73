using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Интерфейс, описывающий информацию, необходимую графическим системам (AutoCAD, MCAD и.т.д).
    /// для построения графического описания классового элемента
    /// </summary>
    public interface IWoCadElement
    {
        /// <summary>
        /// Координаты D (центра класса)
        /// </summary>
        Point3d Center { get; set; }

        /// <summary>
        /// Координаты F (центра класса)
        /// </summary>
        Point3d Center3D { get; set; }

        /// <summary>
        /// Габариты (без учёта геометрии расширения лини 3D+)
        /// </summary>
        /// <param name="min">Минимум F</param>
        /// <param name="max">Максимум F</param>
        /// <returns>Код ошибки</returns>
        ErrCode GetWoExtensions(out Point3d min, out Point3d max);

        /// <summary>
        /// Поворот элемента F  (вокруг оси refVec) 
        /// </summary>
        /// <param name="angle">Угол поворота F</param>
        /// <param name="refVec">Вектор опорной оси поворота</param>
        void RotateElement(double angle, Point3d refVec);

        /// <summary>
        /// Режим модификатора
        /// </summary>
        bool ModifierBehaivior { get; set; }

        /// <summary>
        /// Поворот класса D (углы.. по каждой оси в отдельности) + признак
        /// </summary>
        Point3d Rotation { get; set; }

        /// <summary>
        /// Преобразования F (положение(0,0,0) + углы поворота(0,0,0) ;)
        /// </summary>
        /// <param name="axeX">Матрица поворота по оси X F</param>
        /// <param name="axeY">Матрица поворота по оси Y F</param>
        /// <param name="axeZ">Матрица поворота по оси Z F</param>
        void transform(Point3d axeX, Point3d axeY, Point3d axeZ);

        /// <summary>
        /// Установить растяжение F  по оси Y
        /// </summary>
        void SetYStretch(double val);

        /// <summary>
        /// Установить растяжение F  по оси X
        /// </summary>
        void SetXStretch(double val);

        /// <summary>
        /// Признак растягиваемого класса D
        /// </summary>
        bool IsStretch { get; set; }

        /// <summary>
        /// Режим отображения направление линии реза для развертки трубы D
        /// </summary>
        bool XCutDirMode { get; set; }

        /// <summary>
        /// Режим отображения оксывающего прямоугольника F
        /// </summary>
        bool AcsoElemMode { get; set; }

        /// <summary>
        /// Режим отображения 2-D условного обозначения F
        /// </summary>
        bool Show2DUgo { get; set; }

        /// <summary>
        /// Угол наклона в 3D D
        /// </summary>
        double Slope3D { get; set; }

        /// <summary>
        /// Включение отображения габ. прямоугольника F
        /// </summary>
        /// <param name="min">Минимум</param>
        /// <param name="max">Максимум</param>
        void SetUgoBoundBoxOn(Point3d min, Point3d max);

        /// <summary>
        /// Выключить режим отображения описывающего класс прямоугольника F
        /// </summary>
        void SetUgoBoundBoxOff();

        /// <summary>
        /// Устанавливает в true режим отображения линии направления оптического элемента D
        /// </summary>
        bool IsOpticElementAxe { get; set; }

        /// <summary>
        /// Устанавливает координаты точки, которая соединяется с положением класса D
        /// По сути этот тоже вектор, но он здесь играет роль позиции точки, после которой была расположена линейка
        /// F
        /// </summary>
        Point3d OpticElementAxe { get; set; }

        /// <summary>
        /// Длина линии направления        
        /// </summary>
        double OpticElementAxeLength { get; set; }

        /// <summary>
        /// Режим отображения двух - сторонней линии направления
        /// </summary>
        bool IsDoubleSideOpticAxe { get; set; }


        /// <summary>
        /// Получение геометрии расширений линии F 
        /// </summary>
        /// <param name="threadId">Имя сечения на линии</param>
        /// <param name="cpInd">Индекс точки связи класса с линией D</param>
        List<Segment> GetElementExtensionGeometry(string threadId, int cpInd);

        /// <summary>
        /// Получить координатную систему элемента D
        /// </summary>
        /// <param name="pos">[Out] положение ЛСК</param>
        /// <param name="xAxis">[Out] Ось X </param>
        /// <param name="yAxis">[Out] Ось Y </param>
        /// <param name="zAxis">[Out] Ось Z </param>
        void GetCoordSystem(out Point3d pos, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis);

        /// <summary>
        /// Установить координатную систему элемента D
        /// </summary>        
        /// <param name="pos">[In] положение ЛСК</param>
        /// <param name="xAxis">[In] Ось X </param>
        /// <param name="yAxis">[In] Ось Y </param>
        /// <param name="zAxis">[In] Ось Z </param>
        void SetCoordSystem(Point3d pos, Point3d xAxis, Point3d yAxis, Point3d zAxis);
    }
}
