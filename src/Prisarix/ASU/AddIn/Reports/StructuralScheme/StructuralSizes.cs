/*
 * Fixed sizes for laying out the structural scheme, kept as compile-time constants; each is a
 * plain number, and none is computed from another, so changing one leaves the rest as they are.
 */
namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// Размеры структурной схемы.
/// </summary>
internal static class StructuralSizes
{
    public const double CabinetLabelZone = 6;

    public const double CabinetPadding = 3;

    public const double ArcPitch = 6;

    public const double LinkPitch = 10;

    public const double ArcExitPitch = 3;

    /// <summary>
    /// Высота ящика.
    /// </summary>
    public const double BoxHeight = 8;

    public const double BoxPadding = 2;

    public const double MinBoxWidth = 20;

    /// <summary>
    /// Зазор между ящиками столбца.
    /// </summary>
    public const double ColumnGap = 6;

    public const double FieldGap = 6;

    public const double TrunkInset = 4;

    public const double MinTap = 8;

    public const double CaptionPadding = 2;

    /// <summary>
    /// Высота строки.
    /// </summary>
    public const double RowHeight = 12;

    public const double CaptionWidth = 60;

    public const double CaptionLinePitch = 6;

    public const double TierGap = 6;

    /// <summary>
    /// Separate from AutomationSchemeSizes.TextMargin, though both are 1, so changing one does not
    /// change the other scheme.
    /// </summary>
    public const double TextMargin = 1;
}
