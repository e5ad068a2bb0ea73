using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Устанавливает графический контекст F
    /// AutoCad - Dimension Block
    /// </summary>
    public interface IWoCadGraphic
    {
        /// <summary>
        /// Видимость графики на блоке F
        /// </summary>
        bool WoGraphicsVisible { get; set; }

        /// <summary>
        /// Очистка графики на блоке F
        /// </summary>
        void WoGraphicsClear();

        /// <summary>
        /// Добавление отрезка в блок графики F
        /// </summary>
        /// <param name="pos1">Координаты начала отрезка F</param>
        /// <param name="pos2">Координаты конца отрезка F</param>
        /// <param name="lName">Имя слоя для графики F</param>
        /// <param name="threadId">Имя сечения трубы влияющее F</param>
        /// <param name="isLastPointConnected">Флаг на соединение последней точки линии с первой F</param>
        /// <param name="cpInd">Индекс сечения F</param>
        /// <param name="localCs">Если TRUE Координаты в ЛСК элемента, иначе в глобальной</param>
        void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, string threadId, bool isLastPointConnected, int cpInd, bool localCs);

        /// <summary>
        /// Добавление дуги в блок графики F
        /// </summary>
        /// <param name="localCs">Если TRUE Координаты в ЛСК элемента, иначе в глобальной</param>
        /// <param name="fill">True - залит элемент, false - нет</param>
        void WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCs, bool fill);

        /// <summary>
        /// Сконструируем F Добавить для класса заливка 
        /// </summary>
        /// <param name="points">Координаты заливки  F</param>
        /// <param name="lName">Имя слоя заливки</param>
        /// <param name="localCs">Если TRUE Координаты в ЛСК элемента, иначе в глобальной</param>
        void WoGraphicsAddHatch(IEnumerable<Point3d> points, string lName, bool localCs);

        /// <summary>
        /// Добавить для класса маскировку
        /// </summary>
        /// <param name="points">Координаты маскировки F</param>
        /// <param name="lName">Имя слоя маскировки</param>
        /// <param name="localCs">Если TRUE Координаты в ЛСК элемента, иначе в глобальной</param>
        void WoGraphicsAddWipeout(IEnumerable<Point3d> points, string lName, bool localCs);
    }
}
