using System.Collections.Generic;
using System.Linq;
using Prisarix.Electrica;

namespace Prisarix.CAE.DotFields
{
    /// <summary>
    /// Класс возвращает список точек из сетки. Учитывает шаг отображения
    /// </summary>
    public sealed class GridFilteredPointCreator
    {
        /// <summary>
        /// Список точек разделенных по координате X
        /// </summary>
        private readonly Dictionary<double, List<AmplitudePoint>> _xList = new();

        /// <summary>
        /// Список точек разделенных по координате Y
        /// </summary>
        private readonly Dictionary<double, List<AmplitudePoint>> _yList = new();

        /// <summary>
        /// Инициализация полей класса
        /// </summary>
        /// <param name="points">Список точек</param>
        public GridFilteredPointCreator(IReadOnlyList<AmplitudePoint> points)
        {
            // Groups points by exact coordinate value, so a grid whose values differ only by
            // rounding splits into separate rows.
            foreach (var amplitudePoint in points)
            {
                if (!_xList.ContainsKey(amplitudePoint.Point.X))
                {
                    _xList.Add(amplitudePoint.Point.X, new List<AmplitudePoint>());
                }

                // The list always exists here, so the null-conditional never skips the add.
                _xList[amplitudePoint.Point.X]?.Add(amplitudePoint);

                if(!_yList.ContainsKey(amplitudePoint.Point.Y))
                {
                    _yList.Add(amplitudePoint.Point.Y, new List<AmplitudePoint>());
                }

                _yList[amplitudePoint.Point.Y]?.Add(amplitudePoint);
            }
        }

        /// <summary>
        /// Получить данные из сетки точек с заранее определенным шагом отображения
        /// </summary>
        /// <param name="startX">Первая точка по X для фильтрации</param>
        /// <param name="startY">Первая точка по Y для фильтрации</param>
        /// <param name="k">Шаг фильтрации</param>
        public IReadOnlyList<AmplitudePoint> GetAmplitudePoints(int startX, int startY, int k)
        {
            // Sorting only a temporary copy leaves the X groups unsorted; only the Y order is used
            // below.
            _xList.Keys.ToList().Sort();
            var yKeys = _yList.Keys.ToList();
            yKeys.Sort();
            var result = new List<AmplitudePoint>();
            // Takes every k-th row from startY; k must be positive or the loop never ends.
            for (var i = startY; i < yKeys.Count; i += k)
            {
                // Within a row, points are taken by their insertion order, starting at startX and
                // every k-th after that.
                for (var j = startX; j < _yList[yKeys[i]].Count; j += k)
                {
                    result.Add(_yList[yKeys[i]][j]);
                }
            }

            return result;
        }
    }
}
