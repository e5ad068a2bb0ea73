using System;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Миллиметры в том виде, в каком их показывает сетка свойств.</summary>
    internal static class ShownMillimetres
    {
        private const double Tolerance = 1e-9;

        /// <summary>Значение, округлённое до десятой доли миллиметра, без отрицательного нуля.</summary>
        public static double Of(double millimetres) => Math.Round(millimetres, 1) + 0.0;

        /// <summary>Совпадает ли введённое значение с показанным.</summary>
        public static bool Same(double value, double shown) => Math.Abs(value - shown) < Tolerance;
    }
}
