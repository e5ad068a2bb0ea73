using System.Windows;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Prisarix.CAE.Isolines
{
    /// <summary>
    /// Контур на уровне изобары в плоскости проекции: список вершин полилинии.
    /// </summary>
    public readonly struct LevelContour
    {
        /// <summary>Точки полилинии в координатах проекции.</summary>
        public ConstantList<Point> Points { get; }

        /// <summary>
        /// The contour keeps the list it is given as its points.
        /// </summary>
        internal LevelContour(ConstantList<Point> points) => Points = points;
    }

    /// <summary>
    /// Набор замкнутых (или обрывающихся на внешней границе) контуров одного уровня изобар, сшитых воедино
    /// после интерполяции по ячейкам.
    /// </summary>
    public readonly struct LevelLoops
    {
        /// <summary>Пустой результат без контуров.</summary>
        public static LevelLoops Empty { get; } = new LevelLoops(ConstantList<LevelContour>.Empty);

        /// <summary>Коллекция контуров изобары.</summary>
        public ConstantList<LevelContour> Contours { get; }

        internal LevelLoops(ConstantList<LevelContour> contours) => Contours = contours;
    }
}
