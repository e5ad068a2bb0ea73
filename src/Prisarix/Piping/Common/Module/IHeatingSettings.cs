using Prisarix.Acad.Interop.Enum;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Piping.Common.Module
{
    /// <summary>
    /// Heating settings for schema layout, pipe sizing and device mounting.
    /// </summary>
    public interface IHeatingSettings
    {
        /// <summary>
        /// Spacing of pipes on a schema, and the default spacing.
        /// </summary>
        double DistanceBetweenPipesOnSchema { get; set; }
        double DefaultDistanceBetweenPipe { get; set; }

        /// <summary>
        /// Upper velocity limit used when sizing pipes.
        /// </summary>
        double MaxWaterVelocity { get; set; }

        double MinDiameter { get; set; }

        double RecommendDiameter { get; set; }

        /// <summary>
        /// Allowed pressure difference between rings.
        /// </summary>
        double AllowedRingsPressureDifference { get; set; }

        bool AfterCollectorSystemVisibleIn3D { get; set; }

        /// <summary>
        /// Получает или устанавливает значение высоты этажа по умолчанию.
        /// </summary>
        double DefaultFloorHeight { get; set; }


        /// <summary>
        /// Определяет должен ли 3D обьект комнаты попадать в 3Д файл АСОН.
        /// </summary>
        bool RoomLayerVisibleIn3D { get; set; }

        /// <summary>
        /// Safety factor applied in calculations.
        /// </summary>
        double AssuranceFactor { get; set; }

        double MinimumHeatingElementSymbolWidth { get; set; }

        /// <summary>
        /// Получает или устанавливает высоту установки радиатора для к.у. "Вертикальный".
        /// </summary>
        double RadiatorMountingHeightMm { get; set; }

        /// <summary>
        /// Получает или устанавливает значение мм., так называемую - "Вынос на горизонтальные трубы" для к.у. Вертикальный.
        /// </summary>
        double RadiatorChokeOffsetLengthMm { get; set; }

        /// <summary>
        /// Получает или устанавливает значение цвета обведения дроссельной шайбы нагревательного прибора (радиатор, конвектор,
        /// нагревательный элемент).
        /// </summary>
        TubeSystemDisplayType RadiatorChokeDisplayType { get; set; }

        /// <summary>
        /// Convector counterparts of the radiator settings above.
        /// </summary>
        double ConvectorMountingHeightMm { get; set; }

        double ConvectorChokeOffsetLengthMm { get; set; }

        TubeSystemDisplayType ConvectorChokeDisplayType { get; set; }

        /// <summary>
        /// Mounting height of collectors in millimetres.
        /// </summary>
        double CollectorMountingHeightMm { get; set; }

        NoteLayerRule DefaultNoteLayerRule { get; set; }
    }
}
