using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Impl.WoGraphicContext
{
    /// <summary>
    /// Контекст графики схемы (отрисовка линий и фигур)
    /// </summary>
    public interface IWoGraphicContext
    {
        /// <summary>Очистить графический контекст</summary>
        void WoGraphicsClear();

        /// <summary>Отображается ли графика</summary>
		bool IsWoGraphicsVisible { get; set; }

        /// <summary>Добавление линии</summary>
        void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, bool isLocalCs);

        /// <summary>Добавление линии</summary>
        void WoGraphicsAddLine(Point3d pos1, Point3d pos2, string lName, string threadId, bool isLastPointConnected, int cpInd, bool isLocalCs);

        /// <summary>Добавление прямоугольника</summary>
        void WoGraphicsAddRectangle(double x1, double y1, double x2, double y2, string lName, bool isLocalCs);

        /// <summary>Добавление дуги</summary>
        void WoGraphicsAddArc(Point3d center, Point3d normal, double startAngle, double endAngle, double radius, string lName, bool localCs, bool fill = false);

        /// <summary>Добавление фигуры, заполненной цветом полигона</summary>
        void WoGraphicsAddHatch(System.Collections.Generic.IEnumerable<Point3d> points, string lName, bool localCs);

        /// <summary>Добавление фигуры wipeout</summary>
        void WoGraphicsAddWipeout(System.Collections.Generic.IEnumerable<Point3d> points, string lName, bool localCs);
    }
}
