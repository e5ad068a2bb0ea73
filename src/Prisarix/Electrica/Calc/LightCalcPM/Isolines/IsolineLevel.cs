/*
 * Immutable value types that pair one illumination level with its colour and with the contour
 * lines found for it on the grid.
 */
using Prisarix.CAE.Isolines;
using Prisarix.Utils;
using System.Windows;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Calc.LightCalcPM.Isolines
{
    /// <summary>
    /// Уровень изолинии: значение освещённости, его цвет и контуры в единой плоскости сетки.
    /// </summary>
    public readonly struct IsolineLevel
    {
        public IsolineLevel(IsolineLevelInfo info, [NotNull] IsolineLevelLoops2D loops2D)
        {
            Info = info;
            Loops2D = loops2D;
        }

        public IsolineLevelInfo Info { get; }

        [NotNull]
        public IsolineLevelLoops2D Loops2D { get; }
    }

    /// <summary>
    /// The illumination and colour are carried on into ContourData. The drawing code later reads
    /// them there to set the isoline illumination and the colour of lines and hatches.
    /// </summary>
    public readonly struct IsolineLevelInfo
    {
        public IsolineLevelInfo(double illumination, CwColor color)
        {
            Illumination = illumination;
            Color = color;
        }

        public double Illumination { get; }

        public CwColor Color { get; }
    }
}
