using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.Utils.Point3d;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Очертание устройства в схеме автоматизации.
/// </summary>
internal interface IDeviceOutline
{
    /// <summary>
    /// Полуширина.
    /// </summary>
    double HalfWidth { get; }

    /// <summary>
    /// Полувысота.
    /// </summary>
    double HalfHeight { get; }

    /// <summary>
    /// Reach of the outline at the given offset from its center, bounded by HalfWidth and
    /// HalfHeight.
    /// </summary>
    double ReachAt(double offset);

    /// <summary>
    /// Builds the outline picture centered on the given point.
    /// </summary>
    SheetPicture At(Point3d center);
}
