using System;

namespace Prisarix.ASU.Core.ProjectModel.Arrangements;

/// <summary>
/// Правила размещения в шкафу.
/// </summary>
public static class ArrangementRules
{
    /// <summary>
    /// Отступ от краёв монтажной платы.
    /// </summary>
    public const double EnclosureMargin = 50;

    /// <summary>
    /// Расстояние от верхнего края платы до первой полосы.
    /// </summary>
    public const double FirstStripFromTop = 100;

    /// <summary>
    /// Шаг между полосами.
    /// </summary>
    public const double StripStep = 100;

    /// <summary>
    /// Допуск на выход центра устройства за концы монтажной полки.
    /// </summary>
    public const double RailEndTolerance = 5;

    /// <summary>
    /// Наибольшая допустимая длина и координата.
    /// </summary>
    public const double Reach = 10000;

    /// <summary>
    /// Размер монтажной платы по умолчанию.
    /// </summary>
    public static PlateSize DefaultPlate { get; } = new(600, 800);

    /// <summary>
    /// Габариты устройства, если они неизвестны.
    /// </summary>
    public static PartSize DefaultDeviceSize { get; } = new(90, 90, 60);

    /// <summary>
    /// Допустима ли длина: положительна и не больше <see cref="Reach"/>.
    /// </summary>
    public static bool IsLength(double value)
        => value > 0 && value <= Reach;

    /// <summary>
    /// Допустима ли координата: по модулю не больше <see cref="Reach"/>.
    /// </summary>
    public static bool IsCoordinate(double value)
        => Math.Abs(value) <= Reach;
}
