namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур зона
  /// </summary>
  public interface IBimZoneAreaContour: IBimAreaContour, IRectangleCalculator
  {
    /// <summary>
    /// Номер объекта
    /// </summary>
    string Id { get; }
  }
}
