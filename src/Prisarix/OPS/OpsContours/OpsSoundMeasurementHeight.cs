using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Kit.Reflection;

namespace Prisarix.OPS.OpsContours;

/// <summary>
/// Высота измерения УЗД для выбранного контура
/// </summary>
public static class OpsSoundMeasurementHeight
{
    /// <summary>
    /// получить высоту измерения для контура помещения.
    /// </summary>
    /// <param name="contour">контур помещения</param>
    /// <returns>высота для контура</returns>
    public static double GetForContour(IAreaContour? contour)
    {
        // A missing contour or a contour without the acoustics extension falls back to the default
        // height.
        if( contour is not null )
            if( contour.TryGetExtension(out IOpsSoundPressureLevelExtension? resultExtension) )
                return resultExtension.SoundPressureLevelMeasurementHeightMm;

        // Default measurement height in millimetres, the same unit as
        // SoundPressureLevelMeasurementHeightMm.
        return 1500;
    }

    /// <summary>
    /// Высота измерения для объекта area
    /// </summary>
    /// <param name="areaObject">объект в области помещения</param>
    /// <returns>высота УЗД</returns>
    public static double GetForAreaObject(IAreaObject areaObject)
    {
        // Uses the height of the contour that FindContourWithAcoustics returns for the object.
        return GetForContour(areaObject.FindContourWithAcoustics());
    }
}
