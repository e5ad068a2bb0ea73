using System.Collections.Generic;
using Prisarix.Electrica;
using Prisarix.Utils;

namespace Prisarix.CAE.DotFields
{
    /// <summary>
    /// Данные для работы с сеткой точечного поля
    /// </summary>
    public class DotFieldResultData
    {
        /// <summary>
        /// Точки сетки точечного поля
        /// </summary>
        private List<AmplitudePoint> _resultPoints = new List<AmplitudePoint>();

        /// <summary>Инициализация полей</summary>
        /// <param name="settings">Настройки сетки точечного поля</param>
        protected DotFieldResultData(DotFieldSettings settings)
        {
            DotFieldSettings = settings;
        }

        /// <summary>
        /// Настройки сетки точечного поля
        /// </summary>
        public DotFieldSettings DotFieldSettings { get; }

        /// <summary>
        /// Точки сетки точечного поля
        /// </summary>
        public List<AmplitudePoint> ResultPoints
        {
            get => _resultPoints;
            set
            {
                // Any replacement list triggers a new min, max and average calculation.
                _resultPoints = value;
                CalculateResults();
            }
        }

        /// <summary>
        /// Максимальная амплитуда в точках сетки точечного поля
        /// </summary>
        protected double EMax { get; private set; }

        /// <summary>
        /// Минимальная амплитуда в точках сетки точечного поля
        /// </summary>
        protected double EMin { get; private set; }
        /// <summary>
        /// Среднее значение амплитуды в точках сетки точечного поля
        /// </summary>
        protected double EAverage { get; private set; }


        /// <summary>
        /// Получение максимального значения амплитуды в точках сетки, минимального, и среднего
        /// </summary>
        public void CalculateResults()
        {
            var eMax = double.NegativeInfinity;
            var eMin = double.PositiveInfinity;
            var sum = 0.0;
            var count = 0;
            EAverage = 0.0;

            // Obstacle points are left out of all three statistics.
            foreach (var v in ResultPoints)
            {
                if(!v.IsObstacle)
                {
                    var amplitude = v.Amplitude;
                    if (amplitude > eMax)
                    {
                        eMax = amplitude;
                    }

                    if (amplitude < eMin)
                    {
                        eMin = amplitude;
                    }

                    sum += amplitude;
                    ++count;
                }
            }

            // With no usable points, all statistics are zero rather than the infinities used as
            // start values.
            if (count == 0)
            {
                EMax = 0.0;
                EMin = 0.0;
                EAverage = 0.0;
                return;
            }

            EMax = eMax;
            EMin = eMin;
            EAverage = sum / count;
        }

        /// <inheritdoc/>
        public virtual void OnAddGridPoint(double d, double d1, bool isInsidePoint)
        {
            
        }

        /// <summary>
        /// Empties the current list in place, so any reference to it held elsewhere also sees it
        /// empty.
        /// </summary>
        public virtual void Clear()
        {
            _resultPoints.Clear();
        }
    }
}
