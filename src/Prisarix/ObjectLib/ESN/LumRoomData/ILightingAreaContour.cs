using Prisarix.Acad;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    /// <summary>
    /// Контур области освещения: чертёжный объект с высотой рабочей поверхности, для которого
    /// ведётся расчёт освещённости.
    /// </summary>
    public interface ILightingAreaContour : IAcadObject
    {
        /// <summary>
        /// Высота рабочей поверхности, мм
        /// </summary>
        double WorkSurfaceHeightMm { get; set; }
    }
}
