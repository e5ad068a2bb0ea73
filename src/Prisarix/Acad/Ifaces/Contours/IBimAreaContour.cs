using Prisarix.Acad.RayTracing;

namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур BIM объекта
  /// </summary>
  public interface IBimAreaContour:
    IAcadContour, ICctvTransparentContour, ISoundTransparentContour, ILocalCoordinateSystemContour,
    ILightTransparentContour
  {
    /// <summary>
    /// Имя контура
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Высота контура BIM
    /// </summary>
    double Height { get; set; }
  }
}
