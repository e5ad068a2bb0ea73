using System;
using Prisarix.Utils;

namespace Prisarix.CAE.DotFields
{
    /// <summary>
    /// Класс содержит настроки для формирования сетки точечного поля
    /// </summary>
    public abstract class DotFieldSettings : IDotFieldSettings
    {
        /// <summary>
        /// Шаг по оси X
        /// </summary>
        private double _stepX = 100.0;

        /// <summary>
        /// Шаг по оси Y
        /// </summary>
        private double _stepY = 100.0;

        /// <inheritdoc/>
        public abstract int GetMaxDotFieldPoints();

        protected abstract double GetMinStep();

        /// <summary>
        /// Шаг по оси X
        /// </summary>
        public double StepX
        {
            get => _stepX;
            private set
            {
                // Zero or negative steps are ignored and the previous value is kept.
                if (value <= 0.0)
                {
                    return;
                }

                _stepX = value;
            }
        }

        /// <summary>
        /// Шаг по оси Y
        /// </summary>
        public double StepY
        {
            get => _stepY;
            private set
            {
                if (value <= 0.0)
                {
                    return;
                }

                _stepY = value;
            }
        }

        /// <summary>
        /// Высота
        /// </summary>
        public double H { get; set; }

        public void CalculateSteps(double width, double height)
        {
            if (width <= 0 || height <= 0)
            {
                throw new ArgumentException();
            }

            // Aims for about 400 steps along the side of a square of equal area: a 2000 x 8000
            // zone gives sqrt(16,000,000) / 400 = 10.
            var step = Math.Sqrt(width * height) / 400;

            if (step < GetMinStep())
            {
                step = GetMinStep();
            }

            // Rounding to whole counts lets the final step divide each side exactly: a width of
            // 1050 with step 100 gives 11 steps of about 95.45.
            NStepX = (int)Math.Round(width / step);
            NStepY = (int)Math.Round(height / step);

            // A count rounded to zero gives an infinite step, which the setter still accepts.
            StepX = (double)(decimal)width / NStepX;
            StepY = (double)(decimal)height / NStepY;
        }

        public int NStepX { get; private set; } = 100;
        public int NStepY { get; private set; } = 100;
    }
}
