namespace Prisarix.Acad.Ifaces.Contours
{
  /// <summary>
  /// A contour that sets a local coordinate system of the model (a floor, a building, a zone or a
  /// territory): floor markers and model objects inside it are placed relative to it.
  /// </summary>
  public interface ILocalCoordinateSystemContour : IAreaContour, INetObject
  {
  }
}
