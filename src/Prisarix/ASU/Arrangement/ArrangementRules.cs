using System;

namespace Prisarix.ASU.Arrangement
{
    /// <summary>Числа, общие для расстановки.</summary>
    public static class ArrangementRules
    {
        /// <summary>Зазор между гранью стойки и боковиной, с каждой стороны.</summary>
        public const double EnclosureMargin = 50;

        /// <summary>Глубина по умолчанию, когда корпус не задан.</summary>
        public const double DepthWithoutEnclosure = 250;

        /// <summary>Высота первой детали от верха стороны.</summary>
        public const double FirstStripFromTop = 100;

        /// <summary>Шаг полок.</summary>
        public const double StripStep = 100;

        /// <summary>Допуск на край полки, в миллиметрах.</summary>
        public const double RailEndTolerance = 5;

        /// <summary>Допуск на габарит, в миллиметрах.</summary>
        public const double SizeTolerance = 1;

        /// <summary>Наибольший допустимый размер и наибольшая по модулю координата.</summary>
        public const double Reach = 10_000;
        
        /// <summary>Похож на размер: больше нуля и не больше <see cref="Reach"/>.</summary>
        public static bool IsLength     (double value) => value > 0      && value <= Reach;

        /// <summary>Похож на координату: по модулю не больше <see cref="Reach"/>.</summary>
        public static bool IsCoordinate (double value) => Math.Abs(value) <= Reach;

        /// <summary>Размер стороны по умолчанию, когда другие источники его не дали.</summary>
        public static PlateSize DefaultPlate { get; } = new PlateSize(600, 800);

        /// <summary>Габарит прибора по умолчанию, когда графика прибора не дала размера.</summary>
        public static PartSize DefaultDeviceSize { get; } = new PartSize(90, 90, 60);
    }
}
