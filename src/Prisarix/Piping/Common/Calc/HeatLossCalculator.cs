using System;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Calc
{
    /// <inheritdoc cref="IHeatLossCalculator"/>
    [Component]
    public class HeatLossCalculator : IHeatLossCalculator
    {
        /// <summary>
        /// Дефолтная температура воздуха (20 градусов)
        /// </summary>
        public const double DefaultAirTemperature = 20.0;

        /// <summary>
        /// Коэффицент оревода колория в ваты
        /// </summary>
        private const double CaloriesPerHourToWatt = 1.163;

        /// <summary>
        /// Коэффициент значения множителя для трубопроводов, проложенных за непрозрачной тепловой изоляцией (аппаратной обшивкой), идущей параллельно (1.0)
        /// </summary>
        private const double Bf = 1;

        /// <summary>
        /// Коэффициент значения множителя для трубопроводов, проложенных за непрозрачной тепловой изоляцией (аппаратной обшивкой), идущей перпендикулярно, 
        /// а также для трубопроводов, проложенных в колодцах или каналах при наличии коммуникаций (полов и потолков) других назначений (0.866)
        /// </summary>
        private const double Bu = 0.866;

        /// <summary>
        /// Коэффициент значения множителя для трубопроводов, проложенных мест вне вентилируемых объемов с естественной циркуляцией воздуха 
        /// (на открытом воздухе, в неотапливаемых подвалах и т.п.) (0.3)
        /// </summary>
        private const double V = 0.3;

        /// <summary>
        /// Коэффициент излучения абсолютно черного тела (4.97)
        /// </summary>
        private const double C0 = 4.97;

        /// <summary>
        /// Range endpoints for linear interpolation of the air properties over −40…40 °C.
        /// </summary>
        private const double MinT = -40;
        private const double MaxT = 40;
        private const double MinVo = 10.04;
        private const double MaxVo = 16.96;
        private const double MinLo = 1.82;
        private const double MaxLo = 2.37;
        private const double SmallReCoefficient = 4.3;
        private const double LargeReCoefficient = 2.16;
        private const double SmallRePow = 0.5;
        private const double LargeRePow = 0.6;

        /// <inheritdoc />
        public double CalcDeltaT(double dInMm, double tTube, double tAir, double lInM, double flow, double eps = 0.9)
        {
            if (dInMm < 0 || lInM < 0 || flow < 0)
                throw new ArgumentOutOfRangeException();

            // No loss is computed when the pipe is not warmer than the air. The zero-diameter
            // guard also prevents a divide by zero in the convection term.
            if (tTube < tAir || tTube.EqualsWithEpsilon(tAir) || dInMm.IsZero())
                return 0.0;

            var an = CalcFullCoefficient(dInMm, tTube, tAir, eps);
            // Al is the dimensionless exponent of exponential cooling along the length. A flow of
            // zero makes it infinite, so the whole difference is lost.
            var al = CalcAl(dInMm, lInM, flow, an);

            // Example: a difference of 50 with Al = 0.1 gives a drop of 50·(1−e^−0.1) ≈ 4.76.
            return CalcExpDeltaT(tTube - tAir, al);
        }

        /// <summary>
        /// Расчет экспоненциального падения температуры
        /// </summary>
        private static double CalcExpDeltaT(double deltaT, double Al) =>
            deltaT * (1 - Math.Exp(-1 * Al));

        /// <summary>
        /// Расчет Al
        /// </summary>
        /// <param name="d">Диаметр трубы в мм.</param>
        /// <param name="l">Длина в метрах</param>
        /// <param name="flow">Расход (кг/час)</param>
        private static double CalcAl(double d, double l, double flow, double an) =>
            an * Math.PI * d * l / (flow * 1000);


        /// <inheritdoc />
        public double CalcLinearQLossPerM(double dInMm, double tTube, double tAir, double eps = 0.9)
        {
            if (dInMm < 0)
                throw new ArgumentOutOfRangeException();

            if (tTube < tAir || tTube.EqualsWithEpsilon(tAir))
                return 0.0;

            var an = CalcFullCoefficient(dInMm, tTube, tAir, eps);

            // The surface of a 1 m length, so the result is a loss per metre.
            var s = CalcTubeS(dInMm, 1);

            return CalcLinearLossQ(an, tTube - tAir, s);
        }

        /// <inheritdoc />
        public double CalcLinearQLossPerM2(double dInMm, double tTube, double tAir, double eps = 0.9)
        {
            if (dInMm < 0)
                throw new ArgumentOutOfRangeException();

            if (tTube < tAir || tTube.EqualsWithEpsilon(tAir))
                return 0.0;

            var an = CalcFullCoefficient(dInMm, tTube, tAir, eps);
            // Passing area 1 gives the loss per square metre of surface.
            return CalcLinearLossQ(an, tTube - tAir, 1);
        }

        /// <summary>
        /// Расчет потерь тепла на линии
        /// </summary>
        /// <param name="s">Площадь поверхности теплопередачи</param>
        /// <param name="deltaT">Разница между температурой тела и температурой воздуха</param>
        private static double CalcLinearLossQ(double an, double deltaT, double s)
        {
            if (s < 0 || deltaT < 0 || an < 0)
                throw new ArgumentOutOfRangeException();

            return s * deltaT * an * CaloriesPerHourToWatt;
        }

        /// <summary>
        /// Расчет коэффициента для конвекции
        /// </summary>
        private static double CalcCoefficientForConvection(double d, double tAir)
        {
            // The Reynolds number selects between two correlations at 1000, so the coefficient
            // jumps at that boundary.
            var re = 259.8 * d / GetVo(tAir);

            double result;

            if (re < 1000)
                result = SmallReCoefficient * Math.Pow(re, SmallRePow) * GetLo(tAir) / d;
            else
                result = LargeReCoefficient * Math.Pow(re, LargeRePow) * GetLo(tAir) / d;

            return result;
        }

        /// <summary>
        /// Расчет коэффициента для излучения
        /// </summary>
        /// <param name="tTube">температура трубы</param>
        /// <param name="tAir">температура окружающего воздуха</param>
        private static double CalcCoefficientForEmitting(double tTube, double tAir, double eps)
        {
            // The temperatures are converted to kelvin by adding 273. Callers ensure tTube > tAir,
            // so the divisor is never zero.
            double a1 = eps * C0 * (Math.Pow((tTube + 273) / 100, 4) - Math.Pow((tAir + 273) / 100, 4)) /
                        (tTube - tAir);
            return a1;
        }

        /// <summary>
        /// Расчет площади трубы
        /// </summary>
        /// <param name="d">диаметр трубы (мм.)</param>
        /// <param name="l">длина трубы (м.)</param>
        private static double CalcTubeS(double d, double l) => d * Math.PI * l / 1000;

        /// <summary>
        /// Расчет общего коэффициента
        /// </summary>
        private static double CalcFullCoefficient(double d, double tTube, double tAir, double eps)
        {
            var emiting = CalcCoefficientForEmitting(tTube, tAir, eps);
            var convection = CalcCoefficientForConvection(d, tAir);

            var retVal = emiting + convection;

            return retVal;
        }

        /// <summary>
        /// Расчет коэффициента динамической вязкости воздуха
        /// </summary>
        /// <param name="temperature">температура воздуха</param>
        private static double GetVo(double temperature) => temperature.Interpolate(MinT, MaxT, MinVo, MaxVo);

        /// <summary>
        /// Расчет коэффициента теплопроводности воздуха
        /// </summary>
        /// <param name="temperature">температура воздуха</param>
        private static double GetLo(double temperature) => temperature.Interpolate(MinT, MaxT, MinLo, MaxLo);
    }
}
