namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур здания
  /// </summary>
  public interface IBimBuildingAreaContour: IBimSolidAreaContour
  {
    /// <summary>
    /// Номер объекта
    /// </summary>
    int Id { get; }
  }
}
