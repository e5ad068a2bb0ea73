using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces
{
    /// <summary>
    /// Интерфейс, описывающий Матрицу координат точек классовой системы
    /// </summary>
    public interface IWoCadDotField
    {
        /// <summary>
        /// Заполнение матрицы координат (цвета)
        /// </summary>
        void SetDataDotField(Point3d[] points, string[] tooltips, int[] rArr, int[] gArr, int[] bArr);
        /// <summary>
        /// Получение матрицы координат (цвета)
        /// </summary>
        /// <param name="points">Координаты точек классовой системы (2D)</param>
        /// <param name="tooltips">Подсказки для координатных точек</param>
        /// <param name="rArr">Матрица цвета Red</param>
        /// <param name="gArr">Матрица цвета Green</param>
        /// <param name="bArr">Матрица цвета Blue</param>
        void GetDataDotField(out Point3d[] points, out string[] tooltips, out int[] rArr,
            out int[] gArr, out int[] bArr);

        /// <summary>
        /// Получить подсказку для точки индекс которой равен аргументу
        /// </summary>
        /// <param name="dotIndex">Индекс точки (Отсчёт начинается с 0)</param>
        string GetDotTooltip(int dotIndex);
        /// <summary>
        /// Ширина F (Матрицы координат)
        /// </summary>
        double DotFieldWidth { get; set; }
        /// <summary>
        /// Высота F (для матрицы координат)
        /// </summary>
        double DotFieldHeight { get; set; }
        /// <summary>
        /// Координата точки F (для матрицы координат)
        /// </summary>
        Point3d DotFieldPosition { get; set; }
        /// <summary>
        /// Видимость границ элемента F (Матрицы координат)
        /// </summary>
        bool BorderVisibility { get; set; }
        /// <summary>
        /// Режим отображения F (Матрицы координат) (0 - подсказки, 1 - отображения значений), внутренний режим
        /// </summary>
        int FieldMode { get; set; }
    }
}
