namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// Контур территория
  /// </summary>
  public interface IBimTerritoryAreaContour : IBimAreaContour, IRectangleCalculator
  {
    /// <summary>
    /// Номер объекта
    /// </summary>
    string Id { get; }
  }
}
